// The game scene's panels: guide, pads, pause, continue, result, premium and the back key.
using UnityEngine;
using Xunit;

/// <summary>
/// Run takes one scripted step, such as "tap &lt;object&gt; &lt;handler&gt;", "key
/// &lt;KeyCode&gt;", "wait &lt;seconds&gt;" or "pause".
/// </summary>
public class GameSceneTests : RoundPlay
{
	[Fact]
	public void FirstGameShowsTheGuideAndLaterGamesStartAtOnce()
	{
		Menu();
		Run("tap GUIManager GameStart");
		// On a first game, GameStart only opens the guide; the character is not set up until the
		// guide is agreed to.
		Assert.True(Active("Panel_GameGuide"));
		Assert.False(Active("PanelGame"));
		Assert.False(Girl.IsInit());
		Run("tap TutorialMan GameStartAgree");
		Assert.False(Active("Panel_GameGuide"));
		Assert.True(Active("PanelGame"));
		Assert.True(Girl.IsInit());

		// After Restart the first-game flag has been saved as false, so GameStart goes straight
		// into the round.
		Restart();
		Menu();
		Assert.False(Save.IsFirstGame);
		Run("tap GUIManager GameStart");
		Assert.False(Active("Panel_GameGuide"));
		Assert.True(Girl.IsInit());
	}

	[Fact]
	public void ThePadShownIsTheOneSetInSettings()
	{
		Menu();
		Run("tap GUIManager EnterSettingPopUp");
		Run("tap SettingManager SettingGameCtrlLeftClick");
		// Clearing the flag skips the guide, so the pad chosen as left-handed in settings shows at
		// once.
		Save.IsFirstGame = false;
		Run("tap GUIManager GameStart");
		Assert.True(Active("Container_Switch1_ControlPadType_LeftHand"));
		Assert.False(Active("Container_Switch1_ControlPadType_RightHand"));
		Assert.False(Active("Container_Switch1_ControlPadType_BothHands"));
	}

