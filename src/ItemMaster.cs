/// <summary>
/// アイテムのマスタデータ.
/// </summary>
public class ItemMaster : MasterBase
{

	/// <summary>
	/// IDを取得
	/// </summary>
	public int id { get; private set; }

	/// <summary>
	/// 名称を取得
	/// </summary>
	public string name { get; private set; }

	/// <summary>
	/// レア度を取得
	/// </summary>
	public int rarity { get; private set; }

	/// <summary>
	/// 画像名を取得
	/// </summary>
	public string image { get; private set; }

	/// <summary>
	/// 説明を取得
	/// </summary>
	public string description { get; private set; }


	/// <summary>
	/// Attack added per owned copy; ItemManager sums these into its attack total.
	/// </summary>
	public decimal attack_num { get; private set; }

	public int pop_stage_min { get; private set; }
	public int pop_stage_max { get; private set; }
	public int pop_loop_min { get; private set; }
	/// <summary>
	/// Relative weight in stage draws; 0 keeps the row out of both stage lists.
	/// </summary>
	public int pop_stage_weight { get; private set; }
	/// <summary>
	/// Empty for a normal stage item; any other value names a special condition that ItemManager
	/// checks.
	/// </summary>
	public string pop_condition_type { get; private set; }
	public decimal pop_condition_num { get; private set; }
	/// <summary>
	/// Relative gacha weight; 0 leaves the item out of the gacha.
	/// </summary>
	public int pop_gacha_weight { get; private set; }

	public string ios_url { get; private set; }
	public string an_url { get; private set; }
	public string hint_image { get; private set; }
}
