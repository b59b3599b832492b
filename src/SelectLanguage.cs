/*
 * Switches the game's language and swaps the font on the scene's UI labels to match. Button
 * handlers pass a language code to ChangeLanguage, which updates the localization, applies the
 * matching font and then asks GUIManager to refresh the booster labels. OnEnable collects the
 * labels and reapplies the font for the current language.
 */
using UnityEngine;

public class SelectLanguage : MonoBehaviour {
	
	/// <summary>
	/// This is a snapshot taken in OnEnable, so labels created afterwards keep their font until the
	/// component is enabled again.
	/// </summary>
	private UILabel[] allLabels;

	public Font fontKR;
	public Font fontUS;
	public Font fontBR;
	public Font fontJP;
	public Font fontFR;
	public Font fontGR;
	public Font fontHD;
	public Font fontID;
	public Font fontRU;
	public Font fontSCN;
	public Font fontTCN;
	public Font fontSP;
	public Font fontAR;
	public Font fontNumbers;

	public void OnEnable()
	{
		allLabels = GameObject.FindObjectsOfType<UILabel>();
		ApplyFont(Localization.instance.currentLanguage);
	}

	private void ChangeLanguage(string strLanguageCode)
	{
		Localization.instance.currentLanguage = strLanguageCode;
		ApplyFont(strLanguageCode);
		
		GUIManager.SetBoosterLabelAgain();
	}
	
	public void ChangeLanguage_KR()
	{
		ChangeLanguage("KR");
	}
	
	public void ChangeLanguage_US()
	{
		ChangeLanguage("US");
	}
	
	public void ChangeLanguage_JP()
	{
		ChangeLanguage("JP");
	}

	public void ChangeLanguage_BR()
	{
		ChangeLanguage("BR");
	}

	public void ChangeLanguage_FR()
	{
		ChangeLanguage("FR");
	}

	public void ChangeLanguage_GR()
	{
		ChangeLanguage("GR");
	}

	public void ChangeLanguage_HD()
	{
		ChangeLanguage("HD");
	}

	public void ChangeLanguage_ID()
	{
		ChangeLanguage("ID");
	}

	public void ChangeLanguage_RU()
	{
		ChangeLanguage("RU");
	}

	public void ChangeLanguage_SCN()
	{
		ChangeLanguage("SCN");
	}

	public void ChangeLanguage_TCN()
	{
		ChangeLanguage("TCN");
	}

	public void ChangeLanguage_SP()
	{
		ChangeLanguage("SP");
	}

	public void ChangeLanguage_AR()
	{
		ChangeLanguage("AR");
	}

	/// <summary>
	/// An unknown code falls back to fontKR. Only labels already using a TrueType font are changed;
	/// labels whose trueTypeFont is null keep their font.
	/// </summary>
	public void ApplyFont(string strLanguage)
	{
		Font changeFont;
		switch(strLanguage)
		{
		case "KR":
			changeFont = fontKR;
			break;
		case "US":
			changeFont = fontUS;
			break;
		case "JP":
			changeFont = fontJP;
			break;
		case "BR":
			changeFont = fontBR;
			break;
		case "FR":
			changeFont = fontFR;
			break;
		case "GR":
			changeFont = fontGR;
			break;
		case "HD":
			changeFont = fontHD;
			break;
		case "ID":
			changeFont = fontID;
			break;
		case "RU":
			changeFont = fontRU;
			break;
		case "SCN":
			changeFont = fontSCN;
			break;
		case "TCN":
			changeFont = fontTCN;
			break;
		case "SP":
			changeFont = fontSP;
			break;
		case "AR":
			changeFont = fontAR;
			break;
		default:
			changeFont = fontKR;
			break;
		}
		
		foreach(UILabel label in allLabels)
		{
			if(label.trueTypeFont != null)
			{
				label.trueTypeFont = changeFont;
			}
		}
	}
	
	
}
