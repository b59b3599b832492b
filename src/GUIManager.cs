/*
 * Drives the main menu scene: it finds popup panels, labels and widgets by scene name, fills them
 * from ResManager.userData, and handles button clicks for boosters, shops, costumes and character
 * switching. Awake must run before Start, because Start's CloseAllRootPanel and first-run logic
 * use the panels that Awake looks up. Most handles are static so that static helpers such as
 * OpenRootPanel, CloseRootPanel and the label setters can be called without an instance, but they
 * are only valid once this scene's Awake and Start have run. Update re-reads the current character
 * every frame and refreshes the level, stat, gold/cash, ownership and best-score labels. Booster
 * and character purchases go through NoticeManager globals: the gold change and save happen only
 * inside the g_afterYes callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ex2D.Detail;
public class GUIManager : MonoBehaviour {
	
	//User Statue Max-Value
	const float m_nMaxHP = 900f;
	const float m_nMaxSpeed = 1400;
	const float m_nMaxPower = 5f;
	const float m_nMaxItemEffect = 20f;
	
	//User Statue Min-Value
	const float m_nMinHP = 350f;
	const float m_nMinSpeed = 750f;
	const float m_nMinPower = 0f;
	const float m_nMinItemEffect = 0f;
	
	//Pop-Up Root Panel
	public static GameObject p_pnNotice;
	public static GameObject p_pnTitle;
	public static GameObject p_pnSetting;
	public static GameObject p_pnShop;
	public static GameObject p_pnLevelUp;
	public static GameObject p_pnSelectCostume;
	public static GameObject p_pnMain;

	public static GameObject p_pnTutorial_BoosterUse;
	public static GameObject p_pnTutorial_Costume;
	public static GameObject p_pnTutorial_Free;
	public static GameObject p_pnTutorial_LevelUp;
	public static GameObject p_pnTutorial_StateInfo;


	/// <summary>
	/// One About panel per SDK type, indexed by (int)GameConfig.sdkType. OpenRootPanel shows only
	/// the entry for the current type, while closing "About" hides all four.
	/// </summary>
	public static GameObject[] p_pnAbout = new GameObject[4];

	/// <summary>
	/// Buy-state and owned-state widgets for the current character; CharacterBoughtCheck keeps
	/// exactly one of the pair active.
	/// </summary>
	public GameObject p_wdNonOwnCostume;
	public GameObject p_wdOwnCostume;

	/// <summary>
	/// On/Off widget pairs, one pair per booster; the click handlers and DisableAllBooster swap
	/// which half of each pair is active.
	/// </summary>
	public GameObject p_wdStartDiveOff;
	public GameObject p_wdStartDiveOn;
	public GameObject p_wdPowerUpOff;
	public GameObject p_wdPowerUpOn;
	public GameObject p_wdHPUpOff;
	public GameObject p_wdHPUpOn;
	public GameObject p_wdShieldOff;
	public GameObject p_wdShieldOn;

	//Statue Progressbar
	static GameObject m_objProgressbarHP;
	static GameObject m_objProgressbarPower;
	static GameObject m_objProgressbarBuff;
	static GameObject m_objProgressbarSpeed;
	
	static GameObject m_objBestScore;

	public GameObject objBuyingCharacterEffect;
	public Transform objBuyingCharacterEffectTransform;

	//Others
	public static GameObject notSelectBooster, SelectBooster;
	public static GameObject g_goMsgSp;
	
	//Text Widget
	public static UILabel wdCashLabel;
	public static UILabel wdGoldLabel;
	public static UILabel wdUserLevel;
	public static UILabel wdBoosterName;
	public static UILabel wdBoosterDesc;
	public static UILabel[] wdCharStat = new UILabel[4]; //HP, Speed, Power, ItemDuration
	/// <summary>
	/// Indexed by booster id as passed to GetBoosterInfo: 0 PowerUp, 1 StartDive, 2 Shield, 3 HPUp,
	/// matching both InitBoosterInfo's loop and the click handlers.
	/// </summary>
	public static UILabel[] wdBoosterPrice = new UILabel[4];
	public static UILabel wdCharPrice;
	public static UISprite spriteCharName;
	public static exSpriteAnimation charAnimation;

	/// <summary>
	/// Current booster selections for this menu visit; Start resets them to false, and
	/// SetBoosterLabel reads them to choose which container to show.
	/// </summary>
	public static bool m_isStartDiveCheck;
	public static bool m_isPowerUpCheck;
	public static bool m_isHPUpCheck;
	public static bool m_isShieldCheck;


	
	public static CharInfo charInfos;
	/// <summary>
	/// Static, so it survives scene reloads: it is true only for the first Start, so later loads of
	/// this scene skip the title panel and run the tutorial checks instead.
	/// </summary>
	static bool g_bFirstGUIMan = true;
	static byte m_byLastBoosterType = 100; //100 to notSelect

	public static EscapeManager escapeManager;

	private GameObject objAniPanel;
	private exSprite tempExSprite;

	TutorialManager tm;

	/// <summary>
	/// Character and costume of the idle clip last started by charAnimationPlay; -1 makes sure the
	/// first call always plays a clip.
	/// </summary>
	private int m_charId = -1;
	private int m_cosId = -1;
    
	void Awake()
	{
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on while the menu is
		// shown.
		Screen.sleepTimeout = -1;
		// Save and resource data must be loaded before anything below or in Start reads
		// ResManager.userData.
		ResManager.ReadData();
		p_pnTitle = GameObject.Find("Panel_Title");
		//Panel Awake
		p_pnAbout[0] = GameObject.Find ("Panel_PopUpWindow_About_OnlyCleanApk");
		p_pnAbout[1] = GameObject.Find ("Panel_PopUpWindow_About_OnlyHeyouxiSDK");
		p_pnAbout[2] = GameObject.Find ("Panel_PopUpWindow_About_OnlyAiyouxiSDK");
		p_pnAbout[3] = GameObject.Find ("Panel_PopUpWindow_About_OnlyMMSDK");
		p_pnNotice = GameObject.Find("Panel_PopUpWindow_Notice");
		p_pnSetting = GameObject.Find("Panel_PopUpWindow_Setting");
		p_pnShop = GameObject.Find("Panel_PopUpWindow_Shop");
		p_pnLevelUp = GameObject.Find("Panel_PopUpWindow_LevelUp");
		p_pnSelectCostume = GameObject.Find("Panel_PopUpWindow_SelectCostume");
		p_pnMain = GameObject.Find("Panel_Main");

		// Slot 0 stays null. The loop hides every SDK button whose index differs from the current
		// sdkType and skips the null slot; for example, sdkType 2 hides buttons 1 and 3.
		GameObject[] objOtherSdkBtns = new GameObject[4];
		objOtherSdkBtns [1] = p_pnMain.transform.FindChild ("Container_Switch1_SDK_Heyouxi").gameObject;
		objOtherSdkBtns [2] = p_pnMain.transform.FindChild ("Container_Switch1_SDK_Aiyouxi").gameObject;
		objOtherSdkBtns [3] = p_pnMain.transform.FindChild ("Container_Switch1_SDK_MM").gameObject;

		for (int i = 0; i < 4; i ++) {
			if( i!=(int)GameConfig.sdkType )
			{
				if(objOtherSdkBtns[i]!=null)
					objOtherSdkBtns[i].SetActive(false);
			}
		}

		p_pnTutorial_BoosterUse = GameObject.Find("Panel_Tutorial_BoosterUseGuide");
		p_pnTutorial_Costume = GameObject.Find("Panel_Tutorial_CostumeGuide");
		p_pnTutorial_Free = GameObject.Find("Panel_Tutorial_FreeGuide");
		p_pnTutorial_LevelUp = GameObject.Find("Panel_Tutorial_LevelUpGuide");
		p_pnTutorial_StateInfo = GameObject.Find("Panel_Tutorial_StateInfoGuide");


	}
    
	public void OnClickTitlePage()
	{

		CloseRootPanel("Title");
	}
	// Use this for initialization
	void Start () {

		tm = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();

		objAniPanel = GameObject.Find("Sprite_Animation_MainPanel_Character");
		tempExSprite = objAniPanel.GetComponent<exSprite>();

		m_isStartDiveCheck = false;
		m_isPowerUpCheck = false;
		m_isHPUpCheck = false;
		m_isShieldCheck = false;

		escapeManager = GameObject.Find("EscapeManager").GetComponent<EscapeManager>();
		charAnimation = GameObject.Find("Sprite_Animation_MainPanel_Character").GetComponent<exSpriteAnimation>();
        
		g_goMsgSp = GameObject.Find("GameObject_SpawnPoint_ChangeLabel");
        
		notSelectBooster = GameObject.Find("Container_Switch1_NoSelectBooster");
		SelectBooster = GameObject.Find("Container_Switch1_SelectBooster");
		spriteCharName = GameObject.Find("Sprite_Text_CharacterName").GetComponent<UISprite>();

		m_objProgressbarHP = GameObject.Find("Container_ProgressBar_CharacterInfo_HP");
		m_objProgressbarPower = GameObject.Find("Container_ProgressBar_CharacterInfo_Power");
		m_objProgressbarBuff = GameObject.Find("Container_ProgressBar_CharacterInfo_ItemEffect");
		m_objProgressbarSpeed = GameObject.Find("Container_ProgressBar_CharacterInfo_Speed");
		m_objBestScore = GameObject.Find("Label_DynamicText_BestScore");
        
		wdCashLabel = GameObject.Find ("Label_DynamicText_Price_Cash").GetComponent<UILabel>();
		wdGoldLabel = GameObject.Find ("Label_DynamicText_Price_Gold").GetComponent<UILabel>();
		wdUserLevel = GameObject.Find("Label_DyamicText_Level").GetComponent<UILabel>();
        
		wdCharStat[0] = GameObject.Find("Label_DynamicText_Value_HP").GetComponent<UILabel>();
		wdCharStat[1] = GameObject.Find("Label_DynamicText_Value_Speed").GetComponent<UILabel>();
		wdCharStat[2] = GameObject.Find("Label_DynamicText_Value_Power").GetComponent<UILabel>();
		wdCharStat[3] = GameObject.Find("Label_DynamicText_Value_ItemDuration").GetComponent<UILabel>();
        
		wdBoosterName = GameObject.Find("Label_DynamicText_BoosterName").GetComponent<UILabel>();
		wdBoosterDesc = GameObject.Find("Label_DynamicText_BoosterDescription").GetComponent<UILabel>();
        
		wdCharPrice = GameObject.Find("Label_DynamicText_Character_Price").GetComponent<UILabel>();
        
		wdBoosterPrice[0] = GameObject.Find("Container_Button_Booster_PowerUp").transform.FindChild("Label_DynamicText_Price")
			.GetComponent<UILabel>();
		wdBoosterPrice[1] = GameObject.Find("Container_Button_Booster_StartDive").transform.FindChild("Label_DynamicText_Price")
			.GetComponent<UILabel>();
		wdBoosterPrice[2] = GameObject.Find("Container_Button_Booster_Shield").transform.FindChild("Label_DynamicText_Price")
			.GetComponent<UILabel>();
		wdBoosterPrice[3] = GameObject.Find("Container_Button_Booster_HPUp").transform.FindChild("Label_DynamicText_Price")
			.GetComponent<UILabel>();
		// charInfos must be set before InitCharStatLabel, which dereferences it, and before
		// CharacterBoughtCheck.
		charInfos = ResManager.GetCharInfo(ResManager.userData.UsingCharId);

        
		InitGoldCashLabel();
		InitCharStatLabel();
		SetBoosterLabel(0);
		InitLevelLabel();
		CharacterBoughtCheck();
		InitBoosterInfo();
		ShopManager.SetShopLabel();
		// Starts or stops this object's AudioSource according to the saved BGM preference.
		if(!ResManager.userData.PlayBGMSound) PlayBGM(false);
		else PlayBGM(true);

		// SelectCostumeManager keeps its own character info reference, which must be set before
		// InitCostume reads it.
		SelectCostumeManager.charInfos = ResManager.GetCharInfo(ResManager.userData.UsingCharId);
        
		SelectCostumeManager.InitCostume();
		SelectCostumeManager.SetCostumeInfoLabel();

		// Only does anything when the manager object exists; it logs in on the first menu visit
		// and submits the saved high score on later visits.
		GameObject gpgManObj = GameObject.Find("GooglePlayGame_Manager");
		if (gpgManObj != null) {
			GooglePlayGame_Manager gpgMan = gpgManObj.GetComponent<GooglePlayGame_Manager>();
			if(gpgMan == null)
			{
				Debug.Log("gm is null");
			}
			if(g_bFirstGUIMan)
			{
				gpgMan.Login();
			}
			else
			{
				gpgMan.SubmitScore(ResManager.userData.HighScore);
			}
		}
		AchievementMan.SubmitReserved ();
		// Refunds any booster whose saved flag is still set. DisableAllBooster then shows every
		// booster as off, which matches the m_is*Check flags that were reset to false above.
		UnusualCloseCheckBooster();
		DisableAllBooster();
		// Hides every panel, including Title, so only the branch below decides what is visible at
		// start.
		CloseAllRootPanel();
		if(g_bFirstGUIMan)
		{
			Debug.Log("aaaa ");
			OpenRootPanel("Title");
		}
		else
		{
			SaveDataForm sd = ResManager.userData;
			// Opens at most one tutorial per visit, in priority order. For example, with
			// GamePlayCnt 3, level 1, gold 600 and the booster guide already shown, the LevelUp
			// guide opens.
			if(sd.GamePlayCnt >= 1 && !sd.IsBoosterUseGuideShown)
			{
				tm.OpenTutorial(TutorialManager.Tutorial_Type.Boosters);
				ResManager.userData.IsBoosterUseGuideShown = true;
			}
			else if(!sd.IsLevelUpGuideShown && sd.GamePlayCnt >= 3 && sd.UserLevel == 1 && sd.UserGold >= 500)
			{
				tm.OpenTutorial(TutorialManager.Tutorial_Type.LevelUp);
				ResManager.userData.IsLevelUpGuideShown = true;
			}
			else if(!sd.IsCostumeGuideShown)
			{
				if (sd.GamePlayCnt >= 7 || sd.UserCash >= 10) {
					tm.OpenTutorial(TutorialManager.Tutorial_Type.Costume);
					ResManager.userData.IsCostumeGuideShown = true;
				}
			}
			// Persists any "shown" flag set above; the save is written even when no tutorial
			// opened.
			ResManager.WriteSaveData();
		}
		g_bFirstGUIMan = false;
	}

	void Update()
	{
		// These refreshes run every frame, so changes other managers make to the character, level
		// or currency appear without an explicit refresh call.
		charInfos = ResManager.GetCharInfo( ResManager.userData.UsingCharId );
		InitLevelLabel();
		InitCharStatLabel();
		InitGoldCashLabel();
		CharacterBoughtCheck();
		m_objBestScore.GetComponent<UILabel>().text = ResManager.Int2String( ResManager.userData.HighScore );
	}
	
	/// <summary>
	/// Shows a panel by name and registers it with escapeManager, except for Title. Names that have
	/// no panel do nothing, but the OnLocalize broadcast still runs so every listener re-applies
	/// the current language.
	/// </summary>
	public static void OpenRootPanel(string panelType)
	{
		switch(panelType)
		{
		case "Title":
			p_pnTitle.SetActive(true);
			break;
		case "About":
			p_pnAbout[(int)GameConfig.sdkType].SetActive(true);
			escapeManager.AddUIObj(p_pnAbout[(int)GameConfig.sdkType].gameObject);
			break;
		case "Notice":
			p_pnNotice.SetActive(true);
			escapeManager.AddUIObj(p_pnNotice.gameObject);
			break;
		case "Setting":
			p_pnSetting.SetActive(true);
			escapeManager.AddUIObj(p_pnSetting.gameObject);
			break;
		case "Shop":
			p_pnShop.SetActive(true);
			ShopManager.SetShopLabel();
			escapeManager.AddUIObj(p_pnShop.gameObject);
			break;
		case "LevelUp":
			p_pnLevelUp.SetActive(true);
			escapeManager.AddUIObj(p_pnLevelUp.gameObject);
			break;
		case "TryFBConnect":
			break;
		case "SelectCostume":
			p_pnSelectCostume.SetActive(true);
			SelectCostumeManager.InitCostume();
			SelectCostumeManager.SetCostumeInfoLabel();
			SelectCostumeManager.SetCostumeAnimation();
			escapeManager.AddUIObj(p_pnSelectCostume.gameObject);
			break;
		case "Friends":
			break;
		case "GooglePlay":
			break;
		case "LanguageChange":
			break;
		case "TutorialBoosterUse":
			p_pnTutorial_BoosterUse.SetActive(true);
			escapeManager.AddUIObj(p_pnTutorial_BoosterUse);
			break;
		case "TutorialCostume":
			p_pnTutorial_Costume.SetActive(true);
			escapeManager.AddUIObj(p_pnTutorial_Costume);
			break;
		case "TutorialFaceBookLogin":
			break;
		case "TutorialFree":
			p_pnTutorial_Free.SetActive(true);
			escapeManager.AddUIObj(p_pnTutorial_Free);
			break;
		case "TutorialLevelUp":
			p_pnTutorial_LevelUp.SetActive(true);
			escapeManager.AddUIObj(p_pnTutorial_LevelUp);
			break;
		case "TutorialStateInfo":
			p_pnTutorial_StateInfo.SetActive(true);
			escapeManager.AddUIObj(p_pnTutorial_StateInfo);
			break;
		}
		NGUITools.Broadcast ("OnLocalize", Localization.instance);
	}
	/// <summary>
	/// Hides a panel by name; nothing here removes it from escapeManager. LevelUp refreshes the
	/// level label before hiding, and SelectCostume restarts the idle animation after hiding.
	/// </summary>
	public static void CloseRootPanel(string panelType)
	{
		switch(panelType)
		{
		case "Title":
			p_pnTitle.SetActive(false);
			break;
		case "About":
			foreach(GameObject x in p_pnAbout){
				x.SetActive(false);
			}
			break;
		case "Notice":
			p_pnNotice.SetActive(false);
			break;
		case "Setting":
			p_pnSetting.SetActive(false);
			break;
		case "Shop":
			p_pnShop.SetActive(false);
			break;
		case "LevelUp":
			InitLevelLabel();
			p_pnLevelUp.SetActive(false);
			break;
		case "TryFBConnect":
			break;
		case "SelectCostume":
			p_pnSelectCostume.SetActive(false);
			CharIdleAnimation();
			break;
		case "Friends":
			break;
		case "GooglePlay":
			break;
		case "LanguageChange":
			break;
		case "TutorialBoosterUse":
			p_pnTutorial_BoosterUse.SetActive(false);
			break;
		case "TutorialCostume":
			p_pnTutorial_Costume.SetActive(false);
			break;
		case "TutorialFaceBookLogin":
			break;
		case "TutorialFree":
			p_pnTutorial_Free.SetActive(false);
			break;
		case "TutorialLevelUp":
			p_pnTutorial_LevelUp.SetActive(false);
			break;
		case "TutorialStateInfo":
			p_pnTutorial_StateInfo.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Toggles the StartDive booster (id 1). Selecting it with enough gold only stages a
	/// confirmation through NoticeManager; with too little gold it shows the go-to-shop notice.
	/// </summary>
	public void StartDiveClick()
	{
		if(tm.lastType == TutorialManager.Tutorial_Type.Boosters)
		{
			tm.CloseTutorial();
		}
		if( !m_isStartDiveCheck ) {
			if (ResManager.userData.UserGold >= ResManager.GetBoosterInfo(1).ReqBoosterGold ) {
				NoticeManager.g_nNoticeCode = NoticeManager.NoticeType.AskGoldUse;
				NoticeManager.g_Parameter = ResManager.GetBoosterInfo(1).ReqBoosterGold;
				NoticeManager.g_afterYes =
					() => {
						p_wdStartDiveOff.SetActive (false);
						p_wdStartDiveOn.SetActive (true);
						m_isStartDiveCheck = true;
						ResManager.userData.UserGold -= ResManager.GetBoosterInfo (1).ReqBoosterGold;
						g_goMsgSp.SendMessage("PlayGoldChangeProcess", -ResManager.GetBoosterInfo (1).ReqBoosterGold);
						ResManager.userData.BoosterVal [1] = true;
						ResManager.WriteSaveData ();
						return;
				};
				NoticeManager.NoticePopUpType(true);
				OpenRootPanel("Notice");
			} else {
				//go to shop
				NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.GoShop_Gold);
				OpenRootPanel("Notice");
				NoticeManager.NoticePopUpType(true);
			}
		} else {
			// Deselecting returns early, with the booster still shown as on, when the saved flag
			// is false and gold still covers the price; otherwise it refunds the price, shows the
			// gain, clears the flag and saves.
			if (ResManager.userData.UserGold >= ResManager.GetBoosterInfo(1).ReqBoosterGold && !ResManager.userData.BoosterVal[1])
							return;
			p_wdStartDiveOn.SetActive (false);
			p_wdStartDiveOff.SetActive (true);
			m_isStartDiveCheck = false;
			ResManager.userData.UserGold += ResManager.GetBoosterInfo (1).ReqBoosterGold;
			g_goMsgSp.SendMessage("PlayGoldChangeProcess", ResManager.GetBoosterInfo (1).ReqBoosterGold);
			ResManager.userData.BoosterVal [1] = false;
			ResManager.WriteSaveData ();
		}
		// Runs immediately, before any confirmation, so the name and description switch to this
		// booster even if the popup is declined.
		SetBoosterLabel(1);
	}
	
	
	/// <summary>
	/// Same flow as StartDiveClick, for booster id 0 and its own widgets and flag.
	/// </summary>
	public void PowerUpClick()
	{
		if(tm.lastType == TutorialManager.Tutorial_Type.Boosters)
		{
			tm.CloseTutorial();
		}
		if( !m_isPowerUpCheck ) {
			if (ResManager.userData.UserGold >= ResManager.GetBoosterInfo(0).ReqBoosterGold ) {
				NoticeManager.g_nNoticeCode = NoticeManager.NoticeType.AskGoldUse;
				NoticeManager.g_Parameter = ResManager.GetBoosterInfo(0).ReqBoosterGold;
				NoticeManager.g_afterYes =
					() => {
						p_wdPowerUpOff.SetActive (false);
						p_wdPowerUpOn.SetActive (true);
						m_isPowerUpCheck = true;
						ResManager.userData.UserGold -= ResManager.GetBoosterInfo (0).ReqBoosterGold;
						g_goMsgSp.SendMessage("PlayGoldChangeProcess", -ResManager.GetBoosterInfo (0).ReqBoosterGold);
						ResManager.userData.BoosterVal [0] = true;
						ResManager.WriteSaveData ();
						return;
				};
				NoticeManager.NoticePopUpType(true);
				OpenRootPanel("Notice");
			} else {
				//go to shop
				NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.GoShop_Gold);
				OpenRootPanel("Notice");
				NoticeManager.NoticePopUpType(true);
			}
		} else {
			if (ResManager.userData.UserGold >= ResManager.GetBoosterInfo(0).ReqBoosterGold && !ResManager.userData.BoosterVal[0])
							return;
			p_wdPowerUpOn.SetActive (false);
			p_wdPowerUpOff.SetActive (true);
			m_isPowerUpCheck = false;
			ResManager.userData.UserGold += ResManager.GetBoosterInfo (0).ReqBoosterGold;
			g_goMsgSp.SendMessage("PlayGoldChangeProcess", ResManager.GetBoosterInfo (0).ReqBoosterGold);
			ResManager.userData.BoosterVal [0] = false;
			ResManager.WriteSaveData ();
		}
		SetBoosterLabel(0);
	}
	
	/// <summary>
	/// Same flow as StartDiveClick, for booster id 3 (HPUp).
	/// </summary>
	public void HpUpClick()
	{
		if(tm.lastType == TutorialManager.Tutorial_Type.Boosters)
		{
			tm.CloseTutorial();
		}
		if( !m_isHPUpCheck ) {
			if (ResManager.userData.UserGold >= ResManager.GetBoosterInfo(3).ReqBoosterGold ) {
				NoticeManager.g_nNoticeCode = NoticeManager.NoticeType.AskGoldUse;
				NoticeManager.g_Parameter = ResManager.GetBoosterInfo(3).ReqBoosterGold;
				NoticeManager.g_afterYes =
					()=> {
						p_wdHPUpOff.SetActive (false);
						p_wdHPUpOn.SetActive (true);
						m_isHPUpCheck = true;
						ResManager.userData.UserGold -= ResManager.GetBoosterInfo (3).ReqBoosterGold;
						g_goMsgSp.SendMessage("PlayGoldChangeProcess", -ResManager.GetBoosterInfo (3).ReqBoosterGold);
						ResManager.userData.BoosterVal [3] = true;
						ResManager.WriteSaveData ();
						return;
				};
				NoticeManager.NoticePopUpType(true);
				OpenRootPanel("Notice");
			} else {
				//go to shop
				NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.GoShop_Gold);
				OpenRootPanel("Notice");
				NoticeManager.NoticePopUpType(true);
			}
		} else {
			if (ResManager.userData.UserGold >= ResManager.GetBoosterInfo(3).ReqBoosterGold && !ResManager.userData.BoosterVal[3])
							return;
			p_wdHPUpOn.SetActive (false);
			p_wdHPUpOff.SetActive (true);
			m_isHPUpCheck = false;
			ResManager.userData.UserGold += ResManager.GetBoosterInfo (3).ReqBoosterGold;
			g_goMsgSp.SendMessage("PlayGoldChangeProcess", ResManager.GetBoosterInfo (3).ReqBoosterGold);
			ResManager.userData.BoosterVal [3] = false;
			ResManager.WriteSaveData ();
		}
		SetBoosterLabel(3);
	}
	
	/// <summary>
	/// Same flow as StartDiveClick, for booster id 2 (Shield).
	/// </summary>
	public void ShieldClick()
	{
		if(tm.lastType == TutorialManager.Tutorial_Type.Boosters)
		{
			tm.CloseTutorial();
		}
		if( !m_isShieldCheck ) {
			if (ResManager.userData.UserGold >= ResManager.GetBoosterInfo(2).ReqBoosterGold ) {
				NoticeManager.g_nNoticeCode = NoticeManager.NoticeType.AskGoldUse;
				NoticeManager.g_Parameter = ResManager.GetBoosterInfo(2).ReqBoosterGold;
				NoticeManager.g_afterYes =
					()=> {
						p_wdShieldOff.SetActive (false);
						p_wdShieldOn.SetActive (true);
						m_isShieldCheck = true;
						ResManager.userData.UserGold -= ResManager.GetBoosterInfo (2).ReqBoosterGold;
						g_goMsgSp.SendMessage("PlayGoldChangeProcess", -ResManager.GetBoosterInfo (2).ReqBoosterGold);
						ResManager.userData.BoosterVal [2] = true;
						ResManager.WriteSaveData ();
						return;
				};
				NoticeManager.NoticePopUpType(true);
				OpenRootPanel("Notice");
			} else {
				//go to shop
				NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.GoShop_Gold);
				OpenRootPanel("Notice");
				NoticeManager.NoticePopUpType(true);
			}
		} else {
			if (ResManager.userData.UserGold >= ResManager.GetBoosterInfo(2).ReqBoosterGold && !ResManager.userData.BoosterVal[2])
							return;
			p_wdShieldOn.SetActive (false);
			p_wdShieldOff.SetActive (true);
			m_isShieldCheck = false;
			ResManager.userData.UserGold += ResManager.GetBoosterInfo (2).ReqBoosterGold;
			g_goMsgSp.SendMessage("PlayGoldChangeProcess", ResManager.GetBoosterInfo (2).ReqBoosterGold);
			ResManager.userData.BoosterVal [2] = false;
			ResManager.WriteSaveData ();
		}
		SetBoosterLabel(2);
	}

	/// <summary>
	/// Changes the visuals only; the m_is*Check flags and saved BoosterVal entries are left
	/// untouched.
	/// </summary>
	private void DisableAllBooster()
	{
		p_wdStartDiveOn.SetActive (false);
		p_wdStartDiveOff.SetActive (true);
		p_wdHPUpOn.SetActive (false);
		p_wdHPUpOff.SetActive (true);
		p_wdPowerUpOn.SetActive (false);
		p_wdPowerUpOff.SetActive (true);
		p_wdShieldOn.SetActive (false);
		p_wdShieldOff.SetActive (true);
	}
    
	public void UnusualCloseCheckBooster()
	{
		// For example, if BoosterVal[2] is true and that booster costs 200, gold rises by 200 and
		// the flag is cleared; the save is written even when nothing changed.
		for (int i = 0; i < ResConstants.g_nBoosterMaxCount; i++ ) {
			if(ResManager.userData.BoosterVal[i])
			{
				ResManager.userData.BoosterVal[i] = false;
				ResManager.userData.UserGold += ResManager.GetBoosterInfo (i).ReqBoosterGold;

			}
		}
		ResManager.WriteSaveData ();
	}
	
	
	
	
	
	public void EnterMoreGames()
	{
		// Delegates to the billing singleton's more-games screen.
		AiYouXiBilling.Instance.ShowMoreGames ();
	}
	public void EnterAbout()
	{
		OpenRootPanel("About");
	}
	public void EnterGoldShop()
	{
			// The panel opens first, which refreshes the shop labels; DontRequireReceiver means
			// the message does not log an error when no handler exists.
			OpenRootPanel("Shop");
			GameObject.Find("ShopManager").SendMessage("GoldShopMenuClick", SendMessageOptions.DontRequireReceiver);
	}
	public void EnterCashShop()
	{
			OpenRootPanel("Shop");
			GameObject.Find("ShopManager").SendMessage("CashShopMenuClick", SendMessageOptions.DontRequireReceiver);
	}
	public void EnterLevelUpPopUp()
	{
		// Closes the LevelUp tutorial when it is the current one, so the popup is not covered.
		if(tm.lastType == TutorialManager.Tutorial_Type.LevelUp)
		{
			tm.CloseTutorial();
		}
		OpenRootPanel("LevelUp");
	}
	
	public void EnterGooglePlayGame()
	{
		OpenRootPanel("GooglePlay");
	}
	
	public void EnterSelectCostumePopUp()
	{
		if(tm.lastType == TutorialManager.Tutorial_Type.Costume)
		{
			tm.CloseTutorial();
		}
		// Owning costume 0 counts as owning the character. Without it, this becomes a purchase
		// priced at charInfos.ReqGold.
		if(ResManager.userData.GetOwnCostume( ResManager.userData.UsingCharId, 0) )
		{
			OpenRootPanel("SelectCostume");
		}
		else
		{
			if( ResManager.userData.UserGold >= charInfos.ReqGold ) {
				NoticeManager.g_nNoticeCode = NoticeManager.NoticeType.AskGoldUse;
				NoticeManager.g_Parameter = charInfos.ReqGold;
				NoticeManager.g_afterYes =
					() => {
						ResManager.userData.SetOwnCostume( ResManager.userData.UsingCharId, 0, true);
						ResManager.userData.UserGold -= charInfos.ReqGold;
						ResManager.userData.UsingCosIds[ResManager.userData.UsingCharId] = 0;
						ResManager.WriteSaveData ();
						// The effect is parented, scaled to 1.2 on x and y, and centred; nothing
						// here destroys it.
						GameObject t = Instantiate(objBuyingCharacterEffect) as GameObject;
						t.transform.parent = objBuyingCharacterEffectTransform;
						t.transform.localScale = new Vector3(1.2f,1.2f,1.0f);
						t.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
				};
				OpenRootPanel("Notice");
				NoticeManager.NoticePopUpType(true);
			} else {
				//go to shop
				NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.GoShop_Gold);
				OpenRootPanel("Notice");
				NoticeManager.NoticePopUpType(true);
			}
		}
	}
	
	public void EnterSettingPopUp()
	{
		OpenRootPanel("Setting");
	}
	
	public void CharacterChangeRight()
	{
		// Stops and hides the character before switching ids; charAnimationPlay re-enables the
		// panel after the end of the frame.
		charAnimation.Stop();
		objAniPanel.SetActive(false);
    
		ResManager.userData.UsingCharId++;
		// Wraps past the last character; with numberOfChar 3, id 2 becomes 0.
		if( ResManager.userData.UsingCharId >= ResManager.numberOfChar )
			ResManager.userData.UsingCharId = 0;
		CharacterBoughtCheck ();
		CharIdleAnimation ();
		ResManager.WriteSaveData ();
	}
	
	public void CharacterChangeLeft()
	{
		charAnimation.Stop();
		objAniPanel.SetActive(false);
		// The byte id cannot go below 0, so id 0 wraps explicitly to numberOfChar - 1.
		if( ResManager.userData.UsingCharId == 0 )
			ResManager.userData.UsingCharId = ( byte)( ResManager.numberOfChar - 1);
		else ResManager.userData.UsingCharId = (byte)(ResManager.userData.UsingCharId-1);
    
		CharacterBoughtCheck ();
		CharIdleAnimation ();
        
		ResManager.WriteSaveData ();
	}
	
	public void GameStart()
	{
		// Blocks play unless the selected costume of the current character is owned.
		if (!ResManager.userData.GetOwnCostume(ResManager.userData.UsingCharId, 
                                               ResManager.userData.GetUsingCosId())) {
			NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.NoHaveCharacterPlay);
			OpenRootPanel("Notice");
			NoticeManager.NoticePopUpType(true);
			return;
		}
		// GamePlayCnt drives the tutorial thresholds in Start, and it is saved before the game
		// scene loads.
		ResManager.userData.GamePlayCnt++;
		ResManager.WriteSaveData();
		Application.LoadLevel("Scene_Game");
	}
	
	/// <summary>
	/// Also called from Update every frame; the price label is only updated while the character is
	/// unowned.
	/// </summary>
	void CharacterBoughtCheck()
	{
		charInfos = ResManager.GetCharInfo (ResManager.userData.UsingCharId);
		if(!ResManager.userData.GetOwnCostume(ResManager.userData.UsingCharId, 0)) {
			p_wdNonOwnCostume.SetActive (true);
			p_wdOwnCostume.SetActive (false);
			wdCharPrice.text = ResManager.Int2String (charInfos.ReqGold);
		}
		else{
			p_wdNonOwnCostume.SetActive (false);
			p_wdOwnCostume.SetActive (true);
		}
	}
	
	private void CloseAllRootPanel()
	{
		CloseRootPanel("About");
		CloseRootPanel("Title");
		CloseRootPanel("Notice");
		CloseRootPanel("Setting");
		CloseRootPanel("Shop");
		CloseRootPanel("LevelUp");
		CloseRootPanel("TryFBConnect");
		CloseRootPanel("SelectCostume");
		CloseRootPanel("Friends");
		CloseRootPanel("GooglePlay");
		CloseRootPanel("LanguageChange");
		CloseRootPanel("TutorialBoosterUse");
		CloseRootPanel("TutorialCostume");
		CloseRootPanel("TutorialFaceBookLogin");
		CloseRootPanel("TutorialFree");
		CloseRootPanel("TutorialLevelUp");
		CloseRootPanel("TutorialStateInfo");
	}
	
	
	
	public void CloseAbout()
	{
		CloseRootPanel("About");
	}
	
	
	//
	//User Info UI Set Func.
	//
	
	static public void InitGoldCashLabel()
	{
		wdGoldLabel.text = ResManager.Int2String(ResManager.userData.UserGold);
		wdCashLabel.text = ResManager.Int2String(ResManager.userData.UserCash);
	}
	
	public void InitBoosterInfo()
	{
        // wdBoosterPrice has four slots, so numberOfBooster must not exceed 4.
        for (int i = 0; i < ResManager.numberOfBooster; i++) {
			wdBoosterPrice[i].text = ResManager.Int2String(ResManager.GetBoosterInfo(i).ReqBoosterGold);
        }
    }

	public static void InitCharStatLabel()
	{
		// LevelInfo is indexed by UserLevel - 1, so level 1 reads entry 0. The label values are
		// base plus level bonus, and a non-zero costume bonus is appended as " + n".
		float fMaxHP = charInfos.MaxHP + charInfos.LevelInfo[ResManager.userData.UserLevel-1].IncMaxHP;
		float fSpeed = charInfos.VelMove + charInfos.LevelInfo[ResManager.userData.UserLevel-1].IncVelMove;
		float fPower = charInfos.BaseAttackPower + charInfos.LevelInfo[ResManager.userData.UserLevel-1].IncPower;
		float fItemDuration = charInfos.LevelInfo[ResManager.userData.UserLevel-1].IncSuperDiveDistance;
		
		// The costume bonuses are added into the slider values below but shown separately in the
		// text labels.
		int loc_nCosId = ResManager.userData.GetUsingCosId();
		
		if ( charInfos.CosInfo[loc_nCosId].IncMaxHP == 0 )
		{
			wdCharStat [0].text = fMaxHP.ToString();
		}
		else
		{
			wdCharStat [0].text = fMaxHP.ToString() + " + " + charInfos.CosInfo[loc_nCosId].IncMaxHP.ToString();
            
		}
		if ( charInfos.CosInfo[loc_nCosId].IncVelMove == 0.0f )
		{
			wdCharStat [1].text = fSpeed.ToString();
		}
		else
		{
			wdCharStat [1].text = fSpeed.ToString() + " + " + charInfos.CosInfo[loc_nCosId].IncVelMove.ToString();
            
		}
		if ( charInfos.CosInfo[loc_nCosId].IncSuperDiveDistance == 0)
		{
			wdCharStat [3].text = fItemDuration.ToString();
		}
		else
		{
			wdCharStat [3].text = fItemDuration.ToString() + " + " + charInfos.CosInfo[loc_nCosId].IncSuperDiveDistance.ToString();
		}
		
		// Power is shown as a bucket, not a raw value. For example, 105 falls in the over-99
		// bucket, so the label reads "2" and the slider gets 2 / 5 = 0.4.
		if ( fPower > 218)
		{
			wdCharStat[2].text = "4";
			fPower = 4f;
		}
		else if( fPower > 110 )
		{
			wdCharStat[2].text = "3";
			fPower = 3f;
		}
		else if( fPower > 99 )
		{
			wdCharStat[2].text = "2";
			fPower = 2f;
		}
		else
		{
			wdCharStat[2].text = "1";
			fPower = 1f;
		}
		
		// Example: HP 500 with a costume bonus of 50 gives (550 - 350) / 550 ≈ 0.36.
		m_objProgressbarHP.GetComponent<UISlider>().value = ( fMaxHP + charInfos.CosInfo[loc_nCosId].IncMaxHP - m_nMinHP ) / ( m_nMaxHP - m_nMinHP );//550
		m_objProgressbarPower.GetComponent<UISlider>().value = fPower / 5;
		// Example: speed 1000 with no bonus gives (1000 - 750) / 650 ≈ 0.38.
		m_objProgressbarSpeed.GetComponent<UISlider>().value = ( fSpeed + charInfos.CosInfo[loc_nCosId].IncVelMove - m_nMinSpeed ) / ( m_nMaxSpeed - m_nMinSpeed ); //650
		// Example: duration 8 with a costume bonus of 2 gives 10 / 20 = 0.5.
		m_objProgressbarBuff.GetComponent<UISlider>().value = ( fItemDuration + charInfos.CosInfo[loc_nCosId].IncSuperDiveDistance ) / m_nMaxItemEffect;//20
		SetCharNameLabel();
	}
	
	static public void InitLevelLabel()
	{
		wdUserLevel.text = ResManager.userData.UserLevel.ToString();
	}
	
	static public void SetBoosterLabel(byte byBoosterType)
	{
		// Stored so SetBoosterLabelAgain can redraw the same booster later.
		m_byLastBoosterType = byBoosterType;
		// The "no booster" container shows only while all four selection flags are false.
		if( !m_isStartDiveCheck && !m_isPowerUpCheck && !m_isHPUpCheck && !m_isShieldCheck) {
			notSelectBooster.SetActive(true);
			SelectBooster.SetActive(false);
		}
		else {
			notSelectBooster.SetActive(false);
			SelectBooster.SetActive(true);
		}

		// BoosterName and BoosterDesc are localization keys, translated here.
		wdBoosterName.text = Localization.instance.Get(ResManager.GetBoosterInfo(byBoosterType).BoosterName);
		wdBoosterDesc.text = Localization.instance.Get(ResManager.GetBoosterInfo(byBoosterType).BoosterDesc);
	}
	static public void SetBoosterLabelAgain()
	{
		// Values above 99, including the initial 100, mean no booster has been shown yet.
		if (m_byLastBoosterType > 99)
		{
			SelectBooster.SetActive(false);
			notSelectBooster.SetActive(true);
		}
		else
		{
			SetBoosterLabel(m_byLastBoosterType);
		}
	}

	public void KeyValueSetting()
	{
	}
	
	static public void SetCharNameLabel()
	{
		// The sprite name itself comes from the localization key "CharacterName_<id>", so it can
		// differ per language; MakePixelPerfect then resizes the widget to the sprite.
		spriteCharName.spriteName = Localization.Localize("CharacterName_" + ResManager.userData.UsingCharId);
		spriteCharName.MakePixelPerfect();
	}
	

	public static void CharIdleAnimation()
	{
		// Static callers reach the instance through the scene object named "GUIManager"; that
		// object must exist and carry this component.
		GameObject.Find ("GUIManager").GetComponent<GUIManager>().StartCharAnimationPlay();
	}
	
	public void PlayBGM(bool bPlay)
	{
		if(bPlay)
			GetComponent<AudioSource>().Play();
		else GetComponent<AudioSource>().Stop();
		
	}
	
	public void StartCharAnimationPlay()
	{
		// Started by name, so the coroutine is identified by the string "charAnimationPlay".
		StartCoroutine("charAnimationPlay");
	}
	
	IEnumerator charAnimationPlay()
	{
		int charId = ResManager.userData.UsingCharId;
		int cosId = ResManager.userData.GetUsingCosId();
		// Replays only when the character or costume changed; the clip name is built as
		// Char<id>_<cos>_Idle_HD.
		if( charId != m_charId || cosId != m_cosId )
		{
			charAnimation.Play("Char"+charId+"_"+cosId+"_Idle_HD");
			m_charId = charId;
			m_cosId = cosId;
		}
		// Waiting until the end of the frame lets the newly started clip draw before the panel,
		// hidden by the character-change handlers, becomes visible again.
		yield return new WaitForEndOfFrame();
		objAniPanel.SetActive(true);
	}
	public void LogTTT()
	{
		Debug.Log("qqqqqq");
	}
}
