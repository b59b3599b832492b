// The start: loads Scene_Splash and runs frames on commands read from standard input, one a line,
// until its end or until the game quits. "show" is the stand-in renderer.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// The save is kept in this file from one run to the next.
		PlayerPrefs.Load(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
		// Builders are registered before the first load, so LoadScene can look Scene_Splash up by
		// its name.
		Scenes.Register();
		Engine.LoadScene("Scene_Splash");
		string strLine;
		// IsQuit is tested before ReadLine, so once a command quits the game no further line is
		// waited for; the end of input also ends the loop.
		while (!Engine.IsQuit && (strLine = Console.ReadLine()) != null)
		{
			// Only spaces separate words and a run of them counts as one, so "tap  Panel_Main
			// Foo" gives three words; a blank line gives none and is skipped.
			string[] aWord = strLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (aWord.Length > 0)
				Console.Write(Run(aWord));
		}
	}

	// Runs one command and returns what it has to say.
	public static string Run(string[] aWord)
	{
		float fX, fY;
		KeyCode key;
		// A command that succeeds answers with an empty string, and each error answer ends in a
		// newline, so Main can write answers back to back.
		switch (aWord[0])
		{
			case "tap":
				// With fewer than three words obj stays null and the reply names whatever object
				// word was given; GameObject.Find sees only active objects.
				GameObject obj = aWord.Length > 2 ? GameObject.Find(aWord[1]) : null;
				if (obj == null)
					return "no active object " + (aWord.Length > 1 ? aWord[1] : "") + "\n";
				if (!IsButtonMethod(obj, aWord[2]))
					return "no button calls " + aWord[2] + "\n";
				// Only the fourth word becomes the argument, converted by Arg; any words after it
				// are ignored.
				if (aWord.Length > 3)
					obj.SendMessage(aWord[2], Arg(aWord[3]));
				else
					obj.SendMessage(aWord[2]);
				Engine.Frame();
				return "";
			case "key":
				// Enum.TryParse is case-sensitive here and also accepts a bare number, so "key 32"
				// parses as KeyCode value 32.
				if (aWord.Length < 2 || !Enum.TryParse(aWord[1], out key))
					return "unknown key\n";
				Engine.PressKey(key);
				return "";
			case "touch":
				// Invariant culture makes "0.5" parse the same under any locale, and "0,5" is
				// refused.
				if (aWord.Length < 3 || !float.TryParse(aWord[1], NumberStyles.Float, CultureInfo.InvariantCulture, out fX)
					|| !float.TryParse(aWord[2], NumberStyles.Float, CultureInfo.InvariantCulture, out fY))
					return "touch X Y\n";
				Engine.Touch(fX, fY);
				return "";
			case "wait":
				if (aWord.Length < 2 || !float.TryParse(aWord[1], NumberStyles.Float, CultureInfo.InvariantCulture, out fX))
					return "wait SECONDS\n";
				Engine.RunFor(fX);
				return "";
			case "pause":
				Engine.ApplicationPause(true);
				return "";
			case "show":
				return Show();
			default:
				return "unknown command " + aWord[0] + "\n";
		}
	}

	// A button reaches public methods only, and never the answers that only the billing SDK gives.
	private static bool IsButtonMethod(GameObject obj, string strMethod)
	{
		// GetMethods lists public methods, inherited ones included, so a name declared on
		// MonoBehaviour or Component also passes; the two named answers are refused even when
		// present.
		return strMethod != "AfterAuth" && strMethod != "IncreaseCash"
			&& obj.GetComponents<MonoBehaviour>().Any(mb => mb.GetType().GetMethods().Any(m => m.Name == strMethod && !m.IsStatic));
	}

	/// <summary>
	/// Tries int, then bool, then keeps the text: "3" gives 3, "True" gives true, and "1.5" stays
	/// the string "1.5".
	/// </summary>
	private static object Arg(string strArg)
	{
		int nValue;
		bool bValue;
		if (int.TryParse(strArg, out nValue))
			return nValue;
		if (bool.TryParse(strArg, out bValue))
			return bValue;
		return strArg;
	}

	/// <summary>
	/// Walks up from the component's own object and returns the nearest UIPanel, so a panel nested
	/// in another keeps its own widgets; returns null when none is found.
	/// </summary>
	private static UIPanel PanelOf(Component comp)
	{
		for (Transform trf = comp.transform; trf != null; trf = trf.parent)
			if (trf.GetComponent<UIPanel>() != null)
				return trf.GetComponent<UIPanel>();
		return null;
	}

	private static bool IsUnder(Component comp, GameObject parent)
	{
		for (Transform trf = comp.transform; trf != null; trf = trf.parent)
			if (trf.gameObject == parent)
				return true;
		return false;
	}

	// Each active panel with its active labels and sprites, the sprites under FullScreenAnchor, and
	// the girl's state during a round.
	public static string Show()
	{
		StringBuilder sb = new StringBuilder("[" + Application.loadedLevelName + "]\n");
		UILabel[] aLabel = UnityEngine.Object.FindObjectsOfType<UILabel>();
		UISprite[] aSprite = UnityEngine.Object.FindObjectsOfType<UISprite>();
		// The extra null entry gathers widgets with no panel above them; it is printed as floating
		// only when it has lines, while a real panel is printed even when empty.
		foreach (UIPanel pn in UnityEngine.Object.FindObjectsOfType<UIPanel>().Cast<UIPanel>().Concat(new UIPanel[] { null }))
		{
			string strLines = string.Concat(aLabel.Where(l => PanelOf(l) == pn).Select(l => "  " + l.name + ": " + l.text + "\n"))
				+ string.Concat(aSprite.Where(s => PanelOf(s) == pn).Select(s => "  " + s.name + " [" + s.spriteName + " " + s.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]\n"));
			if (pn != null || strLines.Length > 0)
				sb.Append(pn != null ? "panel " + pn.name + "\n" : "floating\n").Append(strLines);
		}
		GameObject anchor = GameObject.FindGameObjectWithTag("FullScreenAnchor");
		if (anchor != null)
		{
			sb.Append("sprites\n");
			foreach (exSprite sp in UnityEngine.Object.FindObjectsOfType<exSprite>().Where(s => IsUnder(s, anchor)))
			{
				exSpriteAnimation ani = sp.GetComponent<exSpriteAnimation>();
				sb.Append("  " + sp.name + " " + sp.m_strSpriteName + (ani != null && ani.m_strClip != "" ? " " + ani.m_strClip + "#" + ani.m_nFrame : "") + " " + sp.transform.localPosition + "\n");
			}
		}
		if (Application.loadedLevelName == "Scene_Game" && GameMan.m_player && GameMan.m_player.IsInit())
		{
			Stat stat = GameMan.m_player.m_stat;
			// Metres subtract 10 because ResetForNewGame starts nDistance at 10; HP is rounded to
			// whole units.
			sb.Append(string.Format(CultureInfo.InvariantCulture, "girl HP {0:0} metres {1} gold {2} score {3}\n", GameMan.m_player.GetHP(), stat.nDistance - 10, stat.nGoldGain, stat.nScore));
		}
		return sb.ToString();
	}
}
