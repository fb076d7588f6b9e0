// The stage scene, its prefabs and the data its inspector carried. The core managers are built here in the
// order their Awake/Start need; the panels (item panel, gacha, purchases, special dialogs, ads, share, debug)
// come from BuildStagePanels in StagePanels.cs, before StageManager, whose Start plays the start effect.
// World layout (orthographic, y -5.68..5.68): the boss at (0, 2.5), pops below it, the coin counter top left.
using System;
using System.Collections.Generic;
using uTools;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static partial class Scenes
	{
		static void RegisterStage()
		{
			Engine.RegisterScene("stage", BuildStage);
		}

		/// <summary>
		/// Shared by charaPos and ballGoalPos, so flying balls head to where the boss stands.
		/// Moving one without the other separates them.
		/// </summary>
		static readonly Vector3 BossPos = new Vector3(0, 2.5f, 0);

		static void BuildStage()
		{
			// Must come first: it fills coinMovePrefab, charaPopEffectPrefab and
			// displayNamePopEffectPrefab, which MoneyManager and StageManager read below. Building
			// it later would leave those fields null.
			BuildStagePrefabs();

			var camera = MainCamera();
			camera.AddComponent<AspectCamera>();

			Obj("LevelManager").AddComponent<LevelManager>();

			var status = Obj("StatusManager").AddComponent<StatusManager>();
			// Lists are newline-separated. In each status the value list is one entry longer than
			// the cost list: attack has 9 costs and 10 values, moneyRate 5 and 6, feverTime 4 and
			// 5.
			status.statusMasterList.Add(Status("attack", "20\n50\n120\n250\n500\n1000\n2000\n4000\n8000", "1\n2\n4\n7\n11\n16\n22\n30\n40\n55", ""));
			status.statusMasterList.Add(Status("moneyRate", "30\n100\n300\n1000\n3000", "1\n2\n3\n5\n8\n12", ""));
			status.statusMasterList.Add(Status("feverTime", "100\n400\n1500\n5000", "30\n40\n50\n60\n80", "秒"));

			var canvas = Ui("StageCanvas");
			canvas.AddComponent<Canvas>();
			var ct = canvas.transform;

			// the boss: its place, the animation root it is parented to, its name image or name panel
			var design = Obj("LevelDesignManager").AddComponent<LevelDesignManager>();
			design.charaPosObj = Obj("charaPos");
			design.charaPosObj.transform.position = BossPos;
			design.charaAnimationRootObj = Obj("charaAnimationRoot");
			design.charaNameImage = Ui("charaNameImage", ct).AddComponent<Image>();
			// Built inactive. headText goes in irregularActiveTextList, and the three number texts
			// go in irregularDectiveTextList.
			var namePanelObj = Ui("CharaNameTextPanel", ct, false);
			var namePanel = namePanelObj.AddComponent<CharaNameTextPanel>();
			var numHead = Label("charaNameNumHead", namePanelObj.transform, "第");
			namePanel.numText = Label("charaNameNum", namePanelObj.transform);
			var numTail = Label("charaNameNumTail", namePanelObj.transform, "の魔神");
			namePanel.headText = Label("charaNameHead", namePanelObj.transform);
			namePanel.nameText = Label("charaName", namePanelObj.transform);
			namePanel.irregularActiveTextList = new List<Text> { namePanel.headText };
			namePanel.irregularDectiveTextList = new List<Text> { numHead, namePanel.numText, numTail };
			design.charaNameTextPanel = namePanelObj;

			// HP gauge
			var hp = Obj("HpManager").AddComponent<HpManager>();
			hp.hpBarRed = TweenSlider("hpBarRed", ct);
			hp.hpBar = TweenSlider("hpBar", ct);
			hp.currentHpText = NumText("hpCurrentText", ct);
			hp.maxHpText = NumText("hpMaxText", ct);

			// combo damage texts
			var damage = Obj("DamageManager").AddComponent<DamageManager>();
			damage.damageTextPop = Label("damageTextPop", ct);
			// The pop text runs 0.3 s and the last text 1.25 s. The shake spreads 8 wiggles over
			// 0.3 s, about 0.0375 s each, up to 0.1 units in x and y.
			damage.damageTextPop.gameObject.AddComponent<Animator>().length = 0.3f;
			damage.damageTextLast = Label("damageTextLast", ct);
			damage.damageTextLast.gameObject.AddComponent<Animator>().length = 1.25f;
			damage.shakeTotalTime = 0.3f;
			damage.shakeTotalWiggleCount = 8;
			damage.shakeWiggleRange = new Vector3(0.1f, 0.1f, 0);

			// money counter; coins fly to its goal
			var moneyCanvas = Ui("MoneyUiCanvas");
			moneyCanvas.AddComponent<Canvas>();
			Label("moneyLabel", moneyCanvas.transform, "所持金");
			var moneyText = Label("moneyText", moneyCanvas.transform).gameObject;
			moneyText.AddComponent<GameMoneyText>();
			var moneyGoal = Obj("moneyGoalPos");
			moneyGoal.transform.position = new Vector3(-2.2f, 4.9f, 0);
			moneyGoal.AddComponent<CircleCollider2D>().radius = 0.3f;

			// pops: where they appear, where tapped balls fly to, and how often each kind comes
			var pop = Obj("PopManager").AddComponent<PopManager>();
			pop.defaultPopPoint = Obj("defaultPopPoint");
			pop.defaultPopPoint.transform.position = new Vector3(0, -2.5f, 0);
			pop.restorePopPoint = Obj("restorePopPoint");
			pop.restorePopPoint.transform.position = new Vector3(0, -2.5f, 0);
			// Each set sums to 100. Fever moves 5 points from coins to balls (70/25/5 becomes
			// 75/20/5), and items stay at 5.
			pop.normalPopWeightData = new PopWeightData { ballPopWeight = 70, coinPopWeight = 25, itemPopWeight = 5 };
			pop.feverPopWeightData = new PopWeightData { ballPopWeight = 75, coinPopWeight = 20, itemPopWeight = 5 };
			var ballGoal = Obj("ballGoalPos");
			ballGoal.transform.position = BossPos;
			// Radius 0.5, larger than the 0.2 of the flying ball made by MovePrefab.
			ballGoal.AddComponent<CircleCollider2D>().radius = 0.5f;

			// Built before every button that targets it and before BuildStagePanels, which finds
			// it by type.
			var buttons = Obj("ButtonEvent").AddComponent<ButtonEvent>();

			// fever gauge and button
			var fever = Obj("FeverManager").AddComponent<FeverManager>();
			fever.feverBar = Ui("feverBar", ct).AddComponent<Slider>();
			fever.feverStatusText = Label("feverStatusText", ct);
			fever.feverButtonGoingSprite = Resources.Load<Sprite>("Sprite/ui/feverButtonGoing");
			fever.feverButtonChargingSprite = Resources.Load<Sprite>("Sprite/ui/feverButtonCharging");
			fever.feverButton = ButtonTo("feverButton", ct, buttons, "OnButtonPress", "fever");
			// Starts non-interactable with SpriteSwap, whose disabled sprite is the charging one,
			// so the charging sprite shows until the button becomes interactable.
			fever.feverButton.interactable = false;
			fever.feverButton.transition = Selectable.Transition.SpriteSwap;
			fever.feverButton.spriteState = new SpriteState { disabledSprite = fever.feverButtonChargingSprite };
			fever.feverOkButton = Ui("feverOkImage", fever.feverButton.transform);
			fever.feverOkButton.AddComponent<Image>();
			fever.feverOkTextEffectObj = Label("feverOkText", ct, "FEVER OK!").gameObject;
			fever.feverGoingTextEffectObj = Label("feverGoingText", ct, "FEVER!!").gameObject;
			fever.feverEffectPrefab = SpritePrefab("feverEffect");
			fever.feverButtonEffectPrefab = ParticlePrefab("effectFeverButton");
			fever.feverStartEffectPrefab = SpritePrefab("feverStartEffect");

			var money = Obj("MoneyManager").AddComponent<MoneyManager>();
			money.coinTapEffectPrefab = ParticlePrefab("effectCoinTap");
			money.coinMoveObjPrefab = coinMovePrefab;
			money.coinGoalPosObj = moneyGoal;

			// shop: a button, a sliding panel with a row per status
			var shop = Obj("ShopManager").AddComponent<ShopManager>();
			var shopButton = ButtonTo("shopButton", ct, buttons, "OnButtonPress", "shop");
			shop.canPurchaseImage = Ui("shopCanPurchaseBadge", shopButton.transform);
			shop.canPurchaseImage.AddComponent<Image>();
			var shopPanelObj = Ui("shopPanel", ct);
			shop.shopPanel = shopPanelObj.AddComponent<Image>();
			var slide = shopPanelObj.AddComponent<uTweenPosition>();
			slide.from = new Vector3(0, -1136, 0);
			slide.to = Vector3.zero;
			slide.duration = 0.5f;
			shopPanelObj.transform.localPosition = slide.from;
			Label("shopTitle", shopPanelObj.transform, "ショップ");
			var lvUpEffect = ParticlePrefab("effectLvUp");
			// Row order and ids match the three StatusMaster entries above; each row's statusId
			// names its master.
			shop.itemContainerList = new List<GameObject> {
				ShopRow(shopPanelObj.transform, "attack", "攻撃力", lvUpEffect),
				ShopRow(shopPanelObj.transform, "moneyRate", "コイン倍率", lvUpEffect),
				ShopRow(shopPanelObj.transform, "feverTime", "フィーバー時間", lvUpEffect),
			};
			ButtonTo("shopCloseButton", shopPanelObj.transform, buttons, "OnButtonPress", "shop_close");

			// best combo damage and leaderboard rank, shown in turn
			var highScore = Obj("HighScoreManager").AddComponent<HighScoreManager>();
			highScore.scoreContainer = Ui("highScoreContainer", ct);
			Label("highScoreLabel", highScore.scoreContainer.transform, "最大ダメージ");
			highScore.scoreText = Label("highScoreText", highScore.scoreContainer.transform);
			highScore.scoreUpdateImage = Ui("highScoreUpdateImage", highScore.scoreContainer.transform);
			highScore.scoreUpdateImage.AddComponent<Image>();
			highScore.scoreUpdateImage.AddComponent<uTweenScale>();
			highScore.rankContainer = Ui("rankContainer", ct);
			highScore.rankText = Label("rankText", highScore.rankContainer.transform);

			// config: the panel (its toggles wake with it), then the manager whose Start hides it
			var configObj = Obj("ConfigPanelManager");
			var configPanel = Ui("configPanel", ct);
			var configBg = Ui("configBg", configPanel.transform);
			configBg.AddComponent<Image>();
			var configWindow = Ui("configWindow", configPanel.transform);
			configWindow.AddComponent<Image>();
			// Each toggle calls its own ConfigToggle's OnValueChanged, and configType tells which
			// setting it is.
			ConfigRow(configWindow.transform, "bgmToggle", "BGM", Config.CONFIG_TYPE.BGM);
			ConfigRow(configWindow.transform, "seToggle", "効果音", Config.CONFIG_TYPE.SE);
			ConfigRow(configWindow.transform, "notificationToggle", "通知", Config.CONFIG_TYPE.NOTIFICATION);
			var config = configObj.AddComponent<ConfigPanelManager>();
			config.configPanel = configPanel;
			config.utAlpha1 = configBg.AddComponent<uTweenAlpha>();
			// Only the background tween is given a target alpha, 0.6. The window's alpha and scale
			// tweens set only their 0.1 s duration.
			config.utAlpha1.to = 0.6f;
			config.utAlpha1.duration = 0.1f;
			config.utAlpha2 = configWindow.AddComponent<uTweenAlpha>();
			config.utAlpha2.duration = 0.1f;
			config.utScale = configWindow.AddComponent<uTweenScale>();
			config.utScale.duration = 0.1f;
			config.gameCenterButton = ButtonTo("gameCenterButton", configWindow.transform, config, "OnButtonClick", "gameCenter").gameObject;
			ButtonTo("configCloseButton", configWindow.transform, config, "OnButtonClick", "close");
			ButtonTo("configButton", ct, buttons, "OnButtonPress", "config");

			// the glass that breaks when fever starts
			var glass = Obj("GlassEffect").AddComponent<GlassEffect>();
			glass.triangleMeshes = new List<Mesh>();
			// Six empty meshes named glassTriangle0 to glassTriangle5.
			for (int i = 0; i < 6; i++) glass.triangleMeshes.Add(new Mesh { name = "glassTriangle" + i });
			glass.UsedMaterial = new Material { name = "glass" };
			glass.GravityScale = 1;

			// After ButtonEvent and the core managers and before StageManager, as its header
			// comment requires.
			BuildStagePanels();

			// StageManager last: its Start hides the boss that DamageManager.Start made and sets the HP texts
			var stage = Obj("StageManager").AddComponent<StageManager>();
			stage.charaPopEffectPrefab = charaPopEffectPrefab;
			stage.displayNamePopEffectPrefab = displayNamePopEffectPrefab;
			stage.moneyUiCanvas = moneyCanvas;
			stage.moneyText = moneyText;
			stage.deadRewardText = NumText("deadRewardText", ct);
			stage.deadRewardText.gameObject.SetActive(false);
			var clearBox = Ui("stageClearButtonBox", ct, false);
			clearBox.AddComponent<uTweenScale>();
			stage.stageClearButtonBox = clearBox;
			stage.stageClearLineButton = ButtonTo("stageClearLineButton", clearBox.transform, null, null).gameObject;
			stage.stageClearTwitterButton = ButtonTo("stageClearTwitterButton", clearBox.transform, null, null).gameObject;
			stage.stageClearNextButton = ButtonTo("stageClearNextButton", clearBox.transform, null, null).gameObject;
			stage.tapCoverCanvas = Ui("tapCoverCanvas");
			stage.tapCoverCanvas.AddComponent<Canvas>();
			stage.tapCoverCanvas.AddComponent<Image>();
			stage.loopTextContainer = Ui("loopTextContainer", ct);
			stage.loopText = Label("loopText", stage.loopTextContainer.transform);
		}

		static StatusMaster Status(string id, string costs, string values, string unit)
		{
			return new StatusMaster { id = id, requireLvUpMoneyListText = costs, lvParamListText = values, lvParamUnitName = unit };
		}

		static Text NumText(string name, Transform parent)
		{
			var t = Label(name, parent);
			t.gameObject.AddComponent<NumTextUpdater>();
			return t;
		}

		static Slider TweenSlider(string name, Transform parent)
		{
			var go = Ui(name, parent);
			var slider = go.AddComponent<Slider>();
			go.AddComponent<uTweenSlider>();
			return slider;
		}

		/// <summary>
		/// Every name starts with the status id, so for attack the button is attackBuyButton and
		/// click attackBuyButton reaches that row's OnButtonClick.
		/// </summary>
		static GameObject ShopRow(Transform panel, string statusId, string title, GameObject lvUpEffect)
		{
			var row = Ui("shopRow_" + statusId, panel);
			var c = row.AddComponent<ShopItemContainer>();
			c.statusId = statusId;
			Label(statusId + "Name", row.transform, title);
			c.lvText = Label(statusId + "LvText", row.transform);
			c.subText = Label(statusId + "SubText", row.transform);
			c.purchaseButton = ButtonTo(statusId + "BuyButton", row.transform, c, "OnButtonClick");
			c.purchaseButtonText = Label(statusId + "BuyButtonText", c.purchaseButton.transform);
			c.lvUpEffectPrefab = lvUpEffect;
			c.lvUpEffectPosObj = Ui(statusId + "LvUpEffectPos", row.transform);
			return row;
		}

		/// <summary>
		/// Names follow the toggle, so toggle bgmToggle flips the BGM row, and the label is
		/// bgmToggleLabel.
		/// </summary>
		static void ConfigRow(Transform window, string name, string title, Config.CONFIG_TYPE type)
		{
			Label(name + "Label", window, title);
			var go = Ui(name, window);
			go.AddComponent<Image>();
			var toggle = go.AddComponent<Toggle>();
			var c = go.AddComponent<ConfigToggle>();
			c.toggle = toggle;
			c.configType = type;
			toggle.onValueChanged.AddPersistentListener(c, "OnValueChanged");
		}

		// ---- prefabs ----

		static GameObject coinMovePrefab, charaPopEffectPrefab, displayNamePopEffectPrefab;

		static void BuildStagePrefabs()
		{
			var tapEffect = ParticlePrefab("effectBallTap");
			var hitEffect = ParticlePrefab("effectBallHit");

			// The flying ball carries BallMoveObj with the hit effect; the flying coin carries
			// CoinMoveObj with the coin-get effect.
			var ballMove = MovePrefab("flyingBall", go => go.AddComponent<BallMoveObj>().hitEffectPrefab = hitEffect);
			var coinGetEffect = ParticlePrefab("effectCoinGet");
			coinMovePrefab = MovePrefab("flyingCoin", go => go.AddComponent<CoinMoveObj>().hitEffectPrefab = coinGetEffect);

			// One builder makes two ball prefabs: ball_special gets DAMAGE_RATE 2 and ball_normal
			// 1. Both take the tag ball_normal and the layer ball, and they share the tap effect
			// and the flying ball. foreach variables are fresh on each pass, so each lambda keeps
			// its own path and rate.
			foreach (var (path, rate) in new[] { ("ball_normal", 1), ("ball_special", 2) })
			{
				Prefab("Prefab/pop_obj/" + path, () => {
					var go = PopObj(path, "ball_normal", "ball", 0.35f);
					var ball = go.AddComponent<Ball>();
					ball.DAMAGE_RATE = rate;
					ball.effectPrefab = tapEffect;
					ball.moveObjPrefab = ballMove;
					return go;
				});
			}
			Prefab("Prefab/pop_obj/coin", () => PopObj("coin", "coin", "coin", 0.3f));
			Prefab("Prefab/pop_obj/item", () => {
				var go = PopObj("item", "item", "item", 0.35f);
				go.AddComponent<Item>().effectPrefab = tapEffect;
				return go;
			});

			// the boss and its motions, and the effects the stage master names
			var stages = new StageMasterTable();
			// Several stages can name the same prefab, so the ContainsKey checks keep only the
			// first registration of each path.
			stages.Load();
			foreach (var m in stages.All)
			{
				// The boss, hit and damage prefabs use CharaObj, a sprite with an effectPos child
				// 0.5 below. The dead effect plays once over 1.5 s and the reward effect over 1 s.
				if (!Resources.prefabs.ContainsKey("Prefab/chara_stage/" + m.chara_prefab)) Prefab("Prefab/chara_stage/" + m.chara_prefab, () => CharaObj(m.chara_prefab));
				if (!Resources.prefabs.ContainsKey("Prefab/effect/" + m.hit_animation_prefab)) Prefab("Prefab/effect/" + m.hit_animation_prefab, () => CharaObj(m.hit_animation_prefab));
				if (!Resources.prefabs.ContainsKey("Prefab/effect/" + m.damage_animation_prefab)) Prefab("Prefab/effect/" + m.damage_animation_prefab, () => CharaObj(m.damage_animation_prefab));
				if (!Resources.prefabs.ContainsKey("Prefab/effect/" + m.dead_animation_prefab)) Prefab("Prefab/effect/" + m.dead_animation_prefab, () => AnimationObj(m.dead_animation_prefab, 1.5f));
				// A stage with an empty reward name registers no reward prefab.
				if (m.reward_animation_prefab != "" && !Resources.prefabs.ContainsKey("Prefab/effect/" + m.reward_animation_prefab)) Prefab("Prefab/effect/" + m.reward_animation_prefab, () => AnimationObj(m.reward_animation_prefab, 1f));
			}

			charaPopEffectPrefab = Prefab(null, () => {
				var go = AnimationObj("charaPopEffect", 1.5f);
				Obj("mainChara", go.transform).AddComponent<SpriteRenderer>();
				return go;
			});
			displayNamePopEffectPrefab = Prefab(null, () => {
				var go = AnimationObj("displayNamePopEffect", 1.5f);
				Obj("displayName", go.transform).AddComponent<SpriteRenderer>();
				return go;
			});
		}

		static GameObject PopObj(string name, string tag, string layer, float radius)
		{
			var go = Obj(name);
			go.tag = tag;
			// When the named layer is not layer 0, Host's touch ranks these pops ahead of other
			// objects with colliders.
			go.layer = LayerMask.NameToLayer(layer);
			go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/pop_obj/" + name);
			go.AddComponent<CircleCollider2D>().radius = radius;
			go.AddComponent<Rigidbody2D>().gravityScale = 0;
			return go;
		}

		/// <summary>The flying copy of a tapped pop: on the Default layer, so taps never pick it again.</summary>
		static GameObject MovePrefab(string name, Action<GameObject> script)
		{
			return Prefab(null, () => {
				var go = Obj(name);
				go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/pop_obj/" + name);
				// A 0.2 radius, smaller than the pop it copies (0.35 for balls, 0.3 for coins),
				// with no gravity so only its script moves it.
				go.AddComponent<CircleCollider2D>().radius = 0.2f;
				go.AddComponent<Rigidbody2D>().gravityScale = 0;
				script(go);
				return go;
			});
		}

		static GameObject CharaObj(string name)
		{
			var go = Obj(name);
			go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/chara_stage/" + name);
			// effectPos sits 0.5 below the boss's origin.
			Obj("effectPos", go.transform).transform.localPosition = new Vector3(0, -0.5f, 0);
			return go;
		}

		/// <summary>An effect that plays once: Animation waits for its Animator to reach the end, then removes it.</summary>
		static GameObject AnimationObj(string name, float length)
		{
			var go = Obj(name);
			go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/effect/" + name);
			// The Animator's length is how long the effect lasts before Animation removes it: 1.5
			// s for dead effects and 1 s for rewards.
			go.AddComponent<Animator>().length = length;
			go.AddComponent<global::Animation>();
			return go;
		}

		static GameObject SpritePrefab(string name)
		{
			return Prefab(null, () => {
				var go = Obj(name);
				go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/effect/" + name);
				return go;
			});
		}

		/// <summary>A particle effect that removes itself when its system has run its duration.</summary>
		static GameObject ParticlePrefab(string name)
		{
			return Prefab(null, () => {
				var go = Obj(name);
				// No duration is set here, unlike ParticleEffect in the panels file, which sets
				// 0.5 s.
				go.AddComponent<ParticleSystem>();
				go.AddComponent<global::Particle>();
				return go;
			});
		}
	}
}