	[Fact]
	public void StopBackKeyAndBackgroundPauseTheRound()
	{
		Round();
		Run("wait 0.5");
		// Stop button, back key and pause each open the paused panel and hold Depth still through
		// a second of waiting. Escape undoes its own pause, while the others need the resume
		// button. After either, Depth must grow again within 10 seconds.
		foreach (string strPause in new[] { "tap GameMan OnClickStop", "key Escape", "pause" })
		{
			Run(strPause);
			Assert.True(Active("PanelPaused"));
			float fDepth = Depth;
			Run("wait 1");
			Assert.Equal(fDepth, Depth);
			Run(strPause == "key Escape" ? "key Escape" : "tap GameMan OnClickPausedResume");
			Assert.False(Active("PanelPaused"));
			Assert.True(RunUntil(() => Depth > fDepth, 10));
		}
		Run("tap GameMan OnClickStop");
		Run("tap GameMan OnClickPausedMain");
		Assert.Equal("Scene_MainUI", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueCostsCashAndShortOfCashOpensTheShop()
	{
		Round();
		Kill();
		Assert.True(Active("Panel_PopUpWindow_GameRelay"));
		Assert.True(Active("Sprite_Image_RemainHeart1") && Active("Sprite_Image_RemainHeart2"));
		// The first continue costs 10 of the 20 starting cash and takes one of two hearts; the
		// second costs 20 and leaves one heart.
		Assert.Equal("10", Text("Label_DynamicText_CostPrice"));
		Run("wait 1");
		Assert.Equal("8", Text("Label_DynamicText_CountDown"));
		Run("tap ReplayMan ContinuePlay");
		Assert.Contains("10", Text("Label_DynamicText_Notice_Message"));
		Run("tap NoticeManager NoticeYesClick");
		Assert.Equal(10, Save.UserCash);
		Assert.False(Active("Panel_PopUpWindow_GameRelay"));
		Assert.True(Active("PanelGame"));
		Assert.False(Player.g_bIsDie);
		// Coming back restores the character to near its starting 400 HP.
		Assert.True(Girl.GetHP() > 390);

		Kill();
		Assert.Equal("20", Text("Label_DynamicText_CostPrice"));
		Assert.False(Active("Sprite_Image_RemainHeart2"));
		// With 10 cash against a price of 20, the continue opens the cash shop. Buying cash there
		// is not paid, so cash stays at 10.
		Run("tap ReplayMan ContinuePlay");
		Assert.True(Active("Container_CashShop"));
		Assert.False(Active("Container_GoldShop"));
		Run("tap ShopManager CashShopSlot1");
		Assert.True(Active("Panel_PopUpWindow_Notice"));
		Run("tap NoticeManager NoticeYesClick");
		Assert.False(Active("Panel_PopUpWindow_Notice"));
		Assert.Equal(10, Save.UserCash);
		Run("tap ShopManager GoldShopMenuClick");
		// Gold slot 3 costs more than the 10 cash left and gets only an OK notice. Slot 2 spends
		// all 10 for 2200 gold.
		Run("tap ShopManager GoldShopSlot3");
		Assert.Equal("Not enough cash.", Text("Label_DynamicText_Notice_Message"));
		Assert.True(Active("Container_Switch1_OK"));
		Run("tap NoticeManager NoticeConfirmClick");
		Assert.False(Active("Panel_PopUpWindow_Notice"));
		Run("tap ShopManager GoldShopSlot2");
		Assert.True(Active("Container_Switch1_YesOrNo"));
		Run("tap NoticeManager NoticeYesClick");
		Assert.False(Active("Panel_PopUpWindow_Notice"));
		Assert.Equal(0, Save.UserCash);
		Assert.Equal(8000 + 2200, Save.UserGold);
		Run("tap ShopManager ShopCloseAtGame");
		Assert.False(Active("Panel_PopUpWindow_Shop"));
		// With the continue not taken, the result panel appears within 11 seconds of closing the
		// shop.
		Assert.True(RunUntil(() => Active("Panel_GameResult"), 11));
		Assert.False(Active("Panel_PopUpWindow_GameRelay"));
	}

	[Fact]
	public void ResultShowsTheRoundAndAddsItsGold()
	{
		Round();
		Girl.Take(61);
		Run("wait 1");
		Kill();
		Stat stat = Girl.m_stat;
		Run("tap ReplayMan ExitReplayPanel");
		// The result shows the distance less 10. The first round's score is a new best, so the
		// best-score effect appears 0.3 seconds later.
		Assert.Equal((stat.nDistance - 10) + " m", Text("Label_DynamicText_DistanceValue"));
		Assert.Equal("+ " + stat.nGoldGain, Text("Label_DynamicText_GoldValue"));
		Assert.Equal(ResManager.Int2String(stat.nScore), Text("Label_DynamicText_BestScoreValue"));
		Assert.False(Active("Container_Switch1_IsNoBestScore"));
		Run("wait 0.3");
		Assert.True(Active("Effect_BestScore"));
		Run("tap ResultMan GoMain");
		Assert.Equal("Scene_MainUI", Application.loadedLevelName);
		// Going to the menu adds the round's gold to the starting 8000 and keeps its score as the
		// high score.
		Assert.Equal(8000 + stat.nGoldGain, Save.UserGold);
		Assert.Equal(stat.nScore, Save.HighScore);

		// A high score of 100000 is out of reach of this short round, so the normal best score
		// shows. Restarting still adds 50 gold to the save.
		Save.HighScore = 100000;
		Save.IsFirstGame = false;
		Run("tap GUIManager GameStart");
		Girl.Take(61);
		Kill();
		Run("tap ReplayMan ExitReplayPanel");
		Assert.True(Active("Container_Switch1_IsNoBestScore"));
		Assert.False(Active("Container_Switch1_IsBestScore"));
		Assert.Equal("100,000", Text("Label_DynamicText_NomalBestScoreValue"));
		int nGold = Save.UserGold;
		Run("tap ResultMan ReStart");
		Assert.Equal("Scene_Game", Application.loadedLevelName);
		Assert.Equal(nGold + 50, Save.UserGold);
	}

	[Fact]
	public void PaidPremiumLetsTheRoundGoOnAndIsSaved()
	{
		Round();
		// With the trial limit reached and billing answering paid, EnterAuth closes the premium
		// offer and the round goes on. Reloading the save file then shows the authorised flag was
		// written.
		Assert.True(ReachTrialLimit());

		AiYouXiBilling.Instance.m_bAnswerPaid = true;
		Run("tap GameMan EnterAuth");
		Assert.False(Active("Panel_PopUpWindow_Notice_PremiumPurchase"));
		float fDepth = Depth;
		Assert.True(RunUntil(() => Depth > fDepth, 10));
		PlayerPrefs.Load(m_strSavePath);
		ResManager.ReadSaveData();
		Assert.True(ResManager.userData.bAuthorizedUser);
	}

	[Fact]
	public void BackKeyOnGuideContinueAndResult()
	{
		Menu();
		Run("tap GUIManager GameStart");
		// Escape on the guide starts the round as agreeing would. On the continue window it skips
		// to the result, and on the result it goes back to the menu.
		Run("key Escape");
		Assert.False(Active("Panel_GameGuide"));
		Assert.True(Girl.IsInit());

		Kill();
		Assert.True(Active("Panel_PopUpWindow_GameRelay"));
		Run("key Escape");
		Assert.True(Active("Panel_GameResult"));
		Run("key Escape");
		Assert.Equal("Scene_MainUI", Application.loadedLevelName);
	}
}
