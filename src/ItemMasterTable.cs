/*
 * Loads the item master rows from "Master/ItemMaster" through the base class and filters them into
 * candidate lists for stage pops and the gacha. Load must run before any other call, since every
 * method reads All.
 */
using System.Collections.Generic;

public class ItemMasterTable : MasterTableBase<ItemMaster> {
	private static readonly string FilePath = "Master/ItemMaster";

	public void Load(){
		Load(FilePath);
	}

	public ItemMaster Get(int id){
		foreach(ItemMaster data in All){
			if(data.id == id){
				return data;
			}
		}
		// An id with no match falls back to the first row instead of null.
		return All[0];	//当たらなかった
	}

	public List<ItemMaster> GetStageNormalAvailableDataList(int currentStage,int currentLoopCount){
		var result = new List<ItemMaster>();
		foreach(var data in All){
			if(data.pop_stage_weight > 0 && data.pop_condition_type == ""){
				// Once the loop count is above 0, the stage range is ignored and only pop_loop_min
				// applies. On loop 0, stage 3 needs pop_stage_min <= 3 <= pop_stage_max.
				if(currentLoopCount > 0 || (currentStage >= data.pop_stage_min && currentStage <= data.pop_stage_max)){
					if(currentLoopCount >= data.pop_loop_min){
						result.Add(data);
					}
				}
			}
		}
		return result;
	}

	public List<ItemMaster> GetStageSpecialAvailableDataList(int currentStage,int currentLoopCount){
		var result = new List<ItemMaster>();
		foreach(var data in All){
			if(data.pop_stage_weight > 0 && data.pop_condition_type != ""){
				if(currentLoopCount > 0 || (currentStage >= data.pop_stage_min && currentStage <= data.pop_stage_max)){
					if(currentLoopCount >= data.pop_loop_min){
						result.Add(data);
					}
				}
			}
		}
		return result;
	}

	public List<ItemMaster> GetGachaAvailableDataList(){
		var result = new List<ItemMaster>();
		foreach(var data in All){
			if(data.pop_gacha_weight > 0){
				result.Add(data);
			}
		}
		return result;
	}
	/// <summary>
	/// Returns 0 for an empty table.
	/// </summary>
	public int GetMaxItemId(){
		var result = 0;
		foreach(var data in All){
			if(data.id > result){
				result = data.id;
			}
		}
		return result;
	}
}
