/*
 * Runs the costume panel for the current character, which has four slots. Slot 0 is selected
 * directly; slots 1 to 3 must be bought with cash before they can be selected. Each frame, Update
 * reloads the character's CharInfo into static arrays and shows either the buy or the select
 * widget for each slot. Clicking an owned slot sets the costume in use, closes the panel and
 * saves. Clicking an unowned slot makes BuyCostume open either a cash-use prompt, whose g_afterYes
 * callback completes the purchase, or a notice pointing to the cash shop.
 */
using System;
using UnityEngine;

public class SelectCostumeManager : MonoBehaviour
{
	public GameObject p_wdBuyCostume2;
	public GameObject p_wdBuyCostume3;
	public GameObject p_wdBuyCostume4;

	public GameObject p_wdSelectCostume2;
	public GameObject p_wdSelectCostume3;
	public GameObject p_wdSelectCostume4;
	
	public static UILabel wdCostumePrice2;
	public static UILabel wdCostumePrice3;
	public static UILabel wdCostumePrice4;
	
	public static UILabel wdCostumeDesc2;
	public static UILabel wdCostumeDesc3;
	public static UILabel wdCostumeDesc4;

    public static exSpriteAnimation charSlot1;
    public static exSpriteAnimation charSlot2;
    public static exSpriteAnimation charSlot3;
    public static exSpriteAnimation charSlot4;

    /// <summary>
    /// These arrays are indexed by costume id 0 to 3. InitCostume never writes bHasCostume[0] or
    /// nCostumePrice[0].
    /// </summary>
    public static bool[] bHasCostume = new bool[4];

    public static byte[] byCostumeCode = new byte[4];
    public static int[] nCostumePrice = new int[4];
    public static string[] sCostumeDesc = new string[4];

	public GameObject objBuyingCostumeEffect;

    /// <summary>
    /// Update reassigns this every frame. The static helpers read it, so it must be set before
    /// InitCostume runs.
    /// </summary>
    public static CharInfo charInfos;

	// Use this for initialization
	void Start ()
	{
		// Find only returns active objects, so these labels and slots must be active at Start.
		wdCostumePrice2 = GameObject.Find("Label_DynamicText_CostumePrice_2").GetComponent<UILabel>();
		wdCostumePrice3 = GameObject.Find("Label_DynamicText_CostumePrice_3").GetComponent<UILabel>();
		wdCostumePrice4 = GameObject.Find("Label_DynamicText_CostumePrice_4").GetComponent<UILabel>();
		
		wdCostumeDesc2 = GameObject.Find("Label_DynamicText_CostumeOption_2").GetComponent<UILabel>();
		wdCostumeDesc3 = GameObject.Find("Label_DynamicText_CostumeOption_3").GetComponent<UILabel>();
		wdCostumeDesc4 = GameObject.Find("Label_DynamicText_CostumeOption_4").GetComponent<UILabel>();

        charSlot1 = GameObject.Find("Sprite_Animation_Slot_1").GetComponent<exSpriteAnimation>();
        charSlot2 = GameObject.Find("Sprite_Animation_Slot_2").GetComponent<exSpriteAnimation>();
        charSlot3 = GameObject.Find("Sprite_Animation_Slot_3").GetComponent<exSpriteAnimation>();
        charSlot4 = GameObject.Find("Sprite_Animation_Slot_4").GetComponent<exSpriteAnimation>();
	}

	void Update()
	{
        // The order matters: charInfos first, then the arrays, then the widgets. A change of
        // UsingCharId shows up on the next frame.
        charInfos = ResManager.GetCharInfo(ResManager.userData.UsingCharId);

        InitCostume();
		SetCostumeSelectBuyWidgetSituation();
	}
	
	#region UI Handling...
	public void SelectCostumeExitClick()
    {
        GUIManager.CloseRootPanel("SelectCostume");
    }
	#endregion

