/*
 * Drives one shared notice popup through static state: a notice code, an int parameter and a
 * g_afterYes callback, which other panels set before opening the Notice panel. Awake caches the
 * yes/no container, the OK container and the message label. Update rewrites the label from the
 * current code every frame. The Yes button passes the code to AfterClick, which opens a shop, buys
 * the current character, opens the market page, quits through the configured SDK, or runs
 * g_afterYes for purchase prompts. The noticeUse setting decides whether closing goes through
 * GUIManager or hides the in-game panel.
 */
using UnityEngine;

public class NoticeManager : MonoBehaviour
{
	/// <summary>
	/// The three Ask values format g_Parameter into fixed text. GoShop_Gold, GoShop_Cash, NoCash,
	/// NoHaveCharacterPlay, RateApp and Quit set a localization key instead.
	/// </summary>
	public enum NoticeType
	{
		Nothing,
		GoShop_Gold,
		GoShop_Cash,
		NoCash,
        NoHaveCharacterPlay,
        RateApp,
        AskGoldUse,
        AskCashUse,
        AskRealMoneyUse,
        Quit,
	}

	public static GameObject g_objConfirm = null;

	public static NoticeType g_nNoticeCode;

	public static GameObject g_uiNoticeLabel = null;

	public static GameObject g_objYesNo = null;

	/// <summary>
	/// This is the amount shown in the Ask texts. Update re-formats the text every frame, so it may
	/// be set after SetNoticeLabel within the same call.
	/// </summary>
	public static int g_Parameter;

	void Awake()
	{
        g_objYesNo = GameObject.Find("Container_Switch1_YesOrNo");
		g_objConfirm = GameObject.Find("Container_Switch1_OK");

		g_uiNoticeLabel = GameObject.Find("Label_DynamicText_Notice_Message");

        // The instance setting is copied into a static field so that static AfterClick can choose
        // a close path. The last Awake to run wins.
        g_noticeUse = noticeUse;
        if (noticeUse == NoticeUSE.GameScene)
        {
            g_objNoticeInGameScene = GameObject.Find("Panel_PopUpWindow_Notice");
        }
    }

    public delegate void Callback();
    /// <summary>
    /// This is a single slot, and AfterClick invokes it without a null check. It must therefore be
    /// set before any Ask notice is confirmed.
    /// </summary>
    public static Callback g_afterYes;

    public static NoticeUSE g_noticeUse;
    public NoticeUSE noticeUse;

    public static GameObject g_objNoticeInGameScene;

    void Update()
    {
        // Reapplying every frame keeps the text in step with g_nNoticeCode and g_Parameter even
        // when callers change them after opening the popup.
        SetNoticeLabel(g_nNoticeCode);
    }

    #region UI Handling...

    public void NoticeNoClick()
    {
        // Only Shop mode closes through GUIManager. Every other mode hides g_objNoticeInGameScene,
        // which Awake assigns only in GameScene mode.
        if (g_noticeUse == NoticeUSE.Shop)
        {
            GUIManager.CloseRootPanel("Notice");
        }
        else
        {
            g_objNoticeInGameScene.SetActive(false);
        }
    }
    
    public void NoticeYesClick()
    {
        AfterClick(g_nNoticeCode);
    }

    /// <summary>
    /// The OK button closes the popup exactly like No.
    /// </summary>
    public void NoticeConfirmClick()
    {
        NoticeNoClick();
    }

    public void NoticeExitClick()
    {
        GUIManager.CloseRootPanel("Notice");
    }
    #endregion

