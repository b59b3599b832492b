/*
 * Runs the continue-after-death panel. While Player.g_bIsDie is set, it counts down a 10 s window,
 * shows remaining continues as hearts and prices the next continue by how many remain. Continuing
 * opens the shop when cash is short. Otherwise it opens a confirmation notice whose yes-callback
 * charges cash, revives the player and clears boosters. Running out of time or lives sends play to
 * the result panel.
 */
using UnityEngine;

public class ReplayMan : MonoBehaviour 
{
	GameObject m_objShopPanel;
	GameObject m_objTimeHeart;
	GameObject m_objRemainHeart1;
	GameObject m_objRemainHeart2;
	
	UILabel m_lblCostPrice;
	UILabel m_lblCountDown;
	
	int m_nRemainLife;
	int m_nReqMoney;
	float m_fRemainTime;
	bool charDie;
	
	void Start () 
	{

		// Lives start at 3 each time this component starts, that is, once per scene load, not once
		// per death.
		m_nRemainLife = 3;
		m_fRemainTime = 10;
		m_objShopPanel = GameObject.Find("Panel_PopUpWindow_Shop");
		m_objTimeHeart = GameObject.Find("Sprite_Image_CurrentHeart");
		m_objRemainHeart1 = GameObject.Find("Sprite_Image_RemainHeart1");
		m_objRemainHeart2 = GameObject.Find("Sprite_Image_RemainHeart2");
		m_lblCostPrice = GameObject.Find("Label_DynamicText_CostPrice").GetComponent<UILabel>();
		m_lblCountDown = GameObject.Find("Label_DynamicText_CountDown").GetComponent<UILabel>();

		m_objShopPanel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		charDie = Player.g_bIsDie;


		if(charDie == false)
			return;

		SetHeartSprite();
		SetLabel();
		HaveShortageMoney();


		// Checked every frame while dead. ExitReplayPanel clears g_bIsDie, so Update stops after
		// one exit.
		if(m_fRemainTime < 0 || m_nRemainLife <= 0 ) {
			ExitReplayPanel();
		}
		
	}
	
	void HaveShortageMoney()
	{
		// Price rises as continues are used: 3 left costs 10, 2 costs 20, 1 costs 30. Any other
		// count leaves the previous price.
		switch(m_nRemainLife)
		{
		case 3:
			m_nReqMoney = 10;
			break;
		case 2:
			m_nReqMoney = 20;
			break;
		case 1:
			m_nReqMoney = 30;
			break;
		default:
			Debug.Log("ReplayMan(HaveShortageMoney) NeedDebug");
			break;
		}
	}
	
	public void ContinuePlay()
	{
		
		int nUserCash = ResManager.userData.UserCash;
		if(nUserCash < m_nReqMoney)
		{
			m_objShopPanel.SetActive(true);
			GameObject.Find("ShopManager").SendMessage("CashShopMenuClick", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			NoticeManager.g_nNoticeCode = NoticeManager.NoticeType.AskCashUse;
			NoticeManager.g_Parameter = m_nReqMoney;
			// Runs only if the player confirms the notice, so every state change inside is
			// deferred until then.
			NoticeManager.g_afterYes = () => 
			{
				ResManager.userData.UserCash -= m_nReqMoney;
				// Losing a life and resetting the timer here means the next death starts a fresh
				// 10 s window at a higher price.
				m_nRemainLife--;
				m_fRemainTime = 10;
				ResManager.WriteSaveData();
				
				AchievementMan.ReserveUnlockAchievement(ResManager.ACName.CONTINUEPLAY);
				
				GameMan.SwitchPanelType("Replay", false);
				GameMan.SwitchPanelType("Game", true);
				// Cleared before ReplayGame so this component's Update stops driving the panel.
				Player.g_bIsDie = false;
				GameMan.m_player.ReplayGame();	

				// Boosters are used up by a continue, so every slot flag and the derived
				// Data.Booster values are cleared.
				for(int i = 0; i < ResConstants.g_nBoosterMaxCount; i++)
				{
					ResManager.userData.BoosterVal[i] = false;
				}
				Data.Booster.Clear();
				
				return;
			};
			NoticeManager.g_objNoticeInGameScene.SetActive(true);
			NoticeManager.NoticePopUpType(true);
		}
	}
	
	
	// Exit Replay Panel
	public void ExitReplayPanel()
	{
		
		GameMan.SwitchPanelType("Result", true);
		GameMan.SwitchPanelType("Replay", false);
		Player.g_bIsDie = false;

		for(int i = 0; i < ResConstants.g_nBoosterMaxCount; i++)
		{
			ResManager.userData.BoosterVal[i] = false;
		}
		Data.Booster.Clear();
	}
	
	void SetLabel()
	{
		m_lblCostPrice.text = m_nReqMoney.ToString();
		m_lblCountDown.text = ((int)m_fRemainTime).ToString();
		// Maps remaining time to the fill amount: 10 s gives 0.9 and 1 s gives 0, so the heart is
		// empty while the label still shows 1.
		m_objTimeHeart.GetComponent<UISprite>().fillAmount = (m_fRemainTime - 1) / 10;
		
		// The countdown pauses while the shop or the notice popup is open.
		if ( m_objShopPanel.activeInHierarchy == true || NoticeManager.g_objNoticeInGameScene.activeInHierarchy == true) 
		{
		} 
		else
		{			
			m_fRemainTime -= Time.deltaTime;
		}

		
		
	}
	
	void SetHeartSprite()
	{
		// Hearts show continues left: 2 hides the second heart and 1 hides both. Any other value,
		// including 3, shows both.
		switch(m_nRemainLife)
		{
		case 2:
			m_objRemainHeart2.SetActive(false);
			m_objRemainHeart1.SetActive(true);
			break;
		case 1:
			m_objRemainHeart2.SetActive(false);
			m_objRemainHeart1.SetActive(false);
			break;
		default:
			m_objRemainHeart2.SetActive(true);
			m_objRemainHeart1.SetActive(true);
			break;
		}
	}
	
}
