/*
 * Holds one row of stage master data: the stage number, the names of the prefabs, sprites and BGM
 * the stage uses, the parts of its displayed name, an int flag that turns off special dialogs, and
 * decimal values for HP, clear money and an attack-relative HP.
 */
using LitJson;

public class StageMaster : MasterBase {
	
	public StageMaster () {
		
	}
	
	public int stage { get; private set; }				// ステージ
	public string chara_prefab { get; private set; }	// キャラプレハブ名
	public string appear_sprite { get; private set; }	// 出現演出テキスト
	public string hit_animation_prefab { get; private set; }			// ヒットアニメプレハブ名
	public string damage_animation_prefab { get; private set; }			// ダメージアニメプレハブ名
	public string dead_animation_prefab { get; private set; }			// 敵爆破プレハブ名
	public string reward_animation_prefab { get; private set; }			// 撃破報酬プレハブ名
	public string name_sprite { get; private set; }	// 敵名スプライト名
	public string name { get; private set; }	// 敵名
	public int disp_stage { get; private set; }
	public string disp_name_head_text { get; private set; }
	public string bg_prefab { get; private set; }		// 背景プレハブ名
	public string bgm { get; private set; }				// BGM
	public int is_disable_sp_dialog { get; private set;}				// 特殊ダイアログ無効フラグ
	public decimal hp { get; private set; }							// HP
	public decimal money { get; private set; }						// お金
	public decimal attack_relative_hp { get; private set; }
}
