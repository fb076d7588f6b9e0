/*
 * Maps an integer story level to one scripted scene, held as an array of strings. Each array mixes
 * bracketed command tokens such as [chara=...], [bgm=...], [wait=0.5], [fadeIn] and [bgmFadeOut]
 * with dialogue text that uses \n for line breaks. A token may be its own element or be chained
 * inside a dialogue element. GetStoryData is static and uses no fields, so calls can come in any
 * order, and each call builds and returns a new array. A level with no case gets a short fallback
 * script rather than null.
 */
using UnityEngine;

//ストーリー進行関連のゲームデータ
public class StoryMaster : MonoBehaviour
{
	/// <summary>
	/// Returns the script for storyLv and never returns null or an empty array: every case returns
	/// its own literal array, and any other value falls through to the fallback after the switch.
	/// Each call allocates a new array, so a caller that changes the returned elements does not
	/// change what later calls return. Most scripts follow the layout of case 13: a portrait token,
	/// a [bgm=...] token, [fadeIn], a standalone [wait=2.0], then dialogue elements that each end
	/// in a wait, and finally [bgmFadeOut] and [fadeOut].
	/// </summary>
	public static string[] GetStoryData( int storyLv )
	{
		// The handled values are -1, every integer from 0 to 72, then 9999 and 10000. Any other
		// value (73, 500, -2 and so on) skips every case. For example, GetStoryData(73) returns
		// four elements: [fadeIn], the text "storyLv:73" followed by the not-set message,
		// [fadeOut] and [ending2]. A missing number gives that fallback script rather than an
		// exception, so a new scene needs its own case here.
		switch( storyLv )
		{
			// This script has no [bgm=...] token before [fadeIn], unlike most cases, but it still
			// ends with [bgmFadeOut]. Counted out, its array holds 13 elements.
			case -1:
			{
				return new string[]{
					"[chara=storyCharaIn]","[fadeIn]",
					"[wait=2.0]", "……[wait=0.5]",
					"ボクがここに存在できているのは\nなんでだろうか。[wait=0.5]",
					"\b前の魔人で\n最後のはずだったのに……[wait=0.5]",
					"[chara=storyChara001]",
					"そうか、[wait=0.5]\n君が復活のパスワードを\n入力してくれたんだね。[wait=0.5]",
					"君とまたこうして\n話ができるのは\n凄く嬉しいよ。[wait=0.5]",
					"でも復活できたとはいえ、[wait=0.5]\nボクに残っている「永遠」は\nあとわずか。[wait=0.5]",
					"残り少ない命、[wait=0.5]\n君も一緒に見届けてくれないかい？\nククク……[wait=0.5]",
					"[bgmFadeOut]", "[fadeOut]"
				};
			}
			// Each portrait change in this opening scene is its own [chara=...] element, placed
			// just before the dialogue it goes with. Moving a dialogue element therefore means
			// moving the chara element in front of it too if the pairing should hold.
			case 0://オープニング
			{
				// The usual opening order is kept here: a portrait token, then [bgm=story], then
				// [fadeIn], each as a separate element before the first dialogue.
				return new string[]{
					"[chara=storyChara001]", "[bgm=story]","[fadeIn]",
					"やれやれ。[wait=0.5]\nまた「奴」から\n送られてきた刺客か。[wait=0.5]",
					"[chara=storyChara002]",
					"まるで他人事のような顔を\nしているけれども、[wait=0.5]\n君の話をしているんだよ。[wait=0.5]",
					"[chara=storyChara001]",
					"自覚がないようだけれども、[wait=0.5]\n君は「奴」に洗脳されて、[wait=0.5]\nこのアプリをダウンロード\nしたのさ。[wait=0.5]",
					"[chara=storyChara004]",
					"人の行動を操作するのが\n「奴」の能力だからね。[wait=0.5]\nまぁそんな話はどうでもいい。[wait=0.5]\n本題に入ろう。[wait=0.5]",
					"「奴」、つまり君の目的は\nボクを駆除……そう、殺すこと。[wait=0.5]",
					"[chara=storyChara008]","銃や核兵器でも\n傷ひとつつけることは\nできないボクの体だけど、[wait=0.5]\n１つだけ弱点がある。[wait=0.5]\nボクはとあるアレルギー持ちでね。[wait=0.5]",
					"[chara=storyChara007]","この空間に生息する魔法生物\n「タマちゃん」が\n破裂した時に放出される\n「キンタマウム」に触れると\nアレルギー反応でダメージを受ける。[wait=0.5]",
					"つまり「タマちゃん」を\n壊し続けていけば、[wait=0.5]\nいつかボクも死んでしまう。[wait=0.5]\n……という訳だ。[wait=0.5]\n簡単だろ？[wait=0.5]",
					"[chara=storyChara001]",
					"ここで君は1つ疑問に思ったはずだ。[wait=0.5]\nなぜボクが敵であるはずの君に\nボクの殺し方を教えたかを。[wait=0.5]",
					"[chara=storyChara005]","君がボクを追いつめる機会があれば、[wait=0.5]\nその時に理由を教えてあげるよ。[wait=0.5]\nはたして君はボクを\n殺すことができるかな？[wait=0.5]",
					"楽しみだよ。[wait=0.5]\nククク……。[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This script has two segments. After the first [bgmFadeOut] come
			// [chara=storyDeadEffect] and [wait=10], then a new [bgm=story2], [chara=storyCharaIn]
			// and [wait=4] before more dialogue. The tail again ends with [bgmFadeOut] and
			// [fadeOut].
			case 1://エンディング・クリア後
			{
				// The [wait=10] and [wait=4] values are written without a decimal point, while the
				// dialogue waits use forms like 0.5. Both styles are already in use throughout
				// this method.
				return new string[]{
					"[chara=storyChara001]", "[bgm=story]","[fadeIn]",
					"おやおや。[wait=0.5]\n君は途中で飽きてしまって\nアプリを閉じると思っていたけども、[wait=0.5]\n見事ボクを瀕死に追い込むことに\n成功したようだね。[wait=0.5]",
					"[chara=storyChara005]",
					"あと数秒でボクの命は尽きてしまう。[wait=0.5]\n目的を達成した君に\nお祝いの言葉を送ろう。[wait=0.5]\nおめでとう！[wait=0.5]",
					"そうこう言っている内に\n生命維持の限界が来たみたいだ。[wait=0.5]\nそれでは先に天国で待っているよ。[wait=0.5]",
					"[bgmFadeOut]", "[chara=storyDeadEffect]","[wait=10]",
					"[bgm=story2]","[chara=storyCharaIn]","[wait=4]",
					"ククク……なんてね。[wait=0.5]\nこれで終わるとでも思った？[wait=0.5]",
					"いま、君が殺したのは\nまぎれもなくボクだ。[wait=0.5]\nでもボクにはいくつもの\n同位体が存在する。[wait=0.5]",
					"[chara=storyChara001]",
					"まぁ君に分かりやすく説明すると、[wait=0.5]\nボクという存在は\n１人だけじゃないってことさ。[wait=0.5]\nそしてボクを完全に殺すには、[wait=0.5]\nすべてのボクを殺さねばならない。[wait=0.5]",
					"[chara=storyChara004]",
					"いま君の疑問が\n１つ増えたに違いない。[wait=0.5]\nいったいボクは全員で\n何人いるんだろう？ってね。[wait=0.5]",
					"[chara=storyChara005]",
					"ククク……見事ボクを\n殺すことができたら\n教えてあげるよ。[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The dialogue gives a total of 12 with 2 already gone, which leaves 10 counting the
			// speaker (12 − 2 = 10). The separate [wait=1] element puts a pause just before the
			// short element that states the number.
			case 2://エンディング２回目以降
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]", "ほほぅ。[wait=0.5]\n2人目のボクを倒すとは。[wait=0.5]\nやるねぇ。[wait=0.5]",
					"[chara=storyChara004]","どうやら2人目のボクが、[wait=0.5]\nボクが何人いるのかを\n教える約束をしていたみたいだね。[wait=0.5]\n彼の代わりに教えてあげよう。[wait=0.5]",
					"[chara=storyChara006]",
					"[wait=1]", "……12。[wait=0.5]",
					"……たったの12だ。[wait=0.5]\n君に2人殺されたから、[wait=0.5]\nボクを入れてあと10人\nという計算だね。[wait=0.5]",
					"ボクがここに閉じ込められた直後は\n32兆人もいたんだけど、[wait=0.5]\n今ではこのザマだ。[wait=0.5]\n情けない。[wait=0.5]",
					"[chara=storyChara005]",
					"まぁ感傷に浸るのは\nここまでにしておこう。[wait=0.5]",
					"というわけで、あと10人。[wait=0.5]\n10人を殺せば「奴」、[wait=0.5]\nそして君の勝ちだ。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This uses the common layout: [chara=storyCharaIn], [bgm=story], [fadeIn], a
			// standalone [wait=2.0], and then portrait and dialogue elements in turn, the last
			// dialogue ending in [wait=0.5].
			case 3://3人目クリア時
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]", "3人目も殺されてしまったか。[wait=0.5]\nまさかボクにまで\n出番がまわって来るとは\n思わなかったよ。[wait=0.5]",
					"[chara=storyChara001]",
					"さて、[wait=0.5]\nここまで順調にいってる君だが、[wait=0.5]\nこの空間が何なのか、[wait=0.5]\nそしてなぜボクがここにいるのか\n気になったことはないかい？[wait=0.5]",
					"[chara=storyChara004]",
					"まぁ君は「奴」に\n操られている状態だから、[wait=0.5]\nそんな疑問すら\n思わなかったかもしれないけども。[wait=0.5]",
					"[chara=storyChara006]",
					"この世のすべての事象には、[wait=0.5]\nそうなった理由が必ず存在する。[wait=0.5]\nその理由に興味をなくした者は、[wait=0.5]\n人で無くなる。[wait=0.5]",
					"[chara=storyChara005]",
					"今の君にこの意味が分かるかな？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The last dialogue element contains \n\n, which puts an empty line inside the text
			// before the final phrase. After it come the usual [bgmFadeOut] and [fadeOut]
			// elements.
			case 4://4人目クリア時
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]", "君の力を少し\n見くびっていたかもしれない。[wait=0.5]\nもしかしたら君なら……\nいや、なんでもない。[wait=0.5]\nこちらの独り言だ。[wait=0.5]",
					"[chara=storyChara001]",
					"ところで、[wait=0.5]\n君がプレイしているこのアプリ、[wait=0.5]\n「君の目的はボクを殺すこと。」\nという物騒な名前なんだけど\nなぜこんな名前なのか分かるかい？[wait=0.5]",
					"昔は全然違う名前だったんだ。[wait=0.5]\nでも「奴」の力によって\n今の名前に書き換えられて\nしまったんだ。[wait=0.5]",
					"[chara=storyChara006]",
					"人がこの文字列を見ると、[wait=0.5]\nボクを殺したくなるような\n不思議な力がかけられているらしい。[wait=0.5]\n「奴」らしいやり口だよね。[wait=0.5]",
					"[chara=storyChara001]",
					"せめて「奴」に奪われた力の\n1割でも使えるのならば、[wait=0.5]\nこのアプリデータを地球もろとも\n吹き飛ばすことだって\n簡単にできるのに。[wait=0.5]",
					"「奴」が憎い……\n\n……憎い。[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The first dialogue element starts with its own chained [wait=1.0], so it comes
			// straight after the standalone [wait=2.0]. The scene therefore opens with two pauses
			// in a row, totalling 3.0.
			case 5://5人目クリア時
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]", "[wait=1.0]……唐突な質問で\n恐縮だが\n君は「永遠」という言葉は\n好きかい？[wait=0.5]",
					"[chara=storyChara005]",
					"終わり無き愛。[wait=0.5]\n終わり無き富。[wait=0.5]\n終わり無き幸福。[wait=0.5]",
					"[chara=storyChara001]",
					"良いことがずっと続くことは\n素敵に思えるかもしれない。[wait=0.5]",
					"[chara=storyChara004]","でも、「永遠」がもたらす\n安心感は\n人を堕落させ、[wait=0.5]\n終わらない堕落は絶望を生む。[wait=0.5]",
					"[chara=storyChara001]",
					"「永遠」ってくだらないよね……\n実に……\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This script opens on [chara=storyCharaNull] with [bgm=story2] instead of
			// storyCharaIn. It also uses the storyCharaShinwa and storyCharaShinwa2 portrait
			// tokens, which appear in no other case of this method.
			case 6://6人目クリア時
			{
				return new string[]{
					"[chara=storyCharaNull]", "[bgm=story2]","[fadeIn]",
					"まだ人間の文明が\n誕生する以前の\nはるか太古の話。[wait=0.5]\n非常に強力な力を持った\n2人の神がいた。[wait=0.5]",
					"[chara=storyCharaShinwa]",
					"1人の神は創造神。[wait=0.5]\n創造神は、無から有を作ることを[wait=0.5]\n得意としていた。[wait=0.5]",
					"[chara=storyCharaShinwa2]",
					"もう片方の神は破壊神。[wait=0.5]\n破壊神は、有を無にすることに\n長けていた。[wait=0.5]",
					"その2人の力は真逆であったが、[wait=0.5]\nそれゆえ相性がよかった。[wait=0.5]",
					"創造神が作りすぎてしまったものを、[wait=0.5]\n破壊神が消し、[wait=0.5]\n破壊神が消しすぎたものを\n創造神が作り足す。[wait=0.5]\nそのバランスは均衡を保っていた。[wait=0.5]",
					"[chara=storyChara005]",
					"「永遠」に続くと思われた均衡は\nとある出来事をきっかけに\n崩れてしまうんだ。[wait=0.5]",
					"[chara=storyChara001]",
					"何が起こったと思う？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// Like case -1, this script has no [bgm=...] token yet ends with [bgmFadeOut]. The
			// element of repeated words is preceded by [chara=storyChara012]; that portrait token
			// also opens case 10 and appears in cases 45 and 11 is not among them.
			case 7://7人目クリア時
			{
				return new string[]{
					"[chara=storyCharaIn]","[fadeIn]",
					"[wait=2.0]", "「永遠」ってくだらないよね。[wait=0.5]\n実にくだらない。[wait=0.5]",
					"[chara=storyChara012]",
					"くだらないくだらないくだらない\nくだらないくだらないくだらない\nくだらないくだらないくだらない\nくだらないくだらないくだらない\nくだらないくだらないくだらない[wait=0.5]",
					"[chara=storyChara001]",
					"そう思った破壊神は\n「永遠」という概念を\n破壊してしまったのさ。[wait=0.5]",
					"「永遠」が無くなったことにより、[wait=0.5]\n皆が限られた時間の中で\n己の使命を全力で全うしていく\n世界になった。[wait=0.5]",
					"実に素敵だろ？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The standalone [wait=2.0] has a source line of its own here. The "……[wait=0.5]"
			// element before the closing tokens is a dialogue element that holds only a pause mark
			// and a wait.
			case 8://8人目クリア時
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]",
					"「永遠」を破壊した罰として\nボクはここに\n閉じ込められることになる。[wait=0.5]\n創造神である「奴」にね……。[wait=0.5]",
					"やれやれ、[wait=0.5]\nこんな真面目な話を聞かされて\n犬のウンコを踏んづけた時のような\nシンミリとした顔をしている君だが\n状況は理解できたかい？[wait=0.5]",
					"そうこうしている内に\nボクはあと3人というところまで\n減ってしまった。[wait=0.5]",
					"……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The [chara=storyCharaSellect] token is used only in this case. The blank source line
			// before [bgmFadeOut] adds no element, because whitespace inside an array initializer
			// is ignored.
			case 9://9人目クリア時
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]",
					"ねぇ。[wait=0.5]\n１つ提案なんだが、[wait=0.5]\nこれ以上、[wait=0.5]\nボクを殺すのは止めないかい？[wait=0.5]",
					"[chara=storyCharaSellect]",
					"ホントはこんな選択肢を出して\n君の意思を確認したいけども、[wait=0.5]\n「奴」の能力によって\n封じられている。[wait=0.5]",
					"[chara=storyChara001]",
					"君の意思は確認できないが、[wait=0.5]\n態度で示してくれればいい。[wait=0.5]\nいますぐにこのアプリを終了させて\n削除してくれ。[wait=0.5]\n二度と起動できないように。[wait=0.5]",
					"お願いだ。[wait=0.5]\n頼む。。。[wait=0.5]",

					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This script opens directly on [chara=storyChara012] and [fadeIn], with no [bgm=...]
			// token and no standalone opening wait. In array order, its first dialogue element
			// therefore comes right after the fade token.
			case 10://アプリ削除しなかった場合
			{
				return new string[]{
					"[chara=storyChara012]","[fadeIn]",
					"……\n君がまだここにいるということは\nアプリ削除をしなかった\nようだね。[wait=0.5]",
					"この世には、[wait=0.5]\n興味本位で立ち入ると\n痛い目を見る領域が\nいくつかある。[wait=0.5]",
					"ここから先は\nそういった領域と思ってくれ。[wait=0.5]\n勘のいい君なら分かるだろ？[wait=0.5]",
					"これは忠告ではなく警告だ。[wait=0.5]\nいますぐここから立ち去り\nこのアプリを削除してくれ。[wait=0.5]",
					"……必ずね。。。[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
                // This script switches to [bgm=story3]. Several dialogue elements begin with a
                // chained [wait=2.0], so each repeat of the phrase gets its own pause. The last of
                // them packs four text lines joined by \n into one element.
                case 11:
			{
				return new string[]{
					"[chara=storyChara011]",
					"[bgm=story3]","[fadeIn]",
					"[wait=1.0]なぜ……[wait=0.5]",
					"なぜ、[wait=0.5]\nアプリを削除しなかった！！！[wait=0.5]",
					"[chara=storyChara010]",
					"[wait=2.0]…ろすこ……[wait=0.5]",
					"[wait=2.0]…ろすこ……\n…ろすこ……\n…ろすこ……[wait=0.5]",
					"[wait=2.0]ろすころすころすころすころすころすころす\nろすころすころすころすころすころすころす\nろすころすころすころすころすころすころす\nろすころすころすころすころすころすころす[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This is the only script in the method that uses [choice=...], [label=...],
			// [voiceFlag=...], the plain [ending] token or [storyEnd]. After the dialogue before
			// the choice, [voiceFlag=false] and [voiceFlag=true] wrap a single narration element.
			// [choice=SelectPanelTest] follows, and then two sections marked [label=label1] and
			// [label=label2]. Both sections sit in this one flat array: label1 comes first and is
			// followed directly by [ending] and then [label=label2].
			case 12:
			{
				// The first element chains [wait=2.0] before [chara=storyChara001], so the pause
				// comes ahead of the portrait token inside one element. The later
				// "[bgmFadeOut][chara=storyCharaIn]" element chains two tokens the same way.
				// Across the two sections, the [chara=storyDeadEffect] and [wait=10] pair appears
				// twice, and [chara=Ending] is followed by [wait=55] under [bgm=end].
				return new string[]{
					"[wait=2.0][chara=storyChara001]",
					"[bgm=story4]","[fadeIn]",
					"[wait=2.0]ククク……\nこれでボクの命も\n全部尽きてしまうのか。[wait=0.5]",
					"さっきは死ぬ恐怖で\n取り乱してしまったけども\n「永遠」を破壊した本人が\n終わりの恐怖に怯えるなんて\n実に皮肉だね。[wait=0.5]",
					"でもボクは後悔していないよ。[wait=0.5]\n「永遠」という概念を\n消してしまったことを。[wait=0.5]",
					"もしかしたら\nボクは心の奥底で\n君に殺されることを\n期待していたのかもしれない。[wait=0.5]",
					"少しの間だったけど\n君とこうして話ができたこと、[wait=0.5]\n凄く嬉しかったよ。[wait=0.5]",
					"そうこう言ってる内に\nボクの生命維持の\n限界がきたようだ。[wait=0.5]",
					"[chara=storyChara005]",
					"最後に１つだけ\n君にお願いしたいことがある。[wait=0.5]",
					"実は、ボクの体の中にわずかばかりの\n「永遠」が残っている。[wait=0.5]\n君の手で、この「永遠」を\n排除してくれないかい？[wait=0.5]",
					"そうすることで\nボクは確実に死ぬことができる。[wait=0.5]\nどうせ死ぬなら「奴」ではなく、[wait=0.5]\n君にとどめをさされたいんだ。[wait=0.5]",
					"ボクの最後の願い、[wait=0.5]\nひき受けてくれないだろうか？[wait=0.5]",
					"[bgmFadeOut]","[chara=storyCharaNull]",
					"[voiceFlag=false]あなたには\n最後の魔神に\n少しだけ残っていた「永遠」を\n排除する力があります。[voiceFlag=true][wait=0.5]",
					"[choice=SelectPanelTest]",
					"[label=label1]","[chara=storyChara001]",
					"ありがとう。[wait=0.5]\nそれじゃ先にあの世で待ってるよ。[wait=0.5]",
					"「永遠」は絶対に訪れないけど、[wait=0.5]\n限られた時間を\n全力で生き抜くことで\n「永遠」よりも価値が高いものを\n君ならきっと見つけられるはず。[wait=0.5]",
					"それまでこっちにくるんじゃないよ。[wait=0.5]\nいいかい？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[chara=storyDeadEffect]","[wait=10]",

					"[bgm=end]","[chara=Ending]","[wait=55]",
					// エンディング演出
					"[ending]","[label=label2]",

					"[chara=storyChara001]",
					"ククク……\nどうやら君のお陰で\nボクたち魔人はあと少しだけ\n生きながらえることが\nできるみたいだ。[wait=0.5]",
					"本来ならば\nここでエンディングを迎えて\nゲームは終了。[wait=0.5]\n……のはずだったんだけどね。[wait=0.5]",
					"まぁボク自身は\nいつものごとく\n死んでしまうけど、[wait=0.5]\n次の魔人が君の相手をしてくれるさ。[wait=0.5]",
					"そうこう言っている内に\n生命維持の限界が来たみたいだ。[wait=0.5]\nそれでは残りの魔人のこと\nよろしく頼むよ。[wait=0.5]",
					"[chara=storyDeadEffect]","[wait=10]",

					"[bgmFadeOut][chara=storyCharaIn]","[wait=4]",
					"やあ。[wait=0.5]\n君のお陰で\n僕たちはもう少しだけ\n君の相手をしてあげられるね。[wait=0.5]\n感謝してるよ。[wait=0.5]",
					"残されたわずかな時間、[wait=0.5]\n一緒に楽しもうじゃないか。[wait=0.5]",
					"ククク……[wait=0.5]",

					"[fadeOut]","[storyEnd]"
				};
			}
			// This script uses [bgm=story2], which most of cases 13 to 48 also use. The ◯
			// characters in the third dialogue element are literal text characters and not tokens,
			// so they stay in the string as written.
			case 13:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"勘の鋭い君のことだから\n気づいているかもしれないが\nこのアプリには\nいくつか秘密が隠されている。[wait=0.5]",
					"[chara=storyChara001]",
					"例えば僕たちの名前に\n何か違和感を\n感じたことはないかい？[wait=0.5]",
					"他にも、[wait=0.5]\n◯◯た◯◯◯があったり、[wait=0.5]\n◯◯り◯◯◯◯が◯さ◯ていたり\nするんだ。[wait=0.5]",
					"おやおや……\nどうやら秘密の核心に触れると\nシステムに組み込まれた\n禁則処理によって文字列が\n伏字になってしまうようだね。[wait=0.5]",
					"隠された秘密の中には、[wait=0.5]\n高次元生命体にしか認識できない\nものもあるみたいだけども\n君たち三次元生命体にも\n認識できるものがいくつかある。[wait=0.5]",
					"これらの秘密を\nすべて探し出すことが\n君にできるかな？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The \b at the start of the third dialogue line is the U+0008 character, carried
			// inside the string as in case -1. Removing it changes the stored text.
			case 14:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"ねぇ。[wait=0.5]\n君が好きな食べ物って\nなにかな？[wait=0.5]",
					"[chara=storyChara001]",
					"僕たち魔人は\nエネルギーが体内で製造されるから\n食べ物を食べる必要がないんだ。[wait=0.5]",
					"でも人間が食べている\n「たまごかけごはん」は\n\bとても好きだよ。[wait=0.5]",
					"毎日食べられる\n君たち人間が\n羨ましいよ……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This script has the plain pattern: one portrait change after the opening wait,
			// followed by four dialogue elements, with no chained tokens other than the trailing
			// waits.
			case 15:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君も気づいたかもしれないが、[wait=0.5]\n「奴」からの干渉が\n弱まった気がするね。[wait=0.5]",
					"[chara=storyChara001]",
					"もしかすると「奴」は\nボクが君に殺し尽くされたと\n勘違いをしているのかもしれない。[wait=0.5]",
					"干渉が解かれたからといって\nボクの力が\n元に戻るわけでもないんだけど、[wait=0.5]\nなんだか清々しい気分だよ。[wait=0.5]",
					"こんな素敵な環境に\nしてくれた君に\n感謝だね。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This is one of the shortest scripts: two dialogue elements split by one
			// [chara=storyChara001] change, inside the standard opening and closing tokens.
			case 16:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君の友達が\n君を裏切ったからといって\n君は友達の悪口を\n言ってはいけないよ。[wait=0.5]",
					"[chara=storyChara001]",
					"長い間、[wait=0.5]\n築かれてきた友情が\nゼロになるからね。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The third dialogue element ends with [wait=1.0][se=dead][wait=1.0][se=dead], which
			// chains two sound-effect tokens, each after a wait. Case 30 ends one of its elements
			// with the same four-token chain.
			case 17:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"そういえば、[wait=0.5]\nボクの見た目は、[wait=0.5]\n君たちの世界に生息している\n猫という生命体に\n酷似しているんだってね。[wait=0.5]",
					"[chara=storyChara001]",
					"ボク自身は\nそれほど似てるとは\n思ってないんだけどね。[wait=0.5]",
					"ニャーなんて鳴き声、[wait=0.5]\nボクの口からは\n到底発することなんて\nできないよ。[wait=1.0][se=dead][wait=1.0][se=dead]",
					"……なんか文句言いたそうな\n顔してるけど、[wait=0.5]\n文句ある？[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 18:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"人生って\n道路に似ている所があるよね。[wait=0.5]",
					"[chara=storyChara001]",
					"一番の近道は、[wait=0.5]\nたいてい一番悪い道なんだ。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 19:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"ククク……\n君も感づいているかもしれないが、[wait=0.5]\nどうやらこの空間に\n君以外の生命体が\n潜り込んできたようだ。[wait=0.5]",
					"[chara=storyChara001]",
					"「奴」からの干渉が解けて\nこの空間には\nボクと君としかいない\nはずだったんだけどね。[wait=0.5]",
					"……とは言っても、[wait=0.5]\n侵入者の生命エネルギーは\n力を押さえ込まれている\n今のボクの足元にも\n及ばないみたいだ。[wait=0.5]",
					"まぁ無視できるレベルと\n言っていいだろう。[wait=0.5]",
					"おそらく今はね……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The first dialogue element has a space before its \n, and that space is kept as part
			// of the string.
			case 20:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"「みんなと同じ事はしたくない」 \nという、[wait=0.5]\nみんなと同じセリフ。[wait=0.5]",
					"[chara=storyChara001]",
					"実に滑稽だと思わないかい？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The dialogue speaks of the 20th being killed, which is this case number minus one
			// (21 − 1 = 20). The same offset holds in case 50, whose text cites 49.
			case 21:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"とうとう\n20番目のボクも\n殺されてしまったか……[wait=0.5]",
					"[chara=storyChara001]",
					"ところで、[wait=0.5]\nボクはあと何人\nいると思う？[wait=0.5]",
					"正解はね……\n……と言いたいところ\nなんだけど、[wait=0.5]\n実はボクも良くわからないんだ。[wait=0.5]",
					"残された「永遠」が\nどれくらいもってくれるのか\n誰も知る由もない。[wait=0.5]",
					"まぁ\n残りの数なんて気にせず\n気長にやっていこうよ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 22:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"人の口が1つなのに、[wait=0.5]\n耳が2つあるのはなぜだか\n分かるかい？[wait=0.5]",
					"[chara=storyChara001]",
					"それはね、[wait=0.5]\n自分が話す倍だけ\n他人の話を聞く必要が\nあるからさ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 23:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"なんで人間って\n自分が幸福であることに\n気づかないんだろうね。[wait=0.5]",
					"[chara=storyChara001]",
					"自分が幸福であることに\n気づかないことが\n一番の不幸なのにね。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The portrait switches from 001 to 010 for one element and back to 001. Each switch
			// is a separate element placed ahead of the line it goes with.
			case 24:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"ボクがまだ\nここに閉じ込められる\n前の話をしよう。[wait=0.5]",
					"[chara=storyChara001]",
					"ボクの仕事は、[wait=0.5]\n物事を破壊することだった。[wait=0.5]",
					"破壊対象はまちまちで、[wait=0.5]\n宇宙に漂う惑星を\n破壊することもあれば、[wait=0.5]\n特定の生命種族を\n絶滅させる仕事もやった。[wait=0.5]",
					"[chara=storyChara010]",
					"ただ、物理的な物体を\n破壊する仕事は\n非常に単調でね……[wait=0.5]",
					"[chara=storyChara001]",
					"そこでボクは考えたんだ。[wait=0.5]\n勝手に破壊を進めてくれる\n仕組みを作ればいいじゃないかと。[wait=0.5]",
					"そう、君たちも知っている\nブラックホールは\nそうやってボクの手によって\n作られたのさ。[wait=0.5]",
					"この世には\n自動で破壊行為を続ける\n装置がいくつかある。[wait=0.5]",
					"君が知っているものの中にも\nボクが作ったものが\nいくつかあるかもね。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// There is no [chara=...] change after the opening storyCharaIn, so the whole scene
			// stays on that one portrait token. The array has eight elements in all.
			case 25:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"人を誘惑することが\nできない人って、[wait=0.5]\n人を救うことすら\nできないよね。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 26:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"他人と比べて\n他人が自分よりも優れて\nいたとしても、[wait=0.5]\nそれは恥なことじゃないよ。[wait=0.5]",
					"[chara=storyChara001]",
					"でも、過去の自分よりも\n今の自分が優れていないのは\n恥じるべきじゃないかな。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 27:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"いかなる勝負事も\n負けたら終わり。[wait=0.5]\nというわけじゃない。[wait=0.5]",
					"[chara=storyChara001]",
					"辞めたら終わりなのさ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 28:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"弱い者ほど\n相手を許すことができない。[wait=0.5]\n……そう、ボクみたいにね。[wait=0.5]",
					"[chara=storyChara001]",
					"許すということは\n強さの証なんだ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 29:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"やりもしない前から\nできないと決めつけるほど\n不幸なことはないよ。[wait=0.5]",
					"[chara=storyChara001]",
					"大きな壁につまづいても\nとにかく必死でやってみると\nいいよ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This reuses the [wait=1.0][se=dead][wait=1.0][se=dead] chain from case 17, here at
			// the end of the element that follows [chara=storyChara010].
			case 30:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君は\nネズミという生物を\n知っているかい？\nボクは最近知ったんだけどね。[wait=0.5]",
					"[chara=storyChara010]",
					"なんだかこの生物を見ていると\nこう……、体の底から\nなにか闘争心のようなものが\n込み上げて来るんだ。[wait=0.5]\nなんでなんだろう。[wait=1.0][se=dead][wait=1.0][se=dead]",
					"[chara=storyChara001]",
					"この世は\n不思議なことでいっぱいだ……[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 31:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"それなりの勝利が\n約束された人生を\n欲しがってはだめだよ。[wait=0.5]",
					"[chara=storyChara001]",
					"ずっと挑戦し続けないとね。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 32:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君が死んでも\n周りは何も変わらない。[wait=0.5]\nでも、君が生きることで\n変わるものがあるんだよ。[wait=0.5]",
					"[chara=storyChara001]",
					"君の命は\n君だけのものじゃない。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 33:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"努力した人が\nすべて報われるとは\n限らない。[wait=0.5]",
					"[chara=storyChara001]",
					"でもね、[wait=0.5]\n成功した人は\nみんな例外なく努力しているのさ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 34:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君は\nアポトーシスという言葉を\n知っているかい？[wait=0.5]",
					"[chara=storyChara001]",
					"君たち生物の体は\n細胞という組織によって\n構成されているよね？[wait=0.5]",
					"君たちの細胞も\n時に細胞自身の力で\n自殺することがある。[wait=0.5]",
					"そう……\nその自殺行為こそが\nアポトーシス。[wait=0.5]\nボクの作った機構の１つさ。[wait=0.5]",
					"自殺って聞くと\n悪いことに思えるかもしれないが\nアポトーシスによって\n体の均衡は保たれている。[wait=0.5]",
					"悪と思っているものが\n実は善なことなんて\nこの世にはいっぱいあるのさ。[wait=0.5]",
					"君には少し難しい\n話だったかな？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The \b before the text of the third dialogue line is the U+0008 character, as in
			// cases -1 and 14.
			case 35:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君が\n無意識に壊し続けている\n\bタマちゃんについて\n話をしよう。[wait=0.5]",
					"[chara=storyChara001]",
					"魔法の力によって\n具現化されたのが\n魔法生物である\nタマちゃんなのさ。[wait=0.5]",
					"それゆえ、[wait=0.5]\nタマちゃんは\n生物が本来持っている\n自己増殖能力を\n持っていない。[wait=0.5]",
					"この空間には生息しないはずの\nタマちゃんが\nなぜこんなに大量発生しているのか\n気になったことはないかい？[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 36:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"タマちゃんが\nどうやって生まれたのか。[wait=0.5]\n勘の鋭い君なら\nもう分かるよね？[wait=0.5]",
					"[chara=storyChara001]",
					"そう、[wait=0.5]\nタマちゃんは\n創造神の手によって\n作られた生命体なのさ。[wait=0.5]",
					"君はまだ\n創造神の顔を見たことないから\nわからないだろうけど、[wait=0.5]\nタマちゃんのつぶらな瞳は\n創造神に似ているんだ。[wait=0.5]",
					"ん……\nボクの目に何か\nついているかい？\nそんなにジロジロ見られると\n照れてしまうよ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 37:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"愛に対する治療法は、[wait=0.5]\nより愛する以外にないよね。[wait=0.5]",
					"[chara=storyChara001]",
					"君は恋してるかな？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 38:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君は本番に強い方かい？[wait=0.5]",
					"[chara=storyChara001]",
					"訓練は本番のつもりで、[wait=0.5]\n本番は訓練のつもりでやるのが\n調度いいのさ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 39:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"自分こそ正しいという考えなんて\nあらゆる進捗の過程で\n最も頑強な障害になるだけさ。[wait=0.5]",
					"[chara=storyChara001]",
					"これほどばかげている\n根拠ない考えはないよ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 40:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君も迷った時は、[wait=0.5]\n常に自分の中に答えを\n求めた方がいいんじゃないかな。[wait=0.5]",
					"[chara=storyChara001]",
					"周りの意見、言葉に\nまどわされたらだめだよ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 41:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"……\n少し困ったことに\nなってきたようだ。[wait=0.5]",
					"[chara=storyChara001]",
					"この空間に侵入してきた\n生命体のエナジーが\n日に日に大きくなってきている。[wait=0.5]",
					"このままいくと、[wait=0.5]\nいつかはボクを……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 42:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"この世には\n君以外には歩むことができない\n唯一の道がある。[wait=0.5]",
					"[chara=storyChara001]",
					"その道が\nどこに行き着くのか\n考えてはダメだよ。[wait=0.5]\nひたすら進むんだ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 43:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君たちの世界では\nサメという生命体が\n人を食べるという理由で\n恐れられているみたいだね。[wait=0.5]",
					"[chara=storyChara001]",
					"するどい\u0008歯に\n不気味な目。[wait=0.5]\nいかにも人間を\n食べそうな見た目をしているよね。[wait=0.5]",
					"でも、実は\nサメに殺された人間の数よりも\n豚によって殺された\n人間の数の方が多いんだ。[wait=0.5]\n意外だろ？[wait=0.5]",
					"直感の印象と、[wait=0.5]\n事実が乖離している事象なんて\nこの世にはたくさんある。[wait=0.5]",
					"君は普段から本質を\n見抜くことが\nできているかな？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 44:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"ボクが\n自動で破壊を続ける装置を\nいくつか作ったことがあるって話、[wait=0.5]\n説明したことがあるよね？[wait=0.5]",
					"[chara=storyChara001]",
					"実は君たちが\nよく知っている\n「とある破壊装置」を\n作ったことがあるんだ。[wait=0.5]",
					"その破壊装置は\nボクが作った装置の中でも\n非常に破壊性が強くてね……[wait=0.5]",
					"なんだと思うかい？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The portrait changes to [chara=storyChara012] for a single short element and then
			// back to storyChara001 before the last dialogue.
			case 45:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"ボクが作った\n破壊性の強い装置。[wait=0.5]\nそれはね……[wait=0.5]",
					"[chara=storyChara012]",
					"君たち、「人間」さ。[wait=0.5]",
					"欲望のままに\n行動する君たちは、[wait=0.5]\n実に多くの生命体を\n絶滅させてきた。[wait=0.5]",
					"それだけではない。[wait=0.5]\n新しい概念を発見することで、[wait=0.5]\n古き概念を\nこれまでに\nいくつも破壊してきた。[wait=0.5]",
					"このボクも\n危うく破壊される\nところだったしね。[wait=0.5]",
					"[chara=storyChara001]",
					"自分が生みだした装置に\n追いつめられるなんて\n実に皮肉だね。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 46:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"壁っていうのは\n超えられる可能性がある人にしか\nやってこない。[wait=0.5]",
					"[chara=storyChara001]",
					"だから、[wait=0.5]\n壁にぶちあたった時は\nチャンスだと思いなよ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 47:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"突然だが、[wait=0.5]\nギロチンって\n知ってるかい？[wait=0.5]",
					"[chara=storyChara001]",
					"首を切断する、[wait=0.5]\n死刑のための道具さ。[wait=0.5]\nまったく君たち人間は\n残酷なものを考えつくね。[wait=0.5]",
					"ギロチンで首を切断したあと、[wait=0.5]\n１分くらいは意識があるらしいよ。[wait=0.5]\nどんな気持ちがするんだろうね。[wait=0.5]",
					"ところで、[wait=0.5]\n君がボクを殺したとき、[wait=0.5]\nボクはどのタイミングまで\n意識があったと思う？[wait=0.5]",
					"そして、[wait=0.5]\nどんな気持ちがしたと思う？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 48:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"遠くにいると存在を感じるけど\n近くに迫ると感じなくなるものって\nなんだと思う？[wait=0.5]",
					"[chara=storyChara001]",
					"想像もつかないとしたら、[wait=0.5]\n既に「それ」は君の近くにまで\n迫っているのかもしれないよ[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This script switches the music to [bgm=story3] and has no [chara=...] change after
			// storyCharaIn. All eight of its dialogue elements therefore share the opening
			// portrait token.
			case 49:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story3]","[fadeIn]",
					"[wait=2.0]",
					"君にとって\n「良い話」と「悪い話」が\n1つずつある。[wait=0.5]",
					"まず「悪い話」からしよう。[wait=0.5]",
					"あの侵入者が\nすぐ側まで接近してきている。[wait=0.5]\nおそらくあと数十秒で\nボクらの所まで来るだろう。[wait=0.5]",
					"このままだと\nぼくらは侵入者に\n飲み込まれてしまう。[wait=0.5]",
					"……ん？\n「良い話」はなにかって？[wait=0.5]",
					"悪い話が一つしかないのが\n良い話さ。[wait=0.5]\nククク……[wait=0.5]",
					"まあ冗談はさておいて\nボクの力が封じられてる今、[wait=0.5]\n侵入者に対抗できるのは\n君だけだ。[wait=0.5]",
					"偶然にも\n侵入者はキンタマウムに\n弱いらしい。[wait=0.5]",
					"……というわけで\n侵入者を排除しておくれよ。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The blank source line after [fadeOut] adds no element. The same blank line recurs in
			// most later cases without changing any array.
			case 50:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"ククク……\n君なら侵入者を倒せると\n信じていたよ。[wait=0.5]",
					"[chara=storyChara005]",
					"なんせこれまでに\n49人のボクを殺してきた\n君だからね。[wait=0.5]\nキンタマウムの扱いなら\n君に勝る人間はいないだろう。[wait=0.5]",
					"さて、[wait=0.5]\nとんだ邪魔…者が入ってしまったが\nボク殺し…を\n続けよ…ギ…うじゃないか。[wait=0.5]",
					"ク…クク……[wait=0.5]",
					"……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// The dialogue names the 72nd as the last and the speaker as the 51st, leaving 22
			// counting the speaker (72 − 51 + 1 = 22). This matches case 72 being the highest
			// number before the jump to 9999.
			case 51:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君に\n共有しなければならない\n情報がある。[wait=0.5]",
					"[chara=storyChara001]",
					"ボクの中にあった永遠が\nあとどれくらいで消滅するか\n分かったんだ。[wait=0.5]",
					"[chara=storyChara006]",
					"……72人。[wait=0.5]\n72人目のボクが\n最後の永遠を持つ\nボクになるだろう。[wait=0.5]",
					"[chara=storyChara005]",
					"今のボクが51人目だから\nあと22人のボクを殺せば\nこの世からすべての永遠が\n消滅することになる。[wait=0.5]",
					"いままで50人を殺してきた\n君にとって\n22人はあっという間だろうね。[wait=0.5]",
					"君と別れる時間が\n迫っているのは少し寂しいけど、[wait=0.5]\nそんなこと気にせず\n残りのボクを殺しておくれよ。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// This script switches to [bgm=story5], which cases 59, 62, 66, 68 and 69 also use. It
			// has no portrait change after the opening token.
			case 52:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story5]","[fadeIn]",
					"[wait=2.0]",
					"ねぇ。[wait=0.5]",
					"ボクが全部殺されて\n永遠が消滅したら\n君やこの空間がどうなるか\n考えたことはあるかい？[wait=0.5]",
					"きっとよくある3流の小説なら\nこの空間が消え去り\n君は「奴」の洗脳から解かれ\n無事解放される。[wait=0.5]\n……という結末になるだろうね。[wait=0.5]",
					"はたして君の物語が\n3流で終わるのか、[wait=0.5]\nそれとも誰も予想だにもしない\n結末をむかえるのか。[wait=0.5]",
					"それを見届けることができないのが\nとても残念でしかたないよ。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// The dialogue says the 54th is speaking in place of the 53rd, while the case number
			// stays 53. The numbering of the cases does not shift around this scene.
			case 53:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"……\n君に謝らないと\nいけないことがある。[wait=0.5]",
					"[chara=storyChara001]",
					"本来なら\nいま君に話しかけているボクは\n53番目のボク。[wait=0.5]\n……のはずだった。[wait=0.5]",
					"困ったとことに\n53番目のボクが\n行方不明でね。[wait=0.5]",
					"だから次に登場するはずの\n54番目のボクが\nいま君に話しかけている。[wait=0.5]\n……という訳なんだ。[wait=0.5]",
					"こんなゴタゴタに\n君を巻き込んでしまって\n申し訳ない。[wait=0.5]",
					"それにしても\n53番目のボクは\nなんの目的で\nいなくなってしまったんだろうね。[wait=0.5]",
					"……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			case 54:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]",
					"君たち人間は\n数ある生命体の中でも\n非常に弱い種族だ。[wait=0.5]",
					"身体能力が低く\n他の生物を殺傷できるほどの\n力を持っていない。[wait=0.5]",
					"ただ、そんな人間にも\nひとつだけ他の生命体と比べて\n勝るものがあった。[wait=0.5]\n「道具」だ。[wait=0.5]",
					"他の生命体から身を守るため\nそして捕食するために\n殺傷能力がある道具を\n作り出してきた訳だ。[wait=0.5]",
					"自分に殺す力が無ければ\n殺す力のあるものを作り\nそれを使って殺す。[wait=0.5]",
					"実に合理的だよね。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			case 55:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]",
					"自分に殺す力が無ければ\n殺す力のあるものを作ればいい。[wait=0.5]",
					"その発想で生み出されたものが\nそう……[wait=1.0]\nそれがキンタマウムなのさ。[wait=0.5]",
					"創造神である「奴」は\nボクみたいに破壊行為が\nできないからね。[wait=0.5]\n目障りな神を消す目的で\n神殺し物質を作ったんだ。[wait=0.5]",
					"[chara=storyChara001]",
					"キンタマウムで\nボクが殺せる理由が\nこれで分かっただろ？[wait=0.5]",
					"こんな利己的な理由で\n生み出されたタマちゃんは\nほんとうにかわいそうだよ。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// This script opens on [chara=storyCharaCat]. Several dialogue elements put [se=dead]
			// ahead of their closing [wait=0.5]. One element chains
			// [chara=storyCharaCat2][wait=0.2], so the portrait change and a short pause share a
			// single element.
			case 56:
			{
				return new string[]{
					"[chara=storyCharaCat]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"残りのボクも\n少なくなってきたね。[se=dead][wait=0.5]",
					"あとちょっとで\n君とお別れだと思うと\n少し寂しいよ。[se=dead][wait=0.5]",
					"……[wait=0.5]",
					"……ねぇ。[wait=0.5]",
					"なんで\nボクの顔を見ずに\n猫を見ているんだい？[wait=0.5]",
					"[chara=storyCharaCat2][wait=0.2]",
					"ボクはここだよ。[se=dead][wait=0.5]",
					"この猫ちゃんは\nアーティファクトと同じく\n君の世界から\n流れ着いてきたみたいだね。[wait=0.5]",
					"それにしても\nボクと間違えて\n猫を見てるだなんて\n君はほんと失礼だね。[se=dead][wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			case 57:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"……\n少しづつだけども\nボクの力が\n戻ってきているようだ。[wait=0.5]",
					"なんでだろう……\n「奴」に\n力を封印されている\nはずなのに……[wait=0.5]",
					"「奴」からの干渉が\nなくなったことといい\n状況は好転しているのに\nなにか妙な胸騒ぎがするよ。[wait=0.5]",
					"これが\n嵐の前の静けさという\nやつでなければいいのだが……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// The countdown element carries a long chain after its text: [wait=0.2], [bgmStop],
			// [textReset], [chara=storyCharaCrash], [wait=5.0], [chara=storyCharaIn],
			// [bgm=story2], [wait=2.0], [skipTap] and [wait=0.5]. The three countdown waits are
			// 1.5 each, so 4.5 + 0.2 = 4.7 passes before [bgmStop]. [bgmStop] and [skipTap] occur
			// in no other case.
			case 58:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"君は\n人に脅かされるのは\n苦手な方かい？[wait=0.5]",
					"[chara=storyChara002]",
					"ボクの力を少しだけ\n君に見せてあげるよ。[wait=0.5]",
					"[chara=storyChara001]",
					"ボクの特技は破壊すること。[wait=0.5]\n君がいま持っている携帯電話の\n電気を消滅させてみせよう。[wait=0.5]",
					"3…[wait=1.5]\n2…[wait=1.5]\n1…[wait=1.5]\nゼロ[wait=0.2][bgmStop][textReset][chara=storyCharaCrash][wait=5.0][chara=storyCharaIn][bgm=story2][wait=2.0][skipTap][wait=0.5]",
					"……なーんてね。[wait=0.5]\nビックリした？[wait=0.5]",
					"[chara=storyChara001]",
					"消した電気は\n元に戻しておいたよ。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// The first dialogue element is three ellipsis lines, each followed by a wait, with a
			// doubled [wait=0.5][wait=0.5] at the end. That gives 2.0 of waits in that element.
			case 59:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story5]","[fadeIn]",
					"[wait=2.0]",
					"……[wait=0.5]\n……[wait=0.5]\n……[wait=0.5][wait=0.5]",
					"[chara=storyChara001]",
					"……あ、ごめんよ。[wait=0.5]\n少し考えごとをしていたんだ。[wait=0.5]",
					"なんで……[wait=0.5]",
					"なんで神殺し物質である\nキンタマウムが\n侵入者に効いたんだろう。[wait=0.5]\n……ってね。[wait=0.5]",
					"君は違和感を感じなかったかい？[wait=0.5]\nたまたまこの空間に入ってきた\n生命体の弱点がキンタマウムなのは\n偶然にしても都合が良すぎる。[wait=0.5]",
					"この世に偶然なんてものはない。[wait=0.5]\nすべての事象には、[wait=0.5]\nそうなった理由が必ず存在する。[wait=0.5]",
					"何かボクの見落としが\nなければいいんだが……[wait=0.5]",
					"……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// This script opens on [chara=storyCharaMuzyaki01], and case 61 opens on
			// storyCharaMuzyaki02. Neither script changes portrait afterwards.
			case 60:
			{
				return new string[]{
					"[chara=storyCharaMuzyaki01]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"いまボクの頭の上にいる\nこの子。[wait=0.5]\n誰だか分かるかい？[wait=0.5]",
					"正解はね……[wait=0.5]\nボクの同位体。[wait=0.5]\n……つまりボクなんだ。[wait=0.5]",
					"おや、[wait=0.5]\nいまボクを疑った顔をしたね？\nまぁ\nこんなに見た目が違うから\n君が怪しむのも無理はない。[wait=0.5]",
					"ボクはもともと1人の魔神だった。[wait=0.5]\n細胞分裂のようなものを\n繰り返すことで\n同位体の数を増やしてきたのさ。[wait=0.5]",
					"その分裂の際に\n突然変異で生まれてきたのが\nこの子なんだ。[wait=0.5]\nボクと違って\nかわいいだろ？[wait=0.5]",
					"この子の名前は\n「ムジャキ」というんだ。[wait=0.5]\n名前の通り、[wait=0.5]\n無邪気でかわいい奴だから、[wait=0.5]\n君も可愛がってくれよ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			case 61:
			{
				return new string[]{
					"[chara=storyCharaMuzyaki02]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"こらこら。[wait=0.5]\nボク達の邪魔をしたら\nだめだよムジャキ。[wait=0.5]",
					"どうやら\nムジャキは君のことを\n気に入ってるみたいだね。[wait=0.5]",
					"ムジャキは\n嬉しいことがあると\nボクのカッコいいポーズを\n真似する癖があるんだ。[wait=0.5]",
					"こんなにはしゃいでいる\nムジャキを見るのは\n久しぶりだよ。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// This script opens on [chara=storyChara001] rather than storyCharaIn. Its text counts
			// 10 remaining, which fits 72 − 62 = 10 against the final numbered case.
			case 62:
			{
				return new string[]{
					"[chara=storyChara001]", "[bgm=story5]","[fadeIn]",
					"[wait=2.0]",
					"……[wait=0.5]",
					"やはりおかしい……。[wait=0.5]",
					"君も感じているかもしれないが、[wait=0.5]\n君が排除してくれた\n侵入者の気配が\nまだ残っているみたいなんだ。[wait=0.5]",
					"でもこの空間内を\n何度もサーチしてみても\nあと10人の「ボク」と「君」\nそして「ムジャキ」の存在しか\n探知できない。[wait=0.5]",
					"存在を確認できないが\n気配を感じる\nこの矛盾……[wait=0.5]",
					"ボクは何か\n大きな見落としをしているのかも\nしれない。[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// This script uses [chara=storyCharaIn2] and no [bgm=...] token, and case 65 is built
			// the same way. Both still close with [bgmFadeOut].
			case 63:
			{
				return new string[]{
					"[chara=storyCharaIn2]","[fadeIn]",
					"[wait=2.0]",
					"……[wait=0.5]",
					"……\n……[wait=0.5]",
					"ギ……\nギギ……\n……\nコ……テ……[wait=0.5]",
					"……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			case 64:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story2]","[fadeIn]",
					"[wait=2.0]",
					"まるでコンビニで\n銀行強盗に遭遇したような\nこわばった顔をしているけど\nどうしたんだい？[wait=0.5]",
					"[chara=storyChara001]",
					"……ほうほう。[wait=0.5]\n1つ前のボクの様子が\n異様だったと……[wait=0.5]",
					"……\nそれは君の……\n見間違いじゃないのかい？[wait=0.5]",
					"きっとボクを殺すのに\n疲れてしまって\n幻覚が見えていたのかもしれない。[wait=0.5]",
					"慣れない殺しを\nこれまでずっと続けていたんだから\n疲労するのは無理もない。[wait=0.5]",
					"一旦このアプリを削除して\n普通の生活に\n戻ってみてはどうだい？[wait=0.5]",
					"……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			case 65:
			{
				return new string[]{
					"[chara=storyCharaIn2]","[fadeIn]",
					"[wait=2.0]",
					"ハ…\b\bコ…\n…ク…\n……[wait=0.5]",
					"ギ……\nギギ……\nハ…\b\bコ…[wait=0.5]",
					"…ク…\n……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// In this script [bgmFadeOut] is chained inside a dialogue element, ahead of its
			// [wait=0.5], as well as appearing in the usual closing element.
			case 66:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story5]","[fadeIn]",
					"[wait=2.0]",
					"……\n何か言いたそうな\n顔をしているね。[wait=0.5]",
					"[chara=storyChara001]",
					"そんな疑念に満ちた目で見られると\n心苦しいよ。[wait=0.5]",
					"……やっぱり\n君に隠し事をするのは\n辛いな。[wait=0.5]\n正直に話そう。[bgmFadeOut][wait=0.5]",
					"君が排除したはずの\n侵入者だが……[wait=0.5]\n実はまだ生きていたんだ。[wait=0.5]\nそう……ボクの体内でね……[wait=0.5]",
					"あのとき\n君に追い詰められた侵入\b者は\n爆発で飛んだ体の破片を\nボクに付着させた。[wait=0.5]",
					"破片はボクの体内に侵入し\nひっそりとボクを\n侵食し続けていた。[wait=0.5]\n…ってわけさ。[wait=0.5]",
					"症状には個体差があって\nボクはまだ症状が出ていないけど\n1つ前のボクのように\n思考が乗っ取られているケースが\nあるようだ。[wait=0.5]",
					"ボクたち全員が乗っ取られるのも\n時間の問題かな。[wait=0.5]\n……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			case 67:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story]","[fadeIn]",
					"[wait=2.0]",
					"侵入者の名は「トロイ」。[wait=0.5]\n他者の体に寄生し\n宿主を洗脳し心を操る\n寄生生命体。[wait=0.5]",
					"[chara=storyChara001]",
					"「洗脳」と聞いて\nピンときたかもしれないが\nトロイは\n「奴」が作り出した\n生命体だ。[wait=0.5]",
					"タマちゃんといい\n「奴」はどれだけボクを\n追いつめれば\n気がすむんだろうね。[wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// The dialogue counts 4 remaining, consistent with 72 − 68 = 4.
			case 68:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story5]","[fadeIn]",
					"[wait=2.0]",
					"残るボクもあとわずか4人……[wait=0.5]",
					"放置しておいても\n君に殺し尽くされるボクに\nなぜ奴がわざわざ\nトロイを投入してきたか\nわかるかい？[wait=0.5]",
					"その疑問を解くカギは\nトロイの性質にある。[wait=0.5]",
					"君が「奴」にかけられた洗脳と\nトロイの洗脳は\nいわば同じ。[wait=0.5]",
					"ただ一つだけ\nトロイが優れている点がある。[wait=0.5]\nそれは「拡散能力」だ。[wait=0.5]\n宿主の体内で育ちきったトロイは\n最後に大爆発を起こす。[wait=0.5]",
					"爆発でトロイの破片が\n飛び散ったら\nどんな惨事が起きるか\n君にも想像できるだろ？\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			case 69:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story5]","[fadeIn]",
					"[wait=2.0]",
					"「奴」の目的は\n洗脳者を拡大すること。[wait=0.5]",
					"トロイがボクの中で弾けたら\nその影響は君たちの世界にも及ぶ。[wait=0.5]",
					"君は間違いなくトロイに感染し、[wait=0.5]\n君を経由して全人類が\nトロイに感染するだろう。[wait=0.5]",
					"くっ……\nそうこう…ギ…言ってる\n間…ギ…にも\nトロイがボクを…\n侵食して…いく…ギギ……[wait=0.5]",
					"トロイが…ギ…\n育ち…ギ…きる前に…\nボクたちを…殺してくれ…ギ…[wait=0.5]",
					"たのむ……ギ…[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// This script switches to [bgm=story6], shared only with cases 71 and 72. Its text
			// gives 2 more to go, which fits 72 − 70 = 2.
			case 70:
			{
				return new string[]{
					"[chara=storyCharaIn]", "[bgm=story6]","[fadeIn]",
					"[wait=2.0]",
					"ボクはずっと考えていた。[wait=0.5]",
					"君がボクを全員殺した後に\n何が待ち受けているんだろう。[wait=0.5]\n……ってね。[wait=0.5]",
					"もし\nボクと君が敵対していて\nボクを殺すことで\n君にハッピーエンドが訪れるなら\nそれでいい。[wait=0.5]",
					"でも、実際はそうじゃない。[wait=0.5]\n君はボクの頼みで\n仕方なくボクを殺している。[wait=0.5]\nきっと全てのボクが死んだら\n君に残るのは虚しさだけだ。[wait=0.5]",
					"だから、[wait=0.5]\nボクがトロイに感染したと\n自覚した時、[wait=0.5]\n実は少しホッとしたんだよ。[wait=0.5]",
					"ボクがトロイに感染することで\n君がボクを殺す大義名分が\n生まれるからね。[wait=0.5]",
					"君の目的は\n「ボクを殺すこと」じゃなくて\n「ボクを殺して世界を守ること」に\nなったわけだ。[wait=0.5]",
					"これで心おきなくボクを殺して\nグッドエンドを迎えることが\nできるだろう？[wait=0.5]",
					"グッドエンドまであと2人だよ。[wait=0.5]\nククク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// [bgmFadeOut] is chained at the start of one dialogue element. The next element,
			// [chara=storyChara013][wait=5.0][bgm=story3], changes the portrait, waits and then
			// starts new music, all within that one element.
			case 71:
			{
				return new string[]{
					"[chara=storyChara001]", "[bgm=story6]","[fadeIn]",
					"[wait=2.0]",
					"ついに……[wait=1.5]\nきてしまったね。[wait=1.5]\nこの時が。[wait=0.5]",
					"君に殺されることが\n嬉しくもあり、[wait=0.5]\n寂しくもある。[wait=0.5]\n魔神であるボクが\nこんな感情に満たされるとは…[wait=1.0]ね。[wait=0.5]",
					"おっと。[wait=1.5]\n感傷に浸っている場合じゃない。[wait=0.5]\nボクに残された\n最後の役目を果たそう。[wait=0.5]",
					"[bgmFadeOut]ちょっと待っていてくれ……[wait=0.5]",
					"[chara=storyChara013][wait=5.0][bgm=story3]",
					"最後の力を…使って\nトロイを体の…外に\n引きずり……出し……た。[wait=0.5]\nこれで…確実にトロイを殺…せる。[wait=0.5]",
					"\bボクが……トロイを\nおさえつ…けている今…の内に\nボクもろ…ともトロイを\n殺し…てく…れ……！[wait=0.5]",
					"よろしく…た…のむ…よ…\nク…クク……[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"

				};
			}
			// This script begins with a chained [wait=2.0][chara=storyChara001], as case 12 does.
			// After [chara=storyDeadEffect] and [wait=13], it moves to [chara=storyCharaMuzyaki11]
			// and chains [wait=3.0][voicePitch=2.0]. The last element chains [fadeOut][ending2]
			// instead of keeping [fadeOut] separate; [ending2] is also the final token of the
			// fallback script.
			case 72:
			{
				return new string[]{
					"[wait=2.0][chara=storyChara001]", "[bgm=story6]","[fadeIn]",
					"無事にトロイを\n消滅させることに\n成功したようだね。[wait=0.5]\nおめでとう！[wait=0.5]",
					"そして……[wait=1.5]\nボクの中にあった永遠も[wait=1.5]\nいま終わりを迎えようとしている。[wait=0.5]",
					"今度こそ最後のお別れだ。[wait=0.5]\n先にあの世で待っているよ。[wait=0.5]",
					"「永遠」は絶対に訪れないけど、[wait=0.5]\n限られた時間を\n全力で生き抜くことで\n「永遠」よりも価値が高いものを\n君ならきっと見つけられるはず。[wait=0.5]",
					"それまでこっちにくるんじゃないよ。[wait=1.5]\nいいかい？[wait=1.5][wait=0.5]",
					"ククク……[wait=0.5]",
					"[bgmFadeOut]","[chara=storyDeadEffect]","[wait=13]",
					"[chara=storyCharaMuzyaki11]","[wait=3.0][voicePitch=2.0]",
					"ねぇねぇ。[wait=0.5]",

					"キミにお願いがあるんだ。[wait=0.5]",

					"キミが魔神に初めて会った時まで\n時間を戻してあげる代わりに\nぼくのアーティファクト集めに\nつきあってくれないかな？[wait=0.5]",

					"ただし過去に戻るといっても\n確定された過去に戻るわけだから\n魔神が死ぬ結果は変えられないんだ。[wait=0.5]\nきっとキミに再び\n辛い思いをさせてしまうかもしれない。[wait=0.5]",

					"でも……\nもし覚悟ができたら\nぼくの隣にあるボタンを\n押してみてよ。[wait=0.5]",

					"うふふ。[wait=0.5]",
					"[bgmFadeOut]","[fadeOut][ending2]"

				};
			}
			// This value is not part of the run from -1 to 72; it comes after a gap. The script
			// opens on storyCharaMuzyaki11 with [bgm=story7] and chains [voicePitch=2.0] after its
			// opening wait, like the Muzyaki11 section of case 72.
			case 9999:
			{
				return new string[]{
					"[chara=storyCharaMuzyaki11]", "[bgm=story7]","[fadeIn]",
					"[wait=2.0][voicePitch=2.0]",
					"アーティファクトを\n集めてくれてありがとう！[wait=1.5]\nおかげでボクの力が戻って\nあの扉を開くことができたよ。[wait=0.5]",
					"あの扉は何だったのかって？[wait=1.5]\nあれは確定された過去とは違う、[wait=0.5]\n別次元の過去に行く装置なんだ。[wait=0.5]",

					"あの扉を通じていま\nキミがたどり着いたのは、[wait=0.5]\nトロイが生まれたばかりの頃。[wait=0.5]\nそう、トロイが魔神に\n感染する前の時代なんだ。[wait=0.5]",

					"ここでキミがトロイを倒せば、[wait=0.5]\n魔神がトロイに\n感染しなかった未来を\n作り出すことができる。[wait=0.5]",

					"なんで魔神の同位体であるぼくに\nこんなことができるのか\n疑問に思っているかもしれないけど\nいつかきっと\n理由が分かる時が来るよ。[wait=0.5]",

					"さて、[wait=1.5]\n前置きはここまでにして\nさっそくキミを\n魔神に感染する前のトロイに\n転送する。[wait=0.5]",

					"これから君が対面するトロイは\n恐ろしいほどに強い。[wait=0.5]",

					"手練れであるキミでも\nトロイを殺すのに\n数日…いや数年…[wait=1.5]\nもしかすると数億年も\n時間を要してしまうかもしれない。[wait=0.5]",

					"もし途中で倒すのが\n無理だと判断したら\nアプリを削除してくれ。[wait=0.5]",

					"トロイを倒せないまでも\n人間への感染は\n阻止することができる。[wait=0.5]",

					"でも……\nキミならきっと\nトロイを倒せるはず。[wait=0.5]",

					"それじゃ\n魔神のこと\nよろしく頼むよ！[wait=0.5]",
					"[bgmFadeOut]","[fadeOut]"
				};
			}
			// This script opens with [bgm=shop] and has no separate [bgmFadeOut] or [fadeOut]
			// elements. [chara=storyChara009] is chained partway through the text of one dialogue
			// element.
			case 10000:
			{
				// The last element holds the final dialogue and then the whole closing chain:
				// [textReset], [bgm=lastbattle], [chara=Ending2], [wait=47], [bgmFadeOut],
				// [wait=13], [bgm=end], [wait=10] and [ending3]. The waits after the text add up
				// to 47 + 13 + 10 = 70, so changes to the ending go inside that one string.
				return new string[]{
					"[chara=storyCharaIn]","[bgm=shop]","[fadeIn]",
					"[wait=2.0]", "……[wait=0.5]",
					"ククク……[wait=0.5]",
					"はははは！！！[wait=0.5]",
					"[chara=storyChara006]",
					"すべて……[wait=1.5]\nすべてがボクの\nシナリオ通りだ！[wait=0.5]",
					"[chara=storyChara002]",
					"まず、ボクに感情移入した君が\nムジャキにそそのかされて\nアーティファクトを集める。[wait=1.5]\n[chara=storyChara009]そして、[wait=0.5]\nムジャキの力が復活。[wait=0.5]",
					"完全体のムジャキによって\n消えかかっていた「永遠」を\n修復してもらえば\nボクが本来の力を取り戻す。[wait=1.5]\n……という計画だったのさ。[wait=0.5]",
					"ククク……\n君が操りやすい人間で\nほんと助かったよ。[wait=0.5]",
					"ん？[wait=1.5]\n永遠を破壊したのは\nボクじゃないのかって？[wait=0.5]",
					"[chara=storyChara005]",
					"その話は全部嘘さ。[wait=1.5]\n永遠を破壊したがっていたのは\n「奴」の方。[wait=0.5]\nボクは永遠を独り占めした罪で\nここに閉じ込められていたのさ。[wait=0.5]",
					"[chara=storyChara006]",
					"そもそも\n過去に破壊されたはずの永遠が\nなぜかボクの中に残っているという\n矛盾だらけの話に\n君は気づかなかったのかい？[wait=0.5]",
					"感情のままに\nボクの話を信じ込むなんて\n君はほんとにお人好しだね。[wait=0.5]\nククク……[wait=0.5]",
					"[chara=storyChara001]",
					"さてと。[wait=0.5]",
					"ボクの力も戻ったことだし\nボクをここに閉じ込めた「奴」に\n今から復讐にでも行くか。[wait=0.5]",

					"おやおや。[wait=0.5]\n何をボーッと突っ立ってるんだい？[wait=0.5]",

					"[chara=storyChara010]",
					"君も行くんだよ。[bgmFadeOut][wait=1.5]\nボクと一緒に「奴」の\b元にね。[wait=1.5]\nククク……[wait=3.0][textReset][bgm=lastbattle][chara=Ending2][wait=47][bgmFadeOut][wait=13][bgm=end][wait=10][ending3]"
				};
			}
		}//switch( storyLv )

		//デバッグ拒否判定
		return new string[]{
			"[fadeIn]", "storyLv:" + storyLv + "のデータが設定されていません。", "[fadeOut]",
			"[ending2]"
		};
	}//GetStoryData
	}//class
