/// <summary>
/// Loads stage rows from Master/StageMaster and finds one by stage number, returning the first row
/// when none matches.
/// </summary>
public class StageMasterTable : MasterTableBase<StageMaster> {
	
	private static readonly string FilePath = "Master/StageMaster";

	public void Load () {
		Load (FilePath);
	}
	
	public StageMaster Get(int stage) {
		foreach (StageMaster d in All) {
			if (d.stage == stage) {
				return d;
			}
		}
		
		return All[0];
	}
}
