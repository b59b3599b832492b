// What the editor's scenes would hold, built as plain code: each object by the name the scripts
// look up, with its components, parents, inspector fields and tags. Art is blank placeholders.
// Objects are made in an order in which every Find meets its target while it is still active.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Label reads this when it builds a label, so BuildMainUI and BuildGame set it before their
	/// first Label; BuildSplash makes no labels and leaves it as it was.
	/// </summary>
	private static Font s_fontDefault;

	/// <summary>
	/// Each name is tied to its builder; these names are the ones passed to Engine.LoadScene, as
	/// Main does with Scene_Splash.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Scene_Splash", BuildSplash);
		Engine.RegisterScene("Scene_MainUI", BuildMainUI);
		Engine.RegisterScene("Scene_Game", BuildGame);
	}

	/// <summary>
	/// Without a parent the object sits at the scene root, where the root panels and managers go.
	/// </summary>
	private static GameObject Obj(string strName, GameObject parent)
	{
		GameObject go = new GameObject(strName);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Each component gets an object of its own, named as given, and the component is returned
	/// rather than the object.
	/// </summary>
	private static T Add<T>(string strName, GameObject parent) where T : Component
	{
		return Obj(strName, parent).AddComponent<T>();
	}

	private static GameObject Panel(string strName, GameObject parent)
	{
		return Add<UIPanel>(strName, parent).gameObject;
	}

	/// <summary>
	/// The text and the current default font are set together; dynamic labels start with empty
	/// text.
	/// </summary>
	private static UILabel Label(string strName, GameObject parent, string strText)
	{
		UILabel lbl = Add<UILabel>(strName, parent);
		lbl.text = strText;
		lbl.trueTypeFont = s_fontDefault;
		return lbl;
	}

	private static void LocalizedLabel(string strName, GameObject parent, string strKey)
	{
		// The label's text starts empty and the key goes on its UILocalize; the notice message
		// gets an empty key.
		Label(strName, parent, "").gameObject.AddComponent<UILocalize>().key = strKey;
	}

	private static GameObject Sprite(string strName, GameObject parent)
	{
		GameObject go = Obj(strName, parent);
		// The object's name doubles as its sprite name, so Show prints a line such as Sprite_Logo1
		// Sprite_Logo1 followed by its local position.
		go.AddComponent<exSprite>().m_strSpriteName = strName;
		return go;
	}

	// A button's container: it plays a tween on click, and InitialSetting gives it the click sound.
	private static GameObject Button(string strName, GameObject parent)
	{
		GameObject go = Obj(strName, parent);
		// The tween fires on click; no label is added, so callers add any text they need.
		go.AddComponent<UIPlayTween>().trigger = AnimationOrTween.Trigger.OnClick;
		return go;
	}

	// An on/off widget pair's half, with a label that says which it is.
	private static GameObject Switch(string strName, GameObject parent, string strText)
	{
		GameObject go = Obj(strName, parent);
		// The label is named after its container, so Container_Switch1_OK carries
		// Label_Container_Switch1_OK with the text OK.
		Label("Label_" + strName, go, strText);
		return go;
	}

	// An effect plays its tween once and then destroys itself.
	private static GameObject Effect(string strName)
	{
		// The tween and the self-destroyer go on the object that Engine.Prefab returns, so every
		// effect holds both.
		GameObject go = Engine.Prefab(new GameObject(strName));
		go.AddComponent<TweenScale>();
		go.AddComponent<SelfDestroyer>();
		return go;
	}

	private static void MakeFonts(SelectLanguage sl)
	{
		// Fourteen fonts, each named after its field: thirteen for languages and one for numbers.
		sl.fontKR = new Font { name = "Font_KR" };
		sl.fontUS = new Font { name = "Font_US" };
		sl.fontBR = new Font { name = "Font_BR" };
		sl.fontJP = new Font { name = "Font_JP" };
		sl.fontFR = new Font { name = "Font_FR" };
		sl.fontGR = new Font { name = "Font_GR" };
		sl.fontHD = new Font { name = "Font_HD" };
		sl.fontID = new Font { name = "Font_ID" };
		sl.fontRU = new Font { name = "Font_RU" };
		sl.fontSCN = new Font { name = "Font_SCN" };
		sl.fontTCN = new Font { name = "Font_TCN" };
		sl.fontSP = new Font { name = "Font_SP" };
		sl.fontAR = new Font { name = "Font_AR" };
		sl.fontNumbers = new Font { name = "Font_Numbers" };
	}

	private static void BuildSplash()
	{
		// Tagged so that Show lists the four logos in its sprites section.
		GameObject anchor = Obj("FullScreenAnchor", null);
		anchor.tag = "FullScreenAnchor";
		// SplashManager sits at the root, outside the anchor, and receives the four logo sprites
		// through its fields.
		SplashManager sm = Add<SplashManager>("SplashManager", null);
		sm.objAiyouxi = Sprite("Sprite_Logo1", anchor);
		sm.objLenovo = Sprite("Sprite_Logo3", anchor);
		sm.objGarroRia = Sprite("Sprite_Logo2", anchor);
		sm.objObtatia = Sprite("Sprite_Logo4", anchor);
	}

	// The notice popup: its message and the Yes/No or OK buttons.
	private static GameObject NoticePanel()
	{
		// The notice panel sits at the root; NoticePanel is called in both BuildMainUI and
		// BuildGame.
		GameObject pn = Panel("Panel_PopUpWindow_Notice", null);
		LocalizedLabel("Label_DynamicText_Notice_Message", pn, "");
		Switch("Container_Switch1_YesOrNo", pn, "Yes / No");
		Switch("Container_Switch1_OK", pn, "OK");
		return pn;
	}

	// The shop is the same panel in both scenes: six gold slots paid with cash, six cash slots
	// paid with money.
	private static GameObject ShopPanel(ShopManager sm)
	{
		GameObject pn = Panel("Panel_PopUpWindow_Shop", null);
		sm.p_wdGoldShop = Obj("Container_GoldShop", pn);
		sm.p_wdCashShop = Obj("Container_CashShop", pn);
		// Gold and Cash each get slots 1 to 6, so slot 3 of the gold tab is
		// Container_Button_GoldSlot_3 holding Label_DynamicText_Price_Gold_3,
		// Label_DynamicText_Count_Gold_3 and, one level deeper under
		// Container_Switch1_IsDiscount_Gold_3, Label_DynamicText_Value_Gold_3.
		foreach (string strType in new[] { "Gold", "Cash" })
		{
			GameObject tab = strType == "Gold" ? sm.p_wdGoldShop : sm.p_wdCashShop;
			for (int i = 1; i <= 6; ++i)
			{
				GameObject slot = Button("Container_Button_" + strType + "Slot_" + i, tab);
				Label("Label_DynamicText_Price_" + strType + "_" + i, slot, "");
				Label("Label_DynamicText_Count_" + strType + "_" + i, slot, "");
				Label("Label_DynamicText_Value_" + strType + "_" + i, Obj("Container_Switch1_IsDiscount_" + strType + "_" + i, slot), "");
			}
		}
		return pn;
	}

	private static void BuildMainUI()
	{
		// Set first, because every Label below reads it; the click sound is a single clip shared
		// by SettingManager and InitialSetting.
		s_fontDefault = new Font { name = "Font_Default" };
		AudioClip clickSound = new AudioClip { name = "Sound_Click", length = 0.1f };

		EscapeManager em = Add<EscapeManager>("EscapeManager", null);
		Add<IAB_ManagerScript>("IAB_Manager", null);
		Add<GooglePlayGame_Manager>("GooglePlayGame_Manager", null);

		GameObject pnTitle = Panel("Panel_Title", null);
		LocalizedLabel("Label_Title_TapToStart", pnTitle, "Title_TapToStart");

		// Main panel.
		GameObject pnMain = Panel("Panel_Main", null);
		// Panel_Main is the only main panel; ignorePanel and unconditionalAddObj get empty arrays
		// rather than null.
		em.mainPanel = new[] { pnMain.GetComponent<UIPanel>() };
		em.ignorePanel = new UIPanel[0];
		em.unconditionalAddObj = new GameObject[0];
		Obj("Container_Switch1_SDK_Heyouxi", pnMain);
		Obj("Container_Switch1_SDK_Aiyouxi", pnMain);
		Obj("Container_Switch1_SDK_MM", pnMain);
		Label("Label_DynamicText_Price_Gold", pnMain, "");
		Label("Label_DynamicText_Price_Cash", pnMain, "");
		Label("Label_DyamicText_Level", pnMain, "");
		Label("Label_DynamicText_BestScore", pnMain, "");
		Label("Label_DynamicText_Value_HP", pnMain, "");
		Label("Label_DynamicText_Value_Speed", pnMain, "");
		Label("Label_DynamicText_Value_Power", pnMain, "");
		Label("Label_DynamicText_Value_ItemDuration", pnMain, "");
		Add<UISlider>("Container_ProgressBar_CharacterInfo_HP", pnMain);
		Add<UISlider>("Container_ProgressBar_CharacterInfo_Power", pnMain);
		Add<UISlider>("Container_ProgressBar_CharacterInfo_ItemEffect", pnMain);
		Add<UISlider>("Container_ProgressBar_CharacterInfo_Speed", pnMain);
		Add<UISprite>("Sprite_Text_CharacterName", pnMain);
		// The main-panel character gets an animation component beside its sprite.
		GameObject charAni = Sprite("Sprite_Animation_MainPanel_Character", pnMain);
		charAni.AddComponent<exSpriteAnimation>();
		Switch("Container_Switch1_NoSelectBooster", pnMain, "No booster");
		GameObject selectBooster = Obj("Container_Switch1_SelectBooster", pnMain);
		Label("Label_DynamicText_BoosterName", selectBooster, "");
		Label("Label_DynamicText_BoosterDescription", selectBooster, "");
		// For each booster, index 0 holds the off switch and index 1 the on switch; GUIManager
		// takes them from here at the end.
		Dictionary<string, GameObject[]> dicBooster = new Dictionary<string, GameObject[]>();
		foreach (string strBooster in new[] { "PowerUp", "StartDive", "Shield", "HPUp" })
		{
			// Each booster button holds a price label and both of its switches.
			GameObject btn = Button("Container_Button_Booster_" + strBooster, pnMain);
			Label("Label_DynamicText_Price", btn, "");
			dicBooster[strBooster] = new[] { Switch("Container_Switch1_" + strBooster + "Off", btn, strBooster + " off"), Switch("Container_Switch1_" + strBooster + "On", btn, strBooster + " on") };
		}
		GameObject nonOwn = Switch("Container_Switch1_NonOwnCostume", pnMain, "Not owned");
		Label("Label_DynamicText_Character_Price", nonOwn, "");
		GameObject own = Switch("Container_Switch1_OwnCostume", pnMain, "Owned");
		// An empty object whose transform is handed to GUIManager together with the
		// character-buying effect.
		GameObject buyEffectAnchor = Obj("GameObject_BuyingCharacterEffect", pnMain);
		GoldCashChangeMan gcm = Add<GoldCashChangeMan>("GameObject_SpawnPoint_ChangeLabel", pnMain);
		// UILabel is added after Effect, so each change label holds a tween, a self-destroyer and
		// a label.
		gcm.m_goLabelChangeProcessGold = Effect("Label_ChangeProcess_Gold");
		gcm.m_goLabelChangeProcessGold.AddComponent<UILabel>();
		gcm.m_goLabelChangeProcessCash = Effect("Label_ChangeProcess_Cash");
		gcm.m_goLabelChangeProcessCash.AddComponent<UILabel>();

		// Popups.
		string[] aAbout = { "OnlyCleanApk", "OnlyHeyouxiSDK", "OnlyAiyouxiSDK", "OnlyMMSDK" };
		// Four about panels at the root, one per name, each with a Label_About that repeats the
		// name.
		foreach (string strAbout in aAbout)
			Label("Label_About", Panel("Panel_PopUpWindow_About_" + strAbout, null), "About: " + strAbout);
		NoticePanel();

		SettingManager setting = Add<SettingManager>("SettingManager", null);
		GameObject pnSetting = Panel("Panel_PopUpWindow_Setting", null);
		// SettingManager gets each switch through its own field; the switches also carry labels
		// that Show prints.
		setting.p_wdCtrlBoth = Switch("Container_Switch1_CtrlBoth", pnSetting, "Controls: both hands");
		setting.p_wdCtrlLeft = Switch("Container_Switch1_CtrlLeft", pnSetting, "Controls: left hand");
		setting.p_wdCtrlRight = Switch("Container_Switch1_CtrlRight", pnSetting, "Controls: right hand");
		setting.p_wdBGMOff = Switch("Container_Switch1_BGMOff", pnSetting, "Music off");
		setting.p_wdBGMOn = Switch("Container_Switch1_BGMOn", pnSetting, "Music on");
		setting.p_wdSFXOff = Switch("Container_Switch1_SFXOff", pnSetting, "Effect sounds off");
		setting.p_wdSFXon = Switch("Container_Switch1_SFXOn", pnSetting, "Effect sounds on");
		setting.clickSound = clickSound;
		// The language panel is nested in the setting panel, so Show lists Label_Language under it
		// and not under Panel_PopUpWindow_Setting.
		GameObject pnLanguage = Panel("Panel_PopUpWindow_Setting_LanguageChange", pnSetting);
		MakeFonts(pnLanguage.AddComponent<SelectLanguage>());
		Label("Label_Language", pnLanguage, "Language");

		ShopManager shop = Add<ShopManager>("ShopManager", null);
		// ShopPanel fills the manager's two tab fields while it builds the panel.
		ShopPanel(shop);
		// NoticeUSE.Shop here, NoticeUSE.GameScene in BuildGame.
		Add<NoticeManager>("NoticeManager", null).noticeUse = NoticeUSE.Shop;

		GameObject pnLevelUp = Panel("Panel_PopUpWindow_LevelUp", null);
		// The current level, next level and price labels sit under NoMaxLevel; the max-level label
		// sits under its own switch.
		GameObject noMax = Obj("Container_Switch1_NoMaxLevel", pnLevelUp);
		Label("Label_DynamicText_CurrentLevel", noMax, "");
		Label("Label_DynamicText_NextLevel", noMax, "");
		Label("Label_DynamicText_LevelUp_Price", noMax, "");
		Label("Label_DynamicText_MaxLevel", Switch("Container_Switch1_MaxLevel", pnLevelUp, "Max level"), "");
		LevelUpManager lum = Add<LevelUpManager>("LevelUpManager", null);
		lum.objLevelUpEffect = Effect("Effect_LevelUp");
		// The level-up effect is a root prefab; its transform field points at an empty object
		// inside the level-up panel.
		lum.trfLevelUpEffectTransform = Obj("GameObject_LevelUpEffect", pnLevelUp).transform;

		GameObject pnCostume = Panel("Panel_PopUpWindow_SelectCostume", null);
		SelectCostumeManager scm = Add<SelectCostumeManager>("SelectCostumeManager", null);
		// Arrays of five are indexed by slot number 1 to 4; entries 0 and 1 stay null.
		GameObject[] aBuy = new GameObject[5], aSelect = new GameObject[5];
		for (int i = 1; i <= 4; ++i)
		{
			Add<exSpriteAnimation>("Sprite_Animation_Slot_" + i, pnCostume);
			// Slot 1 gets only its animation; slots 2 to 4 also get buy and select switches, a
			// price label under the buy switch and an option label directly on the panel.
			if (i == 1)
				continue;
			aBuy[i] = Switch("Container_Switch1_BuyCostume" + i, pnCostume, "Buy costume " + i);
			Label("Label_DynamicText_CostumePrice_" + i, aBuy[i], "");
			aSelect[i] = Switch("Container_Switch1_SelectCostume" + i, pnCostume, "Select costume " + i);
			Label("Label_DynamicText_CostumeOption_" + i, pnCostume, "");
		}
		scm.p_wdBuyCostume2 = aBuy[2];
		scm.p_wdBuyCostume3 = aBuy[3];
		scm.p_wdBuyCostume4 = aBuy[4];
		scm.p_wdSelectCostume2 = aSelect[2];
		scm.p_wdSelectCostume3 = aSelect[3];
		scm.p_wdSelectCostume4 = aSelect[4];
		scm.objBuyingCostumeEffect = Effect("Effect_BuyingCostume");

		TutorialManager tm = Add<TutorialManager>("TutorialManager", null);
		// Four guide panels go into fields; the state-info guide is created with no field, and the
		// free guide gets no label.
		tm.panelBooster = Panel("Panel_Tutorial_BoosterUseGuide", null);
		tm.panelCostume = Panel("Panel_Tutorial_CostumeGuide", null);
		tm.panelFree = Panel("Panel_Tutorial_FreeGuide", null);
		tm.panelLevelUp = Panel("Panel_Tutorial_LevelUpGuide", null);
		Panel("Panel_Tutorial_StateInfoGuide", null);
		Label("Label_Guide", tm.panelBooster, "Guide: turn a booster on before a round");
		Label("Label_Guide", tm.panelCostume, "Guide: costumes make her stronger");
		Label("Label_Guide", tm.panelLevelUp, "Guide: spend gold to level up");

		// Gets the same click sound as SettingManager, and empty arrays rather than null.
		InitialSetting init = Add<InitialSetting>("InitialSetting", null);
		init.clickSound = clickSound;
		init.unconditionalAddObj = new GameObject[0];
		init.ignoreObj = new GameObject[0];

		GUIManager gm = Add<GUIManager>("GUIManager", null);
		// The main music clip is a sixty-second blank on GUIManager's own AudioSource.
		gm.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "BGM_Main", length = 60 };
		gm.p_wdNonOwnCostume = nonOwn;
		gm.p_wdOwnCostume = own;
		// Index 0 is off and index 1 is on, as filled in the booster loop.
		gm.p_wdPowerUpOff = dicBooster["PowerUp"][0];
		gm.p_wdPowerUpOn = dicBooster["PowerUp"][1];
		gm.p_wdStartDiveOff = dicBooster["StartDive"][0];
		gm.p_wdStartDiveOn = dicBooster["StartDive"][1];
		gm.p_wdShieldOff = dicBooster["Shield"][0];
		gm.p_wdShieldOn = dicBooster["Shield"][1];
		gm.p_wdHPUpOff = dicBooster["HPUp"][0];
		gm.p_wdHPUpOn = dicBooster["HPUp"][1];
		gm.objBuyingCharacterEffect = Effect("Effect_BuyingCharacter");
		gm.objBuyingCharacterEffectTransform = buyEffectAnchor.transform;
	}

	private static void BuildGame()
	{
		// A fresh default font, since labels here are built again; the anchor is tagged because
		// MapMan.SetNewGame and Show find it by tag.
		s_fontDefault = new Font { name = "Font_Default" };
		GameObject anchor = Obj("FullScreenAnchor", null);
		anchor.tag = "FullScreenAnchor";

		BackgroundMan bm = Add<BackgroundMan>("BackgroundMan", null);
		// Player.ResetForNewGame finds BackgroundMan and MapMan by these tags, not by name.
		bm.gameObject.tag = "BackgroundMan";
		bm.m_prefBackground = Engine.Prefab(new GameObject("Background"));
		// The background prefab's atlas lists five sprite names and nothing else.
		bm.m_prefBackground.AddComponent<exSprite>().atlas = new ex2D.Detail.exAtlas
		{
			m_aSpriteName = new[] { "back_up", "back_down1", "back_down2", "back_down3", "back_down_fever" }
		};

		MapMan mm = Add<MapMan>("MapMan", null);
		mm.gameObject.tag = "MapMan";
		// MapMan.ShowLine reads Block from block instances, so Block must be on this prefab; the
		// object prefab has only a sprite.
		mm.m_prefBlock = Engine.Prefab(new GameObject("Block"));
		mm.m_prefBlock.AddComponent<exSprite>();
		mm.m_prefBlock.AddComponent<exSpriteAnimation>();
		mm.m_prefBlock.AddComponent<AudioSource>().clip = new AudioClip { name = "Sound_BlockBreak", length = 0.2f };
		mm.m_prefBlock.AddComponent<Block>();
		mm.m_prefObject = Engine.Prefab(new GameObject("Object"));
		mm.m_prefObject.AddComponent<exSprite>();

		// The player prefab is handed to GameMan at the end; its sprite name is Girl.
		GameObject prefPlayer = Engine.Prefab(new GameObject("Player"));
		prefPlayer.AddComponent<exSprite>().m_strSpriteName = "Girl";
		prefPlayer.AddComponent<exSpriteAnimation>();
		prefPlayer.AddComponent<Player>();

		// Panels.
		GameObject pnGame = Panel("PanelGame", null);
		// Three control-pad switches, each with a label naming its hand setting.
		Switch("Container_Switch1_ControlPadType_RightHand", pnGame, "Controls: right hand");
		Switch("Container_Switch1_ControlPadType_LeftHand", pnGame, "Controls: left hand");
		Switch("Container_Switch1_ControlPadType_BothHands", pnGame, "Controls: both hands");
		// Stop is a button with no label.
		Button("Container_Button_Stop", pnGame);
		Label("Label_Paused", Panel("PanelPaused", null), "Paused");
		Label("Label_Loading", Panel("PanelLoadingSmall", null), "Loading");

		GameObject pnResult = Panel("Panel_GameResult", null);
		// The best and no-best results each hold their score labels; distance and gold sit
		// directly on the result panel.
		GameObject best = Switch("Container_Switch1_IsBestScore", pnResult, "Best score!");
		Label("Label_DynamicText_BestScoreValue", best, "");
		// The best-score mark carries both tweens and is handed to ResultMan, with the effect
		// anchor beside it.
		GameObject bestMark = Obj("Sprite_BestScoreMark", best);
		bestMark.AddComponent<TweenPosition>();
		bestMark.AddComponent<TweenScale>();
		GameObject bestEffectAnchor = Obj("GameObject_BestScoreEffect", best);
		GameObject noBest = Obj("Container_Switch1_IsNoBestScore", pnResult);
		Label("Label_DynamicText_NormalScoreValue", noBest, "");
		Label("Label_DynamicText_NomalBestScoreValue", noBest, "");
		Label("Label_DynamicText_DistanceValue", pnResult, "");
		Label("Label_DynamicText_GoldValue", pnResult, "");
		Add<exSpriteAnimation>("Texture_Character_ResultAnimation", pnResult);

		GameObject pnReplay = Panel("Panel_PopUpWindow_GameRelay", null);
		// Three heart sprites, a price label and a countdown label on the replay popup.
		Add<UISprite>("Sprite_Image_CurrentHeart", pnReplay);
		Add<UISprite>("Sprite_Image_RemainHeart1", pnReplay);
		Add<UISprite>("Sprite_Image_RemainHeart2", pnReplay);
		Label("Label_DynamicText_CostPrice", pnReplay, "");
		Label("Label_DynamicText_CountDown", pnReplay, "");

		Label("Label_Guide", Panel("Panel_GameGuide", null), "Guide: break the blocks and fall as deep as you can");
		NoticePanel();
		Label("Label_Premium", Panel("Panel_PopUpWindow_Notice_PremiumPurchase", null), "Buy the full game to keep falling?");

		// Managers.
		Add<IAB_ManagerScript>("IAB_Manager", null);
		// The game scene gets its own ShopManager and shop panel, built by the same ShopPanel.
		ShopManager shop = Add<ShopManager>("ShopManager", null);
		ShopPanel(shop);
		Add<ReplayMan>("ReplayMan", null);
		ResultMan rm = Add<ResultMan>("ResultMan", null);
		rm.objTweenBestScoreMark = bestMark;
		rm.objBestScoreEffect = Effect("Effect_BestScore");
		rm.trfBestScoreEffectTransform = bestEffectAnchor.transform;
		Add<NoticeManager>("NoticeManager", null).noticeUse = NoticeUSE.GameScene;
		Add<GameTutorial>("TutorialMan", null);
		EscapeManager em = Add<EscapeManager>("EscapeManager", null);
		em.mainPanel = new[] { pnGame.GetComponent<UIPanel>() };
		em.ignorePanel = new UIPanel[0];
		em.unconditionalAddObj = new GameObject[0];

		// Named GameMan because GameTutorial.GameStartAgree and Player.ResetForNewGame find it
		// with GameObject.Find by that name; the fever edge sprite sits under the anchor, so Show
		// lists it with the blocks.
		GameMan gm = Add<GameMan>("GameMan", null);
		gm.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "BGM_Game", length = 60 };
		gm.m_prefPlayer = prefPlayer;
		gm.m_objFeverEdgeEffect = Sprite("Sprite_FeverEdgeEffect", anchor);
	}
}
