// The stage's panels and services: the item panel and its windows, items picked up, the gacha, in-app purchases,
// special dialogs and server notices, ads, stage sharing, the debug panel and the true-boss door. Built by the
// stage builder before StageManager; ItemPanelManager comes before ItemManager (ItemManager's Awake calls into it).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Runs from BuildStage after the stage's ButtonEvent exists, because it looks that script
		/// up by type, and before StageManager.
		/// </summary>
		static void BuildStagePanels()
		{
			var hud = Ui("PanelsCanvas");
			hud.AddComponent<Canvas>();

			// ---- item panel: tabs 0-3 list items of rarity 1-4, tab 4 the purchase rows ----
			var itemPanelManager = Obj("ItemPanelManager").AddComponent<ItemPanelManager>();
			// Made with no target. Its only listener is added just below against the stage's
			// ButtonEvent, with the argument "item".
			var itemButton = ButtonTo("ItemButton", hud.transform, null, null).gameObject;
			// The stage's ButtonEvent opens the panel.
			itemButton.GetComponent<Button>().onClick.AddPersistentListener(Object.FindObjectOfType<ButtonEvent>(), "OnButtonPress", "item");
			itemPanelManager.itemButton = itemButton;
			itemPanelManager.iconNewImage = Ui("ItemNewIcon", itemButton.transform);
			itemPanelManager.iconNewImage.AddComponent<Image>();
			Label("ItemNewLabel", itemPanelManager.iconNewImage.transform, "NEW");
			itemPanelManager.trueBossButtonParent = Ui("TrueBossButtonParent", hud.transform);

			var panel = Ui("ItemPanel", hud.transform);
			panel.AddComponent<Image>();
			// The panel starts 1136 units below and slides to zero in 0.3 s. The tween's from
			// equals this starting place, so the slide begins where the panel sits.
			panel.transform.localPosition = new Vector3(0, -1136, 0);
			var panelTween = panel.AddComponent<uTweenPosition>();
			panelTween.from = new Vector3(0, -1136, 0);
			panelTween.to = Vector3.zero;
			panelTween.duration = 0.3f;
			itemPanelManager.itemPanel = panel;
			Label("ItemCompLabel", panel.transform, "収集率");
			itemPanelManager.compPerText = Label("ItemCompPerText", panel.transform);
			Label("ItemAttackLabel", panel.transform, "アーティファクト攻撃力");
			itemPanelManager.attackSumText = Label("ItemAttackSumText", panel.transform);
			ButtonTo("ItemPanelClose", panel.transform, itemPanelManager, "Hide");
			ButtonTo("ItemPanelLine", panel.transform, itemPanelManager, "OnShareButtonClick", "line");
			ButtonTo("ItemPanelTwitter", panel.transform, itemPanelManager, "OnShareButtonClick", "twitter");
			itemPanelManager.tabButtonList = new List<GameObject>();
			itemPanelManager.tabImageList = new List<GameObject>();
			itemPanelManager.tabScrollWindowList = new List<GameObject>();
			string[] tabNames = { "★1", "★2", "★3", "★4", "ショップ" };
			// The three lists are filled in step, so index i of tabButtonList, tabImageList and
			// tabScrollWindowList all belong to tab i, and each tab button passes that same i to
			// OnTabButtonClick. Every window gets a child named scrollArea.
			for (int i = 0; i < 5; i++)
			{
				var tab = ButtonTo("ItemTab" + i, panel.transform, itemPanelManager, "OnTabButtonClick", i).gameObject;
				tab.AddComponent<uTweenPosition>();
				Label("ItemTabLabel" + i, tab.transform, tabNames[i]);
				var tabImage = Ui("ItemTabImage" + i, tab.transform);
				tabImage.AddComponent<Image>();
				tabImage.AddComponent<uTweenColor>();
				var window = Ui("ItemTabWindow" + i, panel.transform);
				Ui("scrollArea", window.transform);
				itemPanelManager.tabButtonList.Add(tab);
				itemPanelManager.tabImageList.Add(tabImage);
				itemPanelManager.tabScrollWindowList.Add(window);
			}
			// Found by the name scrollArea given in the loop; the purchase rows are parented under
			// tab 4's area.
			var purchaseArea = itemPanelManager.tabScrollWindowList[4].transform.FindChild("scrollArea");
			// Registered with no path, so it is reachable only through this field and not through
			// Resources.Load.
			itemPanelManager.itemContainerPrefab = Prefab(null, BuildItemContainer);

			var windows = Ui("ItemWindowCanvas");
			windows.AddComponent<Canvas>();
			var detail = Ui("ItemDetailWindow", windows.transform).AddComponent<ItemPanelDetailWindow>();
			detail.baseObj = Ui("ItemDetailBase", detail.transform);
			// FadeIn also adds an Image to the object besides the 0.1 s alpha tween; the window
			// gets a 0.1 s scale tween as well.
			detail.baseTweenAlpha = FadeIn(detail.baseObj);
			detail.window = Ui("ItemDetailPanel", detail.transform);
			detail.winTweenAlpha = FadeIn(detail.window);
			detail.winTweenScale = PopIn(detail.window);
			var dw = detail.window.transform;
			detail.noText = Label("ItemDetailNo", dw);
			detail.itemImage = Ui("ItemDetailImage", dw).AddComponent<Image>();
			detail.rarityImage = Ui("ItemDetailRarity", dw).AddComponent<Image>();
			Label("ItemDetailHaveLabel", dw, "所持数");
			detail.haveNumText = Label("ItemDetailHaveNum", dw);
			detail.titleText = Label("ItemDetailTitle", dw);
			detail.descriptionText = Label("ItemDetailDescription", dw);
			detail.paramText = Label("ItemDetailParam", dw);
			detail.paramSumText = Label("ItemDetailParamSum", dw);
			ButtonTo("ItemDetailClose", dw, detail, "OnButtonClick", "close");
			ButtonTo("ItemDetailLine", dw, detail, "OnButtonClick", "line");
			ButtonTo("ItemDetailTwitter", dw, detail, "OnButtonClick", "twitter");
			// Only the url button is kept on the window; the close, line and twitter buttons are
			// reached only through their listeners, each passing its word to OnButtonClick.
			detail.urlButton = ButtonTo("ItemDetailUrl", dw, detail, "OnButtonClick", "url");
			itemPanelManager.itemPanelDetailWindow = detail;

			var hint = Ui("ItemHintWindow", windows.transform).AddComponent<ItemPanelHintWindow>();
			hint.baseObj = Ui("ItemHintBase", hint.transform);
			hint.baseTweenAlpha = FadeIn(hint.baseObj);
			hint.window = Ui("ItemHintPanel", hint.transform);
			hint.winTweenAlpha = FadeIn(hint.window);
			hint.winTweenScale = PopIn(hint.window);
			Label("ItemHintTitle", hint.window.transform, "ヒント");
			hint.hintImage = Ui("ItemHintImage", hint.window.transform).AddComponent<Image>();
			ButtonTo("ItemHintClose", hint.window.transform, hint, "OnButtonClick", "close");
			ButtonTo("ItemHintLine", hint.window.transform, hint, "OnButtonClick", "line");
			ButtonTo("ItemHintTwitter", hint.window.transform, hint, "OnButtonClick", "twitter");
			itemPanelManager.itemPanelHintWindow = hint;

			// ---- items picked up on the stage fly to the item button ----
			var itemManager = Obj("ItemManager").AddComponent<ItemManager>();
			// Gravity is off, so the body does not fall on its own. Its collider radius of 0.3
			// equals the one on ItemGoal below.
			itemManager.moveObjPrefab = Prefab(null, () =>
			{
				var go = Obj("ItemMoveObj");
				go.AddComponent<SpriteRenderer>();
				go.AddComponent<Rigidbody2D>().gravityScale = 0;
				go.AddComponent<CircleCollider2D>().radius = 0.3f;
				go.AddComponent<ItemMoveObj>().hitEffectPrefab = Prefab(null, () => ParticleEffect("ItemGetEffect"));
				return go;
			});
			itemManager.goalPosObj = Obj("ItemGoal");
			itemManager.goalPosObj.transform.position = new Vector3(2.4f, -4.8f, 0);
			itemManager.goalPosObj.AddComponent<CircleCollider2D>().radius = 0.3f;
			itemManager.attackAddTextContainer = Ui("ItemAttackAddContainer", hud.transform);
			itemManager.attackAddTextContainer.AddComponent<uTweenScale>();
			itemManager.attackAddText = Label("ItemAttackAddText", itemManager.attackAddTextContainer.transform);

			// ---- gacha ----
			var gacha = Obj("ItemGachaManager").AddComponent<ItemGachaManager>();
			gacha.gachaResultCanvas = Ui("GachaResultCanvas");
			gacha.gachaResultCanvas.AddComponent<Canvas>();
			gacha.gachaResultButtonContainer = Ui("GachaResultButtons", gacha.gachaResultCanvas.transform);
			gacha.gachaResultButtonContainer.AddComponent<uTweenScale>();
			ButtonTo("GachaLine", gacha.gachaResultButtonContainer.transform, gacha, "OnButtonClick", "line");
			ButtonTo("GachaTwitter", gacha.gachaResultButtonContainer.transform, gacha, "OnButtonClick", "twitter");
			ButtonTo("GachaClose", gacha.gachaResultButtonContainer.transform, gacha, "OnButtonClick", "close");
			// These prefabs are registered under paths, so code asking Resources.Load for exactly
			// these strings gets them. Renaming a path here breaks that lookup.
			Prefab("Prefab/gacha/blackFilter", () =>
			{
				var go = Obj("blackFilter");
				go.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.8f);
				return go;
			});
			Prefab("Prefab/gacha/Gacha", () =>
			{
				var go = Obj("Gacha");
				go.AddComponent<SpriteRenderer>();
				var animator = go.AddComponent<Animator>();
				animator.length = 3f;
				// A single event named SetCanPlayNextAnimaiton, fired 0.8 s into the 3 s length.
				animator.events.Add((0.8f, "SetCanPlayNextAnimaiton"));
				go.AddComponent<Animation>();
				return go;
			});
			Prefab("Prefab/gacha/GachaResult", () =>
			{
				var go = Obj("GachaResult");
				go.AddComponent<SpriteRenderer>();
				Obj("garakuta", go.transform).AddComponent<SpriteRenderer>();
				Obj("gachaEffectFeverLight", go.transform).AddComponent<SpriteRenderer>();
				return go;
			});
			// name is declared inside the loop, so each lambda captures its own copy and the four
			// prefabs are GachaRarity1 to GachaRarity4. Capturing rarity instead would see the
			// loop's final value.
			for (int rarity = 1; rarity <= 4; rarity++)
			{
				string name = "GachaRarity" + rarity;
				Prefab("Prefab/gacha/" + name, () =>
				{
					var go = Obj(name);
					go.AddComponent<SpriteRenderer>();
					go.AddComponent<Animator>().length = 1.5f;
					// The rarity stays on screen until the result is closed.
					go.AddComponent<Animation>().AUTO_DESTROY = false;
					return go;
				});
			}
			Prefab("Prefab/gacha/GachaAttackNumTextObj", () =>
			{
				var go = Ui("GachaAttackNumTextObj");
				var num = Label("GachaAttackNum", go.transform);
				num.gameObject.AddComponent<NumTextUpdater>();
				Label("NameText", go.transform);
				var newImage = Ui("NewImage", go.transform);
				newImage.AddComponent<Image>();
				Label("GachaNewLabel", newImage.transform, "NEW");
				return go;
			});

			// ---- in-app purchases: five products in the order StageDebugManager assumes ----
			var purchase = Obj("InAppPurchaseManager").AddComponent<InAppPurchaseManager>();
			Obj("InAppPurchaseBridge").AddComponent<InAppPurchaseBridge>();
			purchase.GooglePlayLicenceKey = "LICENCE-KEY";
			purchase.loadingCanavas = Ui("LoadingCanvas", null, false);
			purchase.loadingCanavas.AddComponent<Canvas>();
			Label("LoadingText", purchase.loadingCanavas.transform, "通信中…");
			var lvUpEffect = Prefab(null, () => ParticleEffect("PurchaseLvUpEffect"));
			purchase.purchaseItemDataList = new List<PurchaseItemData>
			{
				new PurchaseItemData { attackLvUpNum = 3 },
				new PurchaseItemData { moneyRateLvUpNum = 3 },
				new PurchaseItemData { isFeverMax = true },
				new PurchaseItemData { itemGachaTimes = 1 },
				new PurchaseItemData { itemGachaTimes = 3 },
			};
			// Index-aligned with purchaseItemDataList above: i = 2 is fever_max, the entry with
			// isFeverMax, and i = 4 is gacha3, the entry with itemGachaTimes 3.
			string[] productIds = { "attack_lvup3", "money_lvup3", "fever_max", "gacha1", "gacha3" };
			string[] productNames = { "攻撃力3レベルアップ", "コイン単価3レベルアップ", "フィーバーゲージMAX", "ガラクタガチャ1回", "ガラクタガチャ3連" };
			for (int i = 0; i < 5; i++)
			{
				var data = purchase.purchaseItemDataList[i];
				// iOS and Android ids take the same string.
				data.iOSProductId = data.AndroidProductId = productIds[i];
				var row = Ui("PurchaseRow" + i, purchaseArea);
				var container = row.AddComponent<ShopPurchaseItemContainer>();
				Label("PurchaseName" + i, row.transform, productNames[i]);
				container.subTextList = new List<Text> { Label("PurchaseSub" + i + "a", row.transform), Label("PurchaseSub" + i + "b", row.transform) };
				container.priceText = Label("PurchasePrice" + i, row.transform, "---");
				// The row's button calls OnButtonClick on its own container. The data entry points
				// at that container, so the data and its row refer to each other.
				container.purchaseButton = ButtonTo("PurchaseButton" + i, row.transform, container, "OnButtonClick");
				container.lvUpEffectPrefab = lvUpEffect;
				container.lvUpEffectPosObj = row;
				data.shopPurchaseItemContainer = container;
			}
			// "★3確定" on the three-draw row while a rarity 3 item is left to draw.
			itemPanelManager.gachaForceRarityImageObj = Ui("GachaForceRarity3", purchaseArea.FindChild("PurchaseRow4"));
			itemPanelManager.gachaForceRarityImageObj.AddComponent<Image>();
			Label("GachaForceRarityLabel", itemPanelManager.gachaForceRarityImageObj.transform, "1つ目★3確定");

			// ---- special dialogs and server notices ----
			var special = Obj("SpecialDialogManager").AddComponent<SpecialDialogManager>();
			special.specialDialogMasterList = new List<SpecialDialogMaster>
			{
				// Stage levels are 0-based: level 1 is the second stage.
				new SpecialDialogMaster { id = "tutorial_fever", stageStartTiming = true, stageLvMin = 1, stageLvMax = 99999,
					dispDialogPrefab = SpecialDialogPrefab("tutorial_fever", "フィーバーゲージをMAXにしたよ！\nフィーバーボタンを押してみよう", "yes") },
				new SpecialDialogMaster { id = "tutorial_gacha", stageStartTiming = true, stageLvMin = 12, stageLvMax = 99999,
					dispDialogPrefab = SpecialDialogPrefab("tutorial_gacha", "ショップでガラクタガチャが引けるよ！\n見てみる？", "yes", "no") },
				new SpecialDialogMaster { id = "tutorial_loop", stageStartTiming = true, stageLvMin = 0, stageLvMax = 99999, loopCountMin = 1,
					dispDialogPrefab = SpecialDialogPrefab("tutorial_loop", "アーティファクトを集めると\n扉が開かれる…\nコレクションを見てみる？", "yes", "no") },
				new SpecialDialogMaster { id = "review1", stageStartTiming = true, stageLvMin = 3, stageLvMax = 99999,
					dispDialogPrefab = SpecialDialogPrefab("review1", "レビューを書いてくれたら\nお礼にコインをプレゼント！", "yes", "no") },
				new SpecialDialogMaster { id = "review2", stageStartTiming = true, stageLvMin = 8, stageLvMax = 99999,
					otherSpecialDialogResultList = new List<SpecialDialogResultData> { new SpecialDialogResultData { id = "review1", result = SpecialDialogResult.SELECT_NO } },
					dispDialogPrefab = SpecialDialogPrefab("review2", "もう一度だけお願い！\nレビューを書いてくれたらコインをプレゼント！", "yes", "no") },
				new SpecialDialogMaster { id = "share1", stageStartTiming = true, stageLvMin = 5, stageLvMax = 99999,
					dispDialogPrefab = SpecialDialogPrefab("share1", "友だちに教えてくれたら\nコインをプレゼント！", "line", "twitter", "close") },
				new SpecialDialogMaster { id = "share2", feverEndTiming = true, stageLvMin = 6, stageLvMax = 99999,
					dispDialogPrefab = SpecialDialogPrefab("share2", "フィーバーおつかれさま！\nシェアしてコインをもらおう", "line", "twitter", "close") },
				new SpecialDialogMaster { id = "videoAd", feverEndTiming = true, stageLvMin = 2, stageLvMax = 99999, onlyOnce = false, dispPerCount = 2, reuqireUnityAdsReady = true,
					dispDialogPrefab = SpecialDialogPrefab("videoAd", "動画を見て\nフィーバーゲージをMAXにする？", "yes", "no") },
				new SpecialDialogMaster { id = "share3", popMinTiming = true, stageLvMin = 9, stageLvMax = 99999,
					dispDialogPrefab = SpecialDialogPrefab("share3", "ボールが少なくなってきた…\nシェアしてコインをもらおう", "line", "twitter", "close") },
			};
			// Only review2 sets its own list, with the condition that review1 was answered no.
			// Every other master gets an empty list here, so none is left null.
			foreach (var master in special.specialDialogMasterList) master.otherSpecialDialogResultList ??= new List<SpecialDialogResultData>();
			// Carries both SpecialDialog, which the yes and no buttons call, and
			// ServerNoticeSpecialDialog, which holds the image and the two text variants.
			special.serverNoticeSpecialDialogPrefab = Prefab(null, () =>
			{
				var go = Ui("ServerNoticeDialog");
				go.AddComponent<Canvas>();
				var dialog = go.AddComponent<SpecialDialog>();
				var notice = go.AddComponent<ServerNoticeSpecialDialog>();
				notice.image = Ui("NoticeImage", go.transform).AddComponent<Image>();
				notice.textWithImage = Label("NoticeTextWithImage", go.transform);
				notice.textNoImage = Label("NoticeTextNoImage", go.transform);
				ButtonTo("NoticeYes", go.transform, dialog, "OnButtonClick", "yes");
				ButtonTo("NoticeNo", go.transform, dialog, "OnButtonClick", "no");
				return go;
			});

			// ---- ads, stage sharing, debug panel ----
			var ads = Obj("AdManager");
			ads.AddComponent<AdGenerationBanner>();
			// The list has a single entry, the NendAdBanner prefab; AdGenerationBanner sits on the
			// same object.
			ads.AddComponent<AdManager>().prefabs = new List<GameObject>
			{
				Prefab(null, () =>
				{
					var go = Obj("NendAdBanner");
					go.AddComponent<NendUnityPlugin.AD.NendAdBanner>();
					return go;
				}),
			};
			var share = Obj("ShareButton").AddComponent<ShareButton>();
			// Both buttons call the one ShareButton script and differ only in the word they pass.
			ButtonTo("StageShareLine", hud.transform, share, "OnButtonClick", "line");
			ButtonTo("StageShareTwitter", hud.transform, share, "OnButtonClick", "twitter");
			Obj("StageDebugManager").AddComponent<StageDebugManager>();

			// ---- the true-boss door (loops after the first): % left, opens at 80 % ----
			Prefab("Prefab/ui/TrueBossButton", () =>
			{
				var go = Ui("TrueBossButton");
				var door = go.AddComponent<TrueBossButton>();
				door.image = go.AddComponent<Image>();
				door.button = go.AddComponent<Button>();
				door.button.onClick.AddPersistentListener(door, "OnButtonClick");
				door.text = Label("TrueBossText", go.transform);
				// The door keeps both sprites, closeImage and openImage, as loaded from these
				// paths.
				door.closeImage = Resources.Load<Sprite>("Sprite/ui/trueBossDoorClose");
				door.openImage = Resources.Load<Sprite>("Sprite/ui/trueBossDoorOpen");
				return go;
			});
		}

		/// <summary>A collection slot; it takes the name ItemSlotN after its item so `click` can tell the slots apart.</summary>
		static GameObject BuildItemContainer()
		{
			var go = Ui("ItemContainer");
			var container = go.AddComponent<ItemContainer>();
			// The Image and the Button sit on the root, so the whole slot receives the click,
			// which goes to ItemContainer.OnClick.
			container.itemImage = go.AddComponent<Image>();
			go.AddComponent<Button>().onClick.AddPersistentListener(container, "OnClick");
			container.noText = Label("ItemContainerNo", go.transform);
			container.titleText = Label("ItemContainerTitle", go.transform, "？？？");
			container.haveNumText = Label("ItemContainerHaveNum", go.transform);
			container.newImage = Ui("ItemContainerNew", go.transform).AddComponent<Image>();
			Label("ItemContainerNewLabel", container.newImage.transform, "NEW");
			// SlotName renames the slot; it is added last and does its work in its Start.
			go.AddComponent<SlotName>();
			return go;
		}

		class SlotName : MonoBehaviour
		{
			/// <summary>
			/// Uses whatever id the container reports when Start runs; an id of 7 gives ItemSlot7,
			/// which click ItemSlot7 then finds. Until then the slot is named ItemContainer.
			/// </summary>
			void Start() => name = "ItemSlot" + GetComponent<ItemContainer>().GetItemId();
		}

		/// <summary>A special dialog's prefab: its message and a button per name, each answering OnButtonClick(name).</summary>
		static GameObject SpecialDialogPrefab(string id, string message, params string[] buttons)
		{
			// Button objects are named id_word, for example review1_yes and review1_no, so click
			// review1_yes answers that dialog. Each button passes its word to the dialog's
			// OnButtonClick.
			return Prefab(null, () =>
			{
				var go = Ui("SpecialDialog_" + id);
				go.AddComponent<Canvas>();
				var dialog = go.AddComponent<SpecialDialog>();
				Label(id + "_message", go.transform, message);
				foreach (var b in buttons) ButtonTo(id + "_" + b, go.transform, dialog, "OnButtonClick", b);
				return go;
			});
		}

		static GameObject ParticleEffect(string name)
		{
			var go = Obj(name);
			// This builder gives the system a 0.5 s duration; Particle then removes the object
			// once the system has run.
			go.AddComponent<ParticleSystem>().duration = 0.5f;
			go.AddComponent<Particle>();
			return go;
		}

		/// <summary>
		/// Both tweens last 0.1 s, which is six frames at 60 per second.
		/// </summary>
		static uTweenAlpha FadeIn(GameObject go)
		{
			go.AddComponent<Image>();
			var tween = go.AddComponent<uTweenAlpha>();
			tween.duration = 0.1f;
			return tween;
		}

		static uTweenScale PopIn(GameObject go)
		{
			var tween = go.AddComponent<uTweenScale>();
			tween.duration = 0.1f;
			return tween;
		}
	}
}
