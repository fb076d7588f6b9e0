/*
 * Describes a member profile in the same builder style as Item, copying values into JSON under
 * short keys. Sex is always written, and is 0 if never set. Generation is left out while it is 0,
 * and birth time while it is int.MinValue. The three text fields default to empty and are always
 * written.
 */
using Nex8Tracking.Internal.Serialize;

namespace Nex8Tracking {
  public sealed class Member : JsonObject {

    Member (Builder builder) {
      // Cast to int so the writer emits a number; e.g. Female becomes 2.
      Put("sx", (int)builder.Sex);
      // Generation has no member equal to 0, so 0 means SetGeneration was never called or was
      // given a cast 0.
      if (builder.Generation != 0) { Put("gn", (int)builder.Generation); }
      if (builder.BirthTime != int.MinValue) { Put("bt", builder.BirthTime); }
      Put("oc", builder.Occupation);
      Put("pf", builder.Residence);
      Put("ac", builder.AccountId);
    }

    public enum Sex {
      Male = 1,
      Female = 2
    }

    public enum Generation {
      Tenth = 10,
      Twenties = 20,
      Thirties = 30,
      Forties = 40,
      Fifties = 50,
      Sixties = 60,
      SeventiesOver = 70
    }

    public class Builder {
      /// <summary>
      /// Both enums start at their default value 0.
      /// </summary>
      Sex sex;
      Generation generation;
      int birthTime = int.MinValue;
      string occupation = string.Empty;
      string residence = string.Empty;
      string accountId = string.Empty;

      public Builder () { }

      public Builder SetSex (Sex sex) {
        this.sex = sex;
        return this;
      }

      public Builder SetGeneration (Generation generation) {
        this.generation = generation;
        return this;
      }

      public Builder SetBirthTime (int birthTime) {
        this.birthTime = birthTime;
        return this;
      }

      public Builder SetOccupation (string occupation) {
        this.occupation = occupation;
        return this;
      }

      public Builder SetResidence (string residence) {
        this.residence = residence;
        return this;
      }

      public Builder SetAccountId (string accountId) {
        this.accountId = accountId;
        return this;
      }

      public Member Build () {
        return new Member(this);
      }

      internal Sex Sex { get { return sex; } }
      internal Generation Generation { get { return generation; } }
      internal int BirthTime { get { return birthTime; } }
      internal string Occupation { get { return occupation; } }
      internal string Residence { get { return residence; } }
      internal string AccountId { get { return accountId; } }
    }
  }
}
