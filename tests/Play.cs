// Drives the scenes that host/Scenes.cs builds with the host's own commands, as a player would.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected readonly string m_strSavePath = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid() + ".json");

	static Play()
	{
		Scenes.Register();
	}

	// A first start of the program on an empty save.
	protected Play()
	{
		Restart();
	}

	// What a new run of the program starts from; the save file stays.
	protected void Restart()
	{
		PlayerPrefs.Load(m_strSavePath);
		typeof(GUIManager).GetField("g_bFirstGUIMan", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
		Localization.instance.currentLanguage = "US";
		AiYouXiBilling.Instance.m_bAnswerPaid = false;
		Player.g_bIsDie = false;
		Engine.IsQuit = false;
		Engine.Errors.Clear();
	}

	public void Dispose()
	{
		File.Delete(m_strSavePath);
		Assert.Empty(Engine.Errors);
	}

	// A host command line: tap, key, touch, wait, pause, show.
	protected static string Run(string strCommand)
	{
		return Program.Run(strCommand.Split(' '));
	}

	protected static void Load(string strScene)
	{
		Engine.LoadScene(strScene);
	}

	// The menu after the splash and the title.
	protected static void Menu()
	{
		Load("Scene_MainUI");
		if (Active("Panel_Title"))
			Run("tap GUIManager OnClickTitlePage");
	}

	// A round of a game after the first one, started from the menu.
	protected static void Round()
	{
		Menu();
		ResManager.userData.IsFirstGame = false;
		Run("tap GUIManager GameStart");
	}

	protected static bool Active(string strName)
	{
		return GameObject.Find(strName) != null;
	}

	protected static string Text(string strLabel)
	{
		return GameObject.Find(strLabel).GetComponent<UILabel>().text;
	}

	protected static T Get<T>(string strName) where T : class
	{
		return GameObject.Find(strName).GetComponent<T>();
	}

	protected static SaveDataForm Save { get { return ResManager.userData; } }
	protected static Player Girl { get { return GameMan.m_player; } }
	protected static MapMan Map { get { return Get<MapMan>("MapMan"); } }

	// Runs frames until the condition holds, at most for the given seconds.
	protected static bool RunUntil(Func<bool> condition, float fSeconds)
	{
		for (int i = 0; i < fSeconds * 30 && !condition(); ++i)
			Engine.Frame();
		return condition();
	}
}

// The round as the tests see it: the girl's column, depth and the block under her.
public abstract class RoundPlay : Play
{
	protected static int Col { get { return (int)System.Math.Round(Girl.GetPosition().x / GameConfig.nBlockSize) + GameConfig.nBlockColCnt / 2; } }
	protected static float Depth { get { return -Girl.GetPosition().y; } }
	protected static int Line { get { return (int)(Depth / GameConfig.nBlockSize); } }

	// The live block she stands on, if any.
	protected static Block Under
	{
		get
		{
			Block block = Depth % GameConfig.nBlockSize == 0 ? Map.GetBlock(Col, Line + 1) : null;
			return block != null && block.GetBlockHP() > 0 ? block : null;
		}
	}

	// The premium purchase, paid by the test's own call to the billing stand-in.
	protected static void BuyPremium()
	{
		AiYouXiBilling.Instance.m_bAnswerPaid = true;
		Run("tap GameMan EnterAuth");
		AiYouXiBilling.Instance.m_bAnswerPaid = false;
	}

	// Falls to the trial limit, taking a potion whenever her HP runs low.
	protected static bool ReachTrialLimit()
	{
		return RunUntil(() =>
		{
			if (Girl.GetHP() < 100)
				Girl.Take(40);
			return Active("Panel_PopUpWindow_Notice_PremiumPurchase");
		}, 120);
	}

	// Traps until her HP is gone, then the frames that see it.
	protected static void Kill()
	{
		while (Girl.GetHP() > 0)
			Girl.Take(80);
		Run("wait 0.1");
	}
}
