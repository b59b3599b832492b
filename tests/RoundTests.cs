// The round: falling, blocks, items, fever, moves and the trial limit, through Scene_Game.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : RoundPlay
{
	[Fact]
	public void RoundRunsToDeathCountingDistanceAndGold()
	{
		Round();
		BuyPremium();
		// BuyPremium lets the fall run past the trial limit, and RunUntil allows up to 120
		// seconds, or 3600 frames at 30 a second, to reach death.
		Assert.True(RunUntil(() => Player.g_bIsDie, 120));
		Stat stat = Girl.m_stat;
		Assert.True(stat.nDistance > 20);
		Assert.True(stat.nGoldGain > 0);
		// Score is ten per meter beyond the first ten plus gold, so a distance of 25 and 30 gold
		// give 15 * 10 + 30 = 180.
		Assert.Equal((stat.nDistance - 10) * 10 + stat.nGoldGain, stat.nScore);
		Assert.True(Active("Panel_PopUpWindow_GameRelay"));
		Assert.False(Active("PanelGame"));
		float fDepth = Depth;
		Run("wait 1");
		Assert.Equal(fDepth, Depth);
	}

	[Fact]
	public void BlocksStopHerFallAndBreakUnderHerHits()
	{
		Round();
		// Under is set only when her depth is a whole multiple of the block size and the block one
		// line below still has HP.
		Assert.True(RunUntil(() => Under != null, 60));
		Block block = Under;
		int nHP = block.GetBlockHP();
		float fDepth = Depth;
		Run("wait 0.1");
		Assert.Equal(fDepth, Depth);
		Run("key S");
		Assert.True(block.GetBlockHP() < nHP);
		Assert.Equal(0, (nHP - block.GetBlockHP()) % 100);
		Assert.True(RunUntil(() => Depth > fDepth, 10));
		Assert.True(block.GetBlockHP() <= 0);
		Run("wait 1");
		// A destroyed Unity object converts to false, so this checks that the block is gone a
		// second after it broke.
		Assert.False(block.gameObject);
	}

	// Her hits come faster than a shake ends; the block never drifts from its row.
	[Fact]
	public void AHardBlockShakesUnderHerHitsAndStaysInItsRow()
	{
		Round();
		Assert.True(RunUntil(() => Under != null, 60));
		Block block = Under;
		block.ReduceHP(-1000);
		float fRowY = Player.nScreenY - GameConfig.nBlockSize;
		// Her row sits one block size below Player.nScreenY. A false result means that over two
		// seconds the block's y never rounded to more than 16 units from that row.
		Assert.False(RunUntil(() => Math.Abs(Math.Round(block.transform.localPosition.y - fRowY)) > 16, 2));
		Assert.True(block.GetBlockHP() > 0);
	}

	[Fact]
	public void GoldPotionsAndTrapsDoWhatTheTablesSay()
	{
		Menu();
		Run("tap GUIManager ShieldClick");
		Run("tap NoticeManager NoticeYesClick");
		Run("tap GUIManager GameStart");
		Run("tap TutorialMan GameStartAgree");
		Girl.Take(60);
		Girl.Take(61);
		Assert.Equal(60, Girl.m_stat.nGoldGain);

		// The first two takes of code 80 leave HP unchanged, and the third takes 60 off. Code 40
		// then sets HP to 400.
		float fHP = Girl.GetHP();
		Girl.Take(80);
		Girl.Take(80);
		Assert.Equal(fHP, Girl.GetHP());
		Girl.Take(80);
		Assert.Equal(fHP - 60, Girl.GetHP());
		Girl.Take(40);
		Assert.Equal(400, Girl.GetHP());

		// The flag is set only around the first take of code 41. Compared to one decimal place, HP
		// goes from 400 to 395 with the flag and from 395 to 385 without it.
		Data.Booster.NoPoisonPotion = true;
		Girl.Take(41);
		Data.Booster.NoPoisonPotion = false;
		Run("wait 0.5");
		Assert.Equal(395, Girl.GetHP(), 1);
		Girl.Take(41);
		Run("wait 0.5");
		Assert.Equal(385, Girl.GetHP(), 1);
	}

	[Fact]
	public void BuffBoxesDiveStrengthenBreakAndAttract()
	{
		Round();
		BuyPremium();
		Girl.Take(22);
		Assert.True(RunUntil(() => Girl.m_stat.nDistance >= 30, 1.5f));

		Assert.True(RunUntil(() => Under != null, 60));
		Block block = Under;
		int nHP = block.GetBlockHP();
		Girl.Take(23);
		Run("key S");
		// A single hit after code 23 removes exactly 300 HP.
		Assert.Equal(nHP - 300, block.GetBlockHP());

		Assert.True(RunUntil(() => Under != null, 60));
		// These are the live blocks in the 3 by 3 square of columns Col - 1 to Col + 1 and lines
		// Line to Line + 2.
		Block[] aAround = Enumerable.Range(Line, 3).SelectMany(l => Enumerable.Range(Col - 1, 3).Select(c => Map.GetBlock(c, l)))
			.Where(b => b != null && b.GetBlockHP() > 0).ToArray();
		Girl.Take(21);
		// At most six break: nine blocks nearby give six, and four give four.
		Assert.Equal(Math.Min(6, aAround.Length), aAround.Count(b => b.GetBlockHP() <= 0));

		Girl.Take(24);
		int nGold = Girl.m_stat.nGoldGain;
		// For 120 frames, or four seconds, no gold code may sit in a column beside hers on her
		// line or the next. The Where keeps those columns inside the grid.
		for (int i = 0; i < 120; ++i)
		{
			Engine.Frame();
			foreach (int nCol in new[] { Col - 1, Col + 1 }.Where(c => c >= 0 && c < GameConfig.nBlockColCnt))
				for (int nLine = Line; nLine <= Line + 1; ++nLine)
					Assert.NotEqual(ResManager.ObjectType.Gold, ResManager.GetObjectType(Map.GetCode(nCol, nLine)));
		}
		Assert.True(Girl.m_stat.nGoldGain > nGold);
	}

	[Fact]
	public void FeverLettersStartFeverAndItEndsAfterItsLines()
	{
		Round();
		BuyPremium();
		// Codes 100 to 103 alone leave fever off, and 104 starts it.
		for (byte nCode = 100; nCode < 104; ++nCode)
			Girl.Take(nCode);
		Assert.False(Active("Sprite_FeverEdgeEffect"));
		Girl.Take(104);
		Assert.True(Active("Sprite_FeverEdgeEffect"));
		Assert.Equal(1.3f, Get<AudioSource>("GameMan").pitch);
		int nStart = Line;
		Assert.DoesNotContain(Enumerable.Range(0, GameConfig.nBlockColCnt), c => ResManager.GetObjectType(Map.GetCode(c, nStart + 20)) == ResManager.ObjectType.Block);

		Assert.True(RunUntil(() => !Active("Sprite_FeverEdgeEffect"), 60));
		// Fever ends exactly nBaseFeverLine lines below its start.
		Assert.Equal(nStart + GameConfig.nBaseFeverLine, Line);
		Assert.Equal(1.0f, Get<AudioSource>("GameMan").pitch);
	}

	[Fact]
	public void SheMovesWithKeysAndWithTouchesInEachControlZone()
	{
		Round();
		Run("key A");
		// She starts in column 2, so one A gives 1 and two D from there give 3.
		Assert.Equal(1, Col);
		Run("key D");
		Run("key D");
		Assert.Equal(3, Col);

		Menu();
		ResManager.userData.IsFirstGame = true;
		Run("tap GUIManager GameStart");
		Assert.False(Girl.IsInit());
		// Each entry is LeftControl, RightControl, the touch x and the expected direction. The
		// same x can read differently per setting: 100 reads None when only RightControl is on.
		var aZone = new[]
		{
			(true, true, 100, KeyInput.Type.Left), (true, true, 600, KeyInput.Type.Right),
			(false, true, 400, KeyInput.Type.Left), (false, true, 600, KeyInput.Type.Right), (false, true, 100, KeyInput.Type.None),
			(true, false, 100, KeyInput.Type.Left), (true, false, 300, KeyInput.Type.Right),
		};
		foreach (var (bLeft, bRight, nX, expected) in aZone)
		{
			ResManager.userData.LeftControl = bLeft;
			ResManager.userData.RightControl = bRight;
			Run("touch " + nX + " 100");
			Assert.Equal(expected, KeyInput.GetTouch(true));
		}
		Run("touch 100 1000");
		Assert.Equal(KeyInput.Type.None, KeyInput.GetTouch(true));
	}

	[Fact]
	public void PremiumNoticeAtTheTrialLimitAndUnpaidStaysPaused()
	{
		Round();
		Assert.True(ReachTrialLimit());
		Assert.Equal(Player.nTrialLimitMeter, Girl.m_stat.nDistance - 10);

		// Restart left m_bAnswerPaid false, so this purchase goes unpaid and the round stays
		// paused.
		Run("tap GameMan EnterAuth");
		float fDepth = Depth;
		float fHP = Girl.GetHP();
		Run("wait 2");
		Assert.Equal(fDepth, Depth);
		Assert.Equal(fHP, Girl.GetHP());
		Assert.True(Active("Panel_PopUpWindow_Notice_PremiumPurchase"));
		Assert.False(ResManager.userData.bAuthorizedUser);
		// The host refuses to tap a method that no button calls and returns this text instead.
		Assert.Equal("no button calls AfterAuth\n", Run("tap GameMan AfterAuth true"));
		Assert.Equal("no button calls IncreaseCash\n", Run("tap IAB_Manager IncreaseCash 11"));
		Run("tap GameMan OnClickPausedResume");
		Run("wait 1");
		Assert.Equal(fDepth, Depth);

		// Cancelling the purchase returns to the menu scene.
		Run("tap GameMan CancelAuth");
		Assert.Equal("Scene_MainUI", Application.loadedLevelName);
	}
}