    public static void InitCostume()
    {
        // Indexes CosInfo 0 to 3, so each CharInfo needs at least four costume entries. Ownership
        // is read per character from userData.
        byCostumeCode[0] = charInfos.CosInfo[0].CostumeCode;
        sCostumeDesc[0] = charInfos.CosInfo[0].CharDesc;

        bHasCostume[1] = ResManager.userData.GetOwnCostume(ResManager.userData.UsingCharId, 1);
        byCostumeCode[1] = charInfos.CosInfo[1].CostumeCode;
        nCostumePrice[1] = charInfos.CosInfo[1].ReqCash;
        sCostumeDesc[1] = charInfos.CosInfo[1].CharDesc;

        bHasCostume[2] = ResManager.userData.GetOwnCostume(ResManager.userData.UsingCharId, 2);
        byCostumeCode[2] = charInfos.CosInfo[2].CostumeCode;
        nCostumePrice[2] = charInfos.CosInfo[2].ReqCash;
        sCostumeDesc[2] = charInfos.CosInfo[2].CharDesc;

        bHasCostume[3] = ResManager.userData.GetOwnCostume(ResManager.userData.UsingCharId, 3);
        byCostumeCode[3] = charInfos.CosInfo[3].CostumeCode;
        nCostumePrice[3] = charInfos.CosInfo[3].ReqCash;
        sCostumeDesc[3] = charInfos.CosInfo[3].CharDesc;
    }
	
	public void Costume1Click()
	{
		SelectCostume1();
    }

	public void Costume2Click()
	{
        // Slot N maps to costume id N-1, so the second slot checks index 1.
        if (!bHasCostume[1])
        {
            BuyCostume(1);
        }
		else
		{
			SelectCostume2();
		}
    }

	public void Costume3Click()
	{
        if (!bHasCostume[2])
        {
            BuyCostume(2);
        }
		else
		{
			SelectCostume3();
		}
	}

	public void Costume4Click()
	{
        if (!bHasCostume[3])
        {
            BuyCostume(3);
        }
		else
		{
			SelectCostume4();
		}
	}
	
	private void SelectCostume1()
	{
        ResManager.userData.SetUsingCosId(0);
        SelectCostumeExitClick();
        ResManager.WriteSaveData();
	}

    private void BuyCostumeAfterYes(int nCostumeID)
    {
    }

