namespace Nex8Tracking.Internal.Serialize {
  /// <summary>
  /// Anything that writes itself as a JSON string, so objects and arrays can nest.
  /// </summary>
  public interface IJsonSerializer {
    string ToJsonString ();
  }
}
