/*
 * Runs the shop screen: Awake copies twelve ShopInfo entries from ResManager, finds the slot
 * labels by object name and fills them. Gold offers, entries 0 to 5, are paid for with in-game
 * cash, while cash offers, entries 6 to 11, are real-money purchases passed to the IAB manager.
 * Each purchase first sets the shared NoticeManager fields, including a g_afterYes callback that
 * holds the actual purchase, and then opens the notice.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {
	/// <summary>
	/// Indexes 0 to 5 hold the gold offers and 6 to 11 the cash offers, so cash slot N reads entry
	/// N + 6.
	/// </summary>
	public static ShopInfo[] shopInfos = new ShopInfo[12];

	// Container Shop
	public static UILabel[,] wGoldSlot = new UILabel[6,3];
	/// <summary>
	/// Rows are the six slots; in both this and wGoldSlot, column 0 is the bonus percentage label,
	/// 1 the price and 2 the amount.
	/// </summary>
	public static UILabel[,] wCashSlot = new UILabel[6,3];
	/// <summary>
	/// One discount badge per offer, in the same 0 to 11 order as shopInfos; a badge is hidden when
	/// its offer's bonus is zero.
	/// </summary>
	private static GameObject[] ContainerBonus = new GameObject[12];

	public GameObject p_wdGoldShop;
	public GameObject p_wdCashShop;
	GameObject m_objShopPanel;

	private IAB_ManagerScript iabManagerScript;
	
	void Awake()
	{
		// Shop entries come from ResManager's data, so it is read before ShopSlotInit copies them.
		if (!ResManager.bReadData)
		{
			ResManager.ReadData();
		}
		m_objShopPanel = GameObject.Find("Panel_PopUpWindow_Shop");
		// ShopSlotInit fills the arrays that SetShopLabel reads, so this order matters, and the
		// named labels must be active because GameObject.Find skips inactive objects.
		ShopSlotInit();
		SetShopLabel ();
	}

	void Start () {
		// The IAB manager is only used by the confirmation callback of TryToBuyCash.
		iabManagerScript = GameObject.Find("IAB_Manager").GetComponent <IAB_ManagerScript>();
		if(iabManagerScript == null) {
			Debug.Log("Iab Manager Script is null");
		}
	}

	public void ShopExitClick()
	{
		GUIManager.CloseRootPanel ("Shop");
	}

	public void ShopCloseAtGame()
	{
		m_objShopPanel.SetActive (false);
	}

	public void CashShopMenuClick()
	{
		p_wdCashShop.SetActive (true);
		p_wdGoldShop.SetActive (false);
	}
	
	//// GOLD SHOP ////

	public void TryToBuyGold(int nGoldSlotIdx)
	{
		// With enough cash the player is asked to confirm; otherwise a NoCash notice is shown and
		// nothing changes.
		if (ResManager.userData.UserCash >= shopInfos [nGoldSlotIdx].GoldPrice) {
			NoticeManager.g_nNoticeCode           = NoticeManager.NoticeType.AskCashUse;
			NoticeManager.g_Parameter             = shopInfos [nGoldSlotIdx].GoldPrice;
			// Runs only on a yes answer: it adds the gold, deducts the price, saves, and refreshes
			// the gold and cash labels.
			NoticeManager.g_afterYes = delegate() {
				ResManager.userData.UserGold += shopInfos [nGoldSlotIdx].GoldCount;
				ResManager.userData.UserCash -= shopInfos [nGoldSlotIdx].GoldPrice;
				ResManager.WriteSaveData ();
				
				GUIManager.InitGoldCashLabel ();
			};
			OpenNotice ();
			NoticeManager.NoticePopUpType (true);
		} else {
			NoticeManager.SetNoticeLabel (NoticeManager.NoticeType.NoCash);
			OpenNotice ();
			NoticeManager.NoticePopUpType (false);
		}
	}

	/// <summary>
	/// Buttons map one to one, so GoldShopSlot1 buys entry 0 and GoldShopSlot6 buys entry 5.
	/// </summary>
	public void GoldShopSlot1()
	{
		TryToBuyGold (0);
	}

	public void GoldShopSlot2()
	{
		TryToBuyGold (1);
	}

	public void GoldShopSlot3()
	{
		TryToBuyGold (2);
	}

	public void GoldShopSlot4()
	{
		TryToBuyGold (3);
	}

	public void GoldShopSlot5()
	{
		TryToBuyGold (4);
	}

	public void GoldShopSlot6()
	{
		TryToBuyGold (5);
	}

	public void GoldShopMenuClick()
	{
		p_wdCashShop.SetActive (false);
		p_wdGoldShop.SetActive (true);
	}


	
	//// CASH SHOP ///
	
	public void TryToBuyCash(int nCashSlotIdx)
	{
		NoticeManager.g_nNoticeCode           = NoticeManager.NoticeType.AskRealMoneyUse;
		// Adding 0.001 before truncating keeps a price stored as 2.9999998 from showing as 2
		// instead of 3.
		NoticeManager.g_Parameter             = (int)(shopInfos [nCashSlotIdx].CashPrice + 0.001f);
		NoticeManager.g_afterYes              = delegate() {
			iabManagerScript.RequestBuyingCash(nCashSlotIdx);
		};
		OpenNotice ();
		NoticeManager.NoticePopUpType (true);
	}

	// In the game scene the notice is that scene's own, not the menu's root panel.
	static void OpenNotice()
	{
		if (NoticeManager.g_noticeUse == NoticeUSE.GameScene)
			NoticeManager.g_objNoticeInGameScene.SetActive(true);
		else
			GUIManager.OpenRootPanel ("Notice");
	}
	
	public void CashShopSlot1()
	{
		// Cash slots start at entry 6, so CashShopSlot1 buys entry 6 and CashShopSlot6 buys entry
		// 11.
		TryToBuyCash (6);
	}
	
	public void CashShopSlot2()
	{
		TryToBuyCash (7);
	}
	
	public void CashShopSlot3()
	{
		TryToBuyCash (8);
	}
	
	public void CashShopSlot4()
	{
		TryToBuyCash (9);
	}
	
	public void CashShopSlot5()
	{
		TryToBuyCash (10);
	}

	public void CashShopSlot6()
	{
		TryToBuyCash (11);
	}

	public static void ShopSlotInit()
	{
		for (int i = 0; i < 12; i++)
		{
			shopInfos[i] = ResManager.GetShopInfo(i);
		}

		for (int i = 0; i < 6; i++) {
			wGoldSlot[i,0] = GameObject.Find("Label_DynamicText_Value_Gold_" + (i + 1)).GetComponent<UILabel> ();
			wGoldSlot[i,1] = GameObject.Find("Label_DynamicText_Price_Gold_" + (i + 1)).GetComponent<UILabel> ();
			wGoldSlot[i,2] = GameObject.Find("Label_DynamicText_Count_Gold_" + (i + 1)).GetComponent<UILabel> ();
			wCashSlot[i,0] = GameObject.Find("Label_DynamicText_Value_Cash_" + (i + 1)).GetComponent<UILabel> ();
			wCashSlot[i,1] = GameObject.Find("Label_DynamicText_Price_Cash_" + (i + 1)).GetComponent<UILabel> ();
			wCashSlot[i,2] = GameObject.Find("Label_DynamicText_Count_Cash_" + (i + 1)).GetComponent<UILabel> ();

			ContainerBonus[i] = GameObject.Find ("Container_Switch1_IsDiscount_Gold_" + (i + 1));
			ContainerBonus[i + 6] = GameObject.Find ("Container_Switch1_IsDiscount_Cash_" + (i + 1));
		}
	}

	public static void SetShopLabel()
	{
		for (int i = 0; i < 6; i++) 
		{
			Debug.Log(i);
			// 골드 설정
			wGoldSlot[i,0].text = ("+" + (shopInfos[i].Bonus * 100).ToString("G7") + "%");
			// A zero bonus hides the discount badge, and the amount label is filled the same way
			// in both branches.
			if (shopInfos[i].Bonus == 0) {
				ContainerBonus[i].SetActive (false);
				wGoldSlot [i,2].text = ResManager.Int2String (shopInfos [i].GoldCount);
			}
			else {
				wGoldSlot [i,2].text = ResManager.Int2String (shopInfos [i].GoldCount);
			}
			wGoldSlot[i,1].text = shopInfos[i].GoldPrice.ToString();

			// 캐쉬 설정
			wCashSlot[i,0].text = ("+" + (shopInfos[i + 6].Bonus * 100).ToString("G7") + "%");
			if (shopInfos[i + 6].Bonus == 0) {
				ContainerBonus[i+6].SetActive (false);
				wCashSlot [i,2].text = ResManager.Int2String (shopInfos [i + 6].CashCount);
			}
			else {
				wCashSlot [i,2].text = ResManager.Int2String (shopInfos [i + 6].CashCount);
			}
			wCashSlot[i,1].text = shopInfos[i + 6].CashPrice.ToString();
		}
	}
}