    private void BuyCostume(int nCostumeID)
    {
        // The comparison is >=, so 100 cash buys a costume priced 100.
        if (ResManager.userData.UserCash >= nCostumePrice[nCostumeID])
        {
            //ask use cash
            //ask labe must be located above "GoShop"
            NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.AskCashUse);
            NoticeManager.g_Parameter = nCostumePrice[nCostumeID];

            #region open yes/no popup.. by Callback
            //during popup open, CallBack can act like listener
            NoticeManager.g_afterYes = () =>
            {
                GUIManager.OpenRootPanel("SelectCostume");
                bHasCostume[nCostumeID] = true;
                ResManager.userData.SetOwnCostume(ResManager.userData.UsingCharId, nCostumeID, true);
                ResManager.userData.UserCash = ResManager.userData.UserCash - nCostumePrice[nCostumeID];
                // This runs after ownership is set, so the bought slot's select widget is active
                // before the effect is parented to it.
                SetCostumeSelectBuyWidgetSituation();
                GUIManager.InitGoldCashLabel();
                ResManager.WriteSaveData();

                //buy effect parent transform
                Transform TempParent;
                // Ids 1 to 3 map to the select widgets of slots 2 to 4. Any other id leaves the
                // parent null, which places the effect at the scene root.
                switch (nCostumeID)
                {
                    case 1:
                        TempParent = p_wdSelectCostume2.transform;
                        break;
                    case 2:
                        TempParent = p_wdSelectCostume3.transform;
                        break;
                    case 3:
                        TempParent = p_wdSelectCostume4.transform;
                        break;
                    default:
                        Debug.Log("Error costumeID");
                        TempParent = null;
                        break;
                }

                //buy effect
                //when buying costume... instantiate
                GameObject BUY_COSTUME = Instantiate(objBuyingCostumeEffect) as GameObject;
                BUY_COSTUME.SetActive(true);
                BUY_COSTUME.transform.parent = TempParent;
                BUY_COSTUME.transform.localScale = new Vector3(1, 1, 1);
                // The effect is placed 60 units above the slot's origin in local space.
                BUY_COSTUME.transform.localPosition = new Vector3(0, 60, 0);

                // BUYCHARACTER is reserved and submitted on every costume purchase, not only the
                // first.
                AchievementMan.ReserveUnlockAchievement(ResManager.ACName.BUYCHARACTER);
                AchievementMan.SubmitReserved();
            };
            #endregion
            
            // The panel is closed while the prompt is open. Only the Yes callback reopens it, so
            // in Shop mode pressing No leaves it closed.
            GUIManager.CloseRootPanel("SelectCostume");

            NoticeManager.NoticePopUpType(true);
            GUIManager.OpenRootPanel("Notice");
        }
        else
        {
            // Not enough cash: pressing Yes on this notice makes AfterClick open the cash shop and
            // close SelectCostume.
            NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.GoShop_Cash);
            GUIManager.OpenRootPanel("Notice");
            NoticeManager.NoticePopUpType(true);
            SelectCostumeExitClick();
            ResManager.WriteSaveData();
        }
    }
	
	private void SelectCostume2()
    {
        ResManager.userData.SetUsingCosId(1);
        SelectCostumeExitClick();
        ResManager.WriteSaveData();
    }

	private void SelectCostume3()
    {
        ResManager.userData.SetUsingCosId(2);
        SelectCostumeExitClick();
        ResManager.WriteSaveData();
    }
	
	private void SelectCostume4()
    {
        ResManager.userData.SetUsingCosId(3);
        SelectCostumeExitClick();
        ResManager.WriteSaveData();
    }

    public static void SetCostumeInfoLabel()
	{
		// These labels reflect nCostumePrice only after InitCostume has filled it.
		wdCostumePrice2.text = nCostumePrice[1].ToString();
		wdCostumePrice3.text = nCostumePrice[2].ToString();
		wdCostumePrice4.text = nCostumePrice[3].ToString();
	}
	
	/// <summary>
	/// Each purchasable slot shows exactly one of its two widgets: buy when the costume is not
	/// owned, select when it is.
	/// </summary>
	public void SetCostumeSelectBuyWidgetSituation()
	{
		//costume :: 1 ~ 3 check...
        if (bHasCostume[1] == true)
		{
			p_wdBuyCostume2.SetActive(false);
			p_wdSelectCostume2.SetActive(true);
		}
		else
		{
			p_wdBuyCostume2.SetActive(true);
			p_wdSelectCostume2.SetActive(false);
		}
		
		if (bHasCostume[2] == true)
		{
			p_wdBuyCostume3.SetActive(false);
			p_wdSelectCostume3.SetActive(true);
		}
		else
		{
			p_wdBuyCostume3.SetActive(true);
			p_wdSelectCostume3.SetActive(false);
		}

        if (bHasCostume[3] == true)
		{
			p_wdBuyCostume4.SetActive(false);
			p_wdSelectCostume4.SetActive(true);
		}
		else
		{
			p_wdBuyCostume4.SetActive(true);
			p_wdSelectCostume4.SetActive(false);
		}
	}

    public static void SetCostumeAnimation()
    {
        int nCharType = ResManager.userData.UsingCharId;
        // Names are built from the character id and the costume index. For example, character 2
        // with costume 1 gives "Char21_Idle_HD", and character 12 with costume 0 gives
        // "Char120_Idle_HD".
        charSlot1.Play("Char" + nCharType + "0_Idle_HD");
        charSlot2.Play("Char" + nCharType + "1_Idle_HD");
        charSlot3.Play("Char" + nCharType + "2_Idle_HD");
        charSlot4.Play("Char" + nCharType + "3_Idle_HD");
    }
}