    public static void SetNoticeLabel(NoticeType nt)
    {
        // Storing the code makes Update keep reapplying it on every later frame.
        g_nNoticeCode = nt;

        switch (nt)
        {
            case NoticeType.Nothing:
                break;
            case NoticeType.GoShop_Gold:
                g_uiNoticeLabel.GetComponent<UILocalize>().key = "Notice_GoShop_Gold";
                // Only GoShop_Gold also writes the localized text immediately. The other key cases
                // change just the UILocalize key.
                g_uiNoticeLabel.GetComponent<UILabel>().text = Localization.Localize("Notice_GoShop_Gold");
                break;
            case NoticeType.GoShop_Cash:
                g_uiNoticeLabel.GetComponent<UILocalize>().key = "Notice_GoShop_Cash";
                break;
            case NoticeType.NoCash:
                g_uiNoticeLabel.GetComponent<UILocalize>().key = "Notice_NoCash";
                break;
            case NoticeType.NoHaveCharacterPlay:
                g_uiNoticeLabel.GetComponent<UILocalize>().key = "Notice_NoHaveCharacterPlay";
                break;
            case NoticeType.Quit:
                g_uiNoticeLabel.GetComponent<UILocalize>().key = "Notice_Quit";
                break;
            case NoticeType.RateApp:
                g_uiNoticeLabel.GetComponent<UILocalize>().key = "Notice_GameReviewGuide";
                break;
            case NoticeType.AskCashUse:
                // {0} takes g_Parameter, so a value of 300 appears as that number in the message.
                g_uiNoticeLabel.GetComponent<UILabel>().text = string.Format("你要购买吗？\n需要{0}点券！", g_Parameter);
                break;
            case NoticeType.AskGoldUse:
                g_uiNoticeLabel.GetComponent<UILabel>().text = string.Format("你要购买吗？\n需要{0}金币！", g_Parameter);
                break;
            case NoticeType.AskRealMoneyUse:
                g_uiNoticeLabel.GetComponent<UILabel>().text = string.Format("你要购买吗？\n需要{0}元！", g_Parameter);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// true shows the yes/no buttons and hides OK. false does the reverse.
    /// </summary>
    public static void NoticePopUpType(bool bIsYesNo)
    {
        if (bIsYesNo)
        {
            //yes or no popup (don't touch!!)
            g_objYesNo.SetActive(true);
            g_objConfirm.SetActive(false);
        }
        else
        {
            //OK popup (don't touch!!)
            g_objYesNo.SetActive(false);
            g_objConfirm.SetActive(true);
        }
    }

    public static void AfterClick(NoticeType nt)
    {
        switch (nt)
        {
            case NoticeType.GoShop_Gold:
                GUIManager.OpenRootPanel("Shop");
                // The Shop panel is opened before ShopManager is asked to switch tabs.
                // DontRequireReceiver avoids an error if no component on it has the method.
                GameObject.Find("ShopManager").SendMessage("GoldShopMenuClick", SendMessageOptions.DontRequireReceiver);
                GUIManager.CloseRootPanel("Notice");
                break;
            case NoticeType.GoShop_Cash:
                GUIManager.OpenRootPanel("Shop");
                GUIManager.CloseRootPanel("SelectCostume");
                GameObject.Find("ShopManager").SendMessage("CashShopMenuClick", SendMessageOptions.DontRequireReceiver);
                GUIManager.CloseRootPanel("Notice");
                break;
            case NoticeType.NoHaveCharacterPlay:
                //check gold and buy
                if (ResManager.userData.UserGold >= ResManager.GetCharInfo(ResManager.userData.UsingCharId).ReqGold)
                {
                    ResManager.userData.SetOwnCostume(ResManager.userData.UsingCharId, 0, true);
                    ResManager.userData.UserGold = ResManager.userData.UserGold - ResManager.GetCharInfo(ResManager.userData.UsingCharId).ReqGold;

                    ResManager.WriteSaveData();

                    GameObject.Find("NoticeManager").GetComponent<NoticeManager>().NoticeExitClick();
                }
                else
                {
                    // The same popup switches in place to the gold-shop prompt, so pressing Yes
                    // again reaches the GoShop_Gold case.
                    SetNoticeLabel(NoticeType.GoShop_Gold);
                    NoticePopUpType(true);
                }
                break;
            case NoticeType.RateApp:
                // The play counter is set to -1 and saved before the market URL opens.
                ResManager.userData.LastRateAppGamePlayCnt = -1;
                ResManager.WriteSaveData();

                //close notice
                GUIManager.CloseRootPanel("Notice");

                Application.OpenURL(GameConfig.GetMarketURL());
                break;

            case NoticeType.Quit:
                // Quitting depends on GameConfig.sdkType. Any SDK type other than these three does
                // nothing.
                if (GameConfig.sdkType == SDKType.Google)
                {
                    Application.Quit();
                }
                else if (GameConfig.sdkType == SDKType.HeYouXi)
                {
                    CmBillingAndroid.Instance.ExitWithUI();                  
                }
                else if (GameConfig.sdkType == SDKType.AiYouXi)
                {
                    AiYouXiBilling.Instance.ExitWithUI();
                }
                break;

            case NoticeType.AskGoldUse:
            case NoticeType.AskCashUse:
            case NoticeType.AskRealMoneyUse:
                // The callback runs before the popup closes. With a noticeUse that is neither Shop
                // nor GameScene, the popup stays open.
                g_afterYes();
                if (g_noticeUse == NoticeUSE.Shop)
                {
                    GUIManager.CloseRootPanel("Notice");
                }
                else if (g_noticeUse == NoticeUSE.GameScene)
                {
                    g_objNoticeInGameScene.SetActive(false);
                }
                break;
        }
    }
}
