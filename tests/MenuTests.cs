// Every job of the menu, started as the host starts it and tried as a new user would.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Confirms whatever notice is open; most purchases below happen only after it.
	/// </summary>
	private static void Yes()
	{
		Run("tap NoticeManager NoticeYesClick");
	}

	[Fact]
	public void SplashShowsItsLogosInTurnThenTheMenu()
	{
		// Each logo shows for about a second in turn, and the menu loads 0.3 seconds after the
		// last.
		Load("Scene_Splash");
		Assert.True(Active("Sprite_Logo1"));
		Run("wait 1");
		Assert.True(Active("Sprite_Logo2"));
		Assert.False(Active("Sprite_Logo1"));
		Run("wait 1");
		Assert.True(Active("Sprite_Logo3"));
		Run("wait 1");
		Assert.True(Active("Sprite_Logo4"));
		Run("wait 0.3");
		Assert.Equal("Scene_MainUI", Application.loadedLevelName);
	}

	[Fact]
	public void FirstStartShowsTheTitleThenTheFreshSaveAndKeepsIt()
	{
		Load("Scene_MainUI");
		// A first start shows the title over the menu and no free guide. Tapping it reveals the
		// starting save: 8,000 gold, 20 cash, level 1, no best score, and 400 HP and 2 power for
		// character 0.
		Assert.True(Active("Panel_Title"));
		Assert.False(Active("Panel_Tutorial_FreeGuide"));
		Run("tap GUIManager OnClickTitlePage");
		Assert.False(Active("Panel_Title"));
		Assert.Equal("8,000", Text("Label_DynamicText_Price_Gold"));
		Assert.Equal("20", Text("Label_DynamicText_Price_Cash"));
		Assert.Equal("1", Text("Label_DyamicText_Level"));
		Assert.Equal("0", Text("Label_DynamicText_BestScore"));
		Assert.Equal("400", Text("Label_DynamicText_Value_HP"));
		Assert.Equal("2", Text("Label_DynamicText_Value_Power"));
		Assert.Equal("CharName0_US", Get<UISprite>("Sprite_Text_CharacterName").spriteName);
		// The HP bar is compared to three decimal places, so 50/550 is about 0.091.
		Assert.Equal(50 / 550f, Get<UISlider>("Container_ProgressBar_CharacterInfo_HP").value, 3);

		// Character 1, chosen before Restart, is still shown after it, so the choice is saved.
		Run("tap GUIManager CharacterChangeRight");
		Restart();
		Menu();
		Assert.Equal("CharName1_US", Get<UISprite>("Sprite_Text_CharacterName").spriteName);
	}

	[Fact]
	public void CharactersWrapAndAreBoughtWithGold()
	{
		Menu();
		// With two characters the choice wraps: left from 0 gives 1, and right from 1 gives 0.
		Run("tap GUIManager CharacterChangeLeft");
		Assert.Equal(1, Save.UsingCharId);
		Run("tap GUIManager CharacterChangeRight");
		Assert.Equal(0, Save.UsingCharId);
		// Character 1 is not owned at first and costs 5,000 gold.
		Run("tap GUIManager CharacterChangeRight");
		Assert.True(Active("Container_Switch1_NonOwnCostume"));
		Assert.Equal("5,000", Text("Label_DynamicText_Character_Price"));

		// With 4000 gold the purchase is refused, and Yes opens the shop on its gold tab instead.
		Save.UserGold = 4000;
		Run("tap GUIManager EnterSelectCostumePopUp");
		Assert.Equal("Not enough gold. Go to the shop?", Text("Label_DynamicText_Notice_Message"));
		Yes();
		Assert.False(Active("Panel_PopUpWindow_Notice"));
		Assert.True(Active("Container_GoldShop"));
		Assert.False(Active("Container_CashShop"));
		Run("tap ShopManager ShopExitClick");

		Save.UserGold = 8000;
		// With 8000 gold the notice names the 5000 price. Yes leaves 3000 gold, marks costume 0 of
		// character 1 as owned and plays a purchase effect that is gone within 1.1 seconds.
		Run("tap GUIManager EnterSelectCostumePopUp");
		Assert.Contains("5000", Text("Label_DynamicText_Notice_Message"));
		Yes();
		Assert.Equal(3000, Save.UserGold);
		Assert.True(Save.GetOwnCostume(1, 0));
		Assert.True(Active("Container_Switch1_OwnCostume"));
		Assert.True(Active("Effect_BuyingCharacter"));
		Run("wait 1.1");
		Assert.False(Active("Effect_BuyingCharacter"));
	}

	[Fact]
	public void CostumesAreSelectedOrBoughtWithCash()
	{
		Menu();
		Run("tap GUIManager EnterSelectCostumePopUp");
		Assert.True(Active("Panel_PopUpWindow_SelectCostume"));
		// Costume 1 is owned from the start, so tapping it just selects it and closes the popup.
		Run("tap SelectCostumeManager Costume1Click");
		Assert.False(Active("Panel_PopUpWindow_SelectCostume"));
		Assert.Equal(0, Save.GetUsingCosId());

		Run("tap GUIManager EnterSelectCostumePopUp");
		// Costume 2 is not owned, so the tap closes the popup for a notice and Yes spends 10 of
		// the 20 cash. Tapping it again selects it, and the menu shows its 30 HP bonus on top of
		// 400.
		Run("tap SelectCostumeManager Costume2Click");
		Assert.False(Active("Panel_PopUpWindow_SelectCostume"));
		Yes();
		Assert.Equal(10, Save.UserCash);
		Assert.True(Save.GetOwnCostume(0, 1));
		Assert.True(Active("Container_Switch1_SelectCostume2"));
		Assert.True(Active("Effect_BuyingCostume"));
		Run("tap SelectCostumeManager Costume2Click");
		Assert.Equal(1, Save.GetUsingCosId());
		Assert.Equal("400 + 30", Text("Label_DynamicText_Value_HP"));

		Run("tap GUIManager EnterSelectCostumePopUp");
		// Costume 4 costs more than the 10 cash left, so the notice offers the cash shop and
		// nothing is bought.
		Run("tap SelectCostumeManager Costume4Click");
		Assert.Equal("Not enough cash. Go to the shop?", Text("Label_DynamicText_Notice_Message"));
		Yes();
		Assert.True(Active("Container_CashShop"));
		Assert.False(Active("Container_GoldShop"));
		Assert.False(Save.GetOwnCostume(0, 3));
	}

	[Fact]
	public void LevelUpSpendsGoldUpToTheMaxLevel()
	{
		Menu();
		Run("tap GUIManager EnterLevelUpPopUp");
		// Level-up costs 500 gold at level 1 and 750 at level 2, so one level leaves 8000 - 500 =
		// 7500.
		Assert.Equal("500", Text("Label_DynamicText_LevelUp_Price"));
		Run("tap LevelUpManager LevelUpButtonClick");
		Yes();
		Assert.Equal(2, Save.UserLevel);
		Assert.Equal(7500, Save.UserGold);
		Assert.Equal("2", Text("Label_DynamicText_CurrentLevel"));
		Assert.Equal("750", Text("Label_DynamicText_LevelUp_Price"));
		Assert.True(Active("Effect_LevelUp"));

		// From level 49, one more step reaches the maximum of 50. It swaps the price for the
		// max-level display and records the LEVEL50 achievement.
		Save.UserLevel = 49;
		Save.UserGold = 20000;
		Run("tap LevelUpManager LevelUpButtonClick");
		Yes();
		Assert.Equal(50, Save.UserLevel);
		Assert.True(Active("Container_Switch1_MaxLevel"));
		Assert.False(Active("Container_Switch1_NoMaxLevel"));
		Assert.True(Save.DidAchievement[(int)ResManager.ACName.LEVEL50]);

		// 100 gold is short of the 500 price, so the popup closes and the notice offers the gold
		// shop. The level stays at 1.
		Save.UserLevel = 1;
		Save.UserGold = 100;
		Run("tap LevelUpManager LevelUpButtonClick");
		Assert.False(Active("Panel_PopUpWindow_LevelUp"));
		Yes();
		Assert.True(Active("Container_GoldShop"));
		Assert.Equal(1, Save.UserLevel);
	}

	[Fact]
	public void BoostersAreBoughtRefundedAndRefundedWhenUnused()
	{
		Menu();
		// aClick and aName are ordered by booster id 0 to 3, matching GetBoosterInfo(i).
		string[] aClick = { "PowerUpClick", "StartDiveClick", "ShieldClick", "HpUpClick" };
		string[] aName = { "PowerUp", "StartDive", "Shield", "HPUp" };
		for (int i = 0; i < 4; ++i)
		{
			int nPrice = ResManager.GetBoosterInfo(i).ReqBoosterGold;
			// The first tap buys after the notice. The price leaves the save, and the booster's On
			// switch, localised name and description show, with a floating gold label reading
			// minus the price. The second tap refunds without asking.
			Run("tap GUIManager " + aClick[i]);
			Yes();
			Assert.Equal(8000 - nPrice, Save.UserGold);
			Assert.True(Save.BoosterVal[i]);
			Assert.True(Active("Container_Switch1_" + aName[i] + "On"));
			Assert.Equal(Localization.Localize(ResManager.GetBoosterInfo(i).BoosterName), GUIManager.wdBoosterName.text);
			Assert.Equal(Localization.Localize(ResManager.GetBoosterInfo(i).BoosterDesc), GUIManager.wdBoosterDesc.text);
			Assert.Contains(Object.FindObjectsOfType<UILabel>(), l => l.name == "Label_ChangeProcess_Gold" && l.text == "-" + nPrice);
			Run("tap GUIManager " + aClick[i]);
			Assert.Equal(8000, Save.UserGold);
			Assert.True(Active("Container_Switch1_" + aName[i] + "Off"));
		}
		Assert.True(Active("Container_Switch1_NoSelectBooster"));

		// StartDive costs 1500 here. Reopening the menu with it bought but no round played gives
		// the gold back and turns it off.
		Run("tap GUIManager StartDiveClick");
		Yes();
		Assert.Equal(6500, Save.UserGold);
		Menu();
		Assert.Equal(8000, Save.UserGold);
		Assert.False(Save.BoosterVal[1]);
		Assert.True(Active("Container_Switch1_StartDiveOff"));
	}

	[Fact]
	public void ShopSellsGoldForCashAndAsksMoneyForCash()
	{
		Menu();
		Run("tap GUIManager EnterGoldShop");
		// Gold slot 1 trades 5 cash for 1,000 gold with no discount, so the save goes to 9000 gold
		// and 15 cash, and the menu's gold label follows.
		Assert.Equal("5", Text("Label_DynamicText_Price_Gold_1"));
		Assert.Equal("1,000", Text("Label_DynamicText_Count_Gold_1"));
		Assert.False(Active("Container_Switch1_IsDiscount_Gold_1"));
		Assert.Equal("+30%", Text("Label_DynamicText_Value_Gold_4"));
		Run("tap ShopManager GoldShopSlot1");
		Yes();
		Assert.Equal(9000, Save.UserGold);
		Assert.Equal(15, Save.UserCash);
		Assert.Equal("9,000", Text("Label_DynamicText_Price_Gold"));

		// Slot 4 costs more than 15 cash, so the notice has only an OK button and nothing is
		// spent.
		Run("tap ShopManager GoldShopSlot4");
		Assert.Equal("Not enough cash.", Text("Label_DynamicText_Notice_Message"));
		Assert.True(Active("Container_Switch1_OK"));
		Assert.False(Active("Container_Switch1_YesOrNo"));
		Run("tap NoticeManager NoticeConfirmClick");
		Assert.False(Active("Panel_PopUpWindow_Notice"));
		Assert.Equal(15, Save.UserCash);

		Run("tap ShopManager CashShopMenuClick");
		Assert.True(Active("Container_CashShop"));
		Assert.False(Active("Container_GoldShop"));
		// Cash slot 1 asks for money, with its price in the message. Billing does not report
		// payment, so cash stays at 15.
		Run("tap ShopManager CashShopSlot1");
		Assert.Contains("2", Text("Label_DynamicText_Notice_Message"));
		Yes();
		Assert.Equal(15, Save.UserCash);
		Run("tap ShopManager GoldShopMenuClick");
		Assert.True(Active("Container_GoldShop"));
		Run("tap ShopManager ShopExitClick");
		Assert.False(Active("Panel_PopUpWindow_Shop"));
	}

	[Fact]
	public void SettingsAreSavedAndShownAgain()
	{
		Menu();
		Run("tap GUIManager EnterSettingPopUp");
		// Left-hand control, music off and effects off take hold at once: the menu's music source
		// stops and button sounds drop to volume 0.
		Run("tap SettingManager SettingGameCtrlLeftClick");
		Run("tap SettingManager SettingBGMOffClick");
		Run("tap SettingManager SettingSFXOffClick");
		Assert.True(Save.LeftControl && !Save.RightControl);
		Assert.False(Get<AudioSource>("GUIManager").isPlaying);
		UIPlaySound sound = Get<UIPlaySound>("Container_Button_Booster_PowerUp");
		Assert.Equal(0f, sound.volume);
		Run("tap SettingManager SwitchSelectLanguage");
		Assert.True(Active("Panel_PopUpWindow_Setting_LanguageChange"));
		Run("tap SettingManager SwitchSelectLanguage");
		Assert.False(Active("Panel_PopUpWindow_Setting_LanguageChange"));

		// After Restart the saved settings are shown in the popup and applied again on load.
		Restart();
		Menu();
		Run("tap GUIManager EnterSettingPopUp");
		Assert.True(Active("Container_Switch1_CtrlLeft"));
		Assert.False(Active("Container_Switch1_CtrlBoth"));
		Assert.True(Active("Container_Switch1_BGMOff"));
		Assert.True(Active("Container_Switch1_SFXOff"));
		Assert.False(Get<AudioSource>("GUIManager").isPlaying);
		Assert.Equal(0f, Get<UIPlaySound>("Container_Button_Booster_PowerUp").volume);

		// Switching to right-hand control with music and effects back on restores playing music
		// and full button volume.
		Run("tap SettingManager SettingGameCtrlRightClick");
		Run("tap SettingManager SettingBGMOnClick");
		Run("tap SettingManager SettingSFXOnClick");
		Assert.True(Save.RightControl && !Save.LeftControl && Save.PlayBGMSound && Save.PlayEffectSound);
		Assert.True(Get<AudioSource>("GUIManager").isPlaying);
		Assert.Equal(1f, Get<UIPlaySound>("Container_Button_Booster_PowerUp").volume);
	}

	[Fact]
	public void EachLanguageButtonSwitchesLanguageFontsAndBoosterTexts()
	{
		Menu();
		Run("tap GUIManager EnterSettingPopUp");
		Run("tap SettingManager SwitchSelectLanguage");
		// The booster name is taken before any switch, so the test treats the starting language as
		// US; every other language must change it.
		string strUsName = GUIManager.wdBoosterName.text;
		foreach (string strCode in new[] { "KR", "US", "JP", "BR", "FR", "GR", "HD", "ID", "RU", "SCN", "TCN", "SP", "AR" })
		{
			// Each of the 13 buttons sets the current language, gives Label_Language the font
			// named for its code and localises the shown booster name again.
			Run("tap Panel_PopUpWindow_Setting_LanguageChange ChangeLanguage_" + strCode);
			Assert.Equal(strCode, Localization.instance.currentLanguage);
			Assert.Equal("Font_" + strCode, Get<UILabel>("Label_Language").trueTypeFont.name);
			Assert.Equal(Localization.Localize("Booster_PowerUp_Name"), GUIManager.wdBoosterName.text);
			Assert.True(strCode == "US" || GUIManager.wdBoosterName.text != strUsName);
		}
	}

	[Fact]
	public void AboutOpensAndClosesAndMoreGamesAsksTheSdk()
	{
		Menu();
		// The About panel is picked from p_pnAbout by the configured SDK type.
		string strAbout = GUIManager.p_pnAbout[(int)GameConfig.sdkType].name;
		Run("tap GUIManager EnterAbout");
		Assert.True(Active(strAbout));
		Run("tap GUIManager CloseAbout");
		Assert.False(Active(strAbout));

		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter errOld = System.Console.Error;
		// Debug.Log in this build writes to Console.Error, so redirecting it captures what
		// EnterMoreGames logs. The old writer is put back before asserting, so a failure does not
		// leave output captured.
		System.Console.SetError(log);
		Run("tap GUIManager EnterMoreGames");
		System.Console.SetError(errOld);
		Assert.Contains("more games asked", log.ToString());
	}

	[Fact]
	public void BackKeyClosesTheTopPanelAndQuitsFromTheBareMenu()
	{
		Menu();
		foreach (string strOpen in new[] { "EnterSettingPopUp", "EnterGoldShop", "EnterLevelUpPopUp", "EnterSelectCostumePopUp", "PowerUpClick" })
		{
			// For each popup, the names of the panels found must differ after opening it and match
			// the earlier list after one Escape, so Escape closes exactly that popup.
			string[] aBefore = Object.FindObjectsOfType<UIPanel>().Select(p => p.name).ToArray();
			Run("tap GUIManager " + strOpen);
			Assert.NotEqual(aBefore, Object.FindObjectsOfType<UIPanel>().Select(p => p.name).ToArray());
			Run("key Escape");
			Assert.Equal(aBefore, Object.FindObjectsOfType<UIPanel>().Select(p => p.name).ToArray());
		}
		Run("tap GUIManager EnterSettingPopUp");
		// With the language popup open over settings, Escape closes only the top one.
		Run("tap SettingManager SwitchSelectLanguage");
		Run("key Escape");
		Assert.False(Active("Panel_PopUpWindow_Setting_LanguageChange"));
		Assert.True(Active("Panel_PopUpWindow_Setting"));
		Run("key Escape");
		Assert.False(Active("Panel_PopUpWindow_Setting"));
		// The level-up guide is opened directly, and Escape closes it too.
		Get<TutorialManager>("TutorialManager").OpenTutorial(TutorialManager.Tutorial_Type.LevelUp);
		Run("key Escape");
		Assert.False(Active("Panel_Tutorial_LevelUpGuide"));

		// With no panel left, Escape asks to quit, and only Yes sets Engine.IsQuit.
		Run("key Escape");
		Assert.Equal("Quit the game?", Text("Label_DynamicText_Notice_Message"));
		Assert.False(Engine.IsQuit);
		Yes();
		Assert.True(Engine.IsQuit);
	}

	[Fact]
	public void GuidesAfterRoundsShowOnceEach()
	{
		Menu();
		// Each play count is written to the save before the menu reloads. Counts 1, 3 and 7 bring
		// the booster, level-up and costume guides in turn.
		Save.GamePlayCnt = 1;
		ResManager.WriteSaveData();
		Menu();
		Assert.True(Active("Panel_Tutorial_BoosterUseGuide"));
		Run("tap TutorialManager CloseTutorial");
		Assert.False(Active("Panel_Tutorial_BoosterUseGuide"));

		Save.GamePlayCnt = 3;
		ResManager.WriteSaveData();
		Menu();
		Assert.True(Active("Panel_Tutorial_LevelUpGuide"));
		Run("tap TutorialManager CloseTutorial");

		Save.GamePlayCnt = 7;
		ResManager.WriteSaveData();
		Menu();
		Assert.True(Active("Panel_Tutorial_CostumeGuide"));
		Run("tap TutorialManager CloseTutorial");
		Assert.False(Active("Panel_Tutorial_CostumeGuide"));

		// Reloading once more at count 7 shows no tutorial panel, so a closed guide does not show
		// again.
		Menu();
		Assert.DoesNotContain(Object.FindObjectsOfType<UIPanel>(), p => p.name.StartsWith("Panel_Tutorial"));
	}

	[Fact]
	public void GameStartsWithTheCostumeOwnedOrOffersTheCharacter()
	{
		Menu();
		// Starting with unowned character 1 stays on the menu and offers it for 5000. After Yes,
		// the next GameStart loads the game scene and counts one play.
		Run("tap GUIManager CharacterChangeRight");
		Run("tap GUIManager GameStart");
		Assert.Equal("Scene_MainUI", Application.loadedLevelName);
		Assert.Equal("You don't own this character. Buy it?", Text("Label_DynamicText_Notice_Message"));
		Yes();
		Assert.False(Active("Panel_PopUpWindow_Notice"));
		Assert.Equal(3000, Save.UserGold);
		Assert.True(Save.GetOwnCostume(1, 0));

		Run("tap GUIManager GameStart");
		Assert.Equal("Scene_Game", Application.loadedLevelName);
		Assert.Equal(1, Save.GamePlayCnt);
	}
}
