/*
 * Small static helpers. DebugTool sends log output only when a static flag is on. Data.Booster
 * holds per-run booster bonuses derived from the saved booster slots. Util formats numbers and
 * handles a network failure by reloading the title scene.
 */
using UnityEngine;
public static class DebugTool
{
	static bool bUseDebugTool = false; // true == 디버깅용 로그가 나온다. false == 로그가 나오지 않는다.
	public static void Toast(string strMsg) 
	{
	}
	
	public static void Log(string strMsg)
	{
		if ( true == bUseDebugTool ) 
		{
			Debug.Log(strMsg);			
		} 
	}
	
	public static void LogError(string strMsg) 
	{
		if ( true == bUseDebugTool ) 
		{
			Debug.LogError(strMsg);
		}
	}
}

public static class Data
{
	// Character Code
	
	public static int nSelectedCharCode = 0;
	
	
	
	public static class Booster
	{
		public static int StartDiveLine = 0;
		public static int ShieldCount = 0;
		public static int IncMaxHP = 0;
		public static int IncAttackPower = 0;
		public static float IncBuffTime = 0;
		public static int IncFeverLine = 0;
		public static bool FeverLetterAppearPropUp = false;
		public static int GoldGainMultiply = 0;
		public static bool NoPoisonPotion = false;
		public static bool DiveWithMagnetic = false;
		
		/// <summary>
		/// Zeroes and then fills only the four values tied to slots 0 to 3: attack power, start
		/// dive line, shield count and max HP, each taken from the matching BoosterInfo. The other
		/// fields keep what they held. Call after BoosterVal is set and before the values are read.
		/// </summary>
		public static void InitBoosterData()
		{
			const int nDefaultValue = 0;
			ShieldCount = nDefaultValue;
			IncAttackPower = nDefaultValue;
			IncMaxHP = nDefaultValue;
			StartDiveLine = nDefaultValue;
			
			// The slot index doubles as the BoosterInfo index, so slot order must match the
			// booster table.
			if (ResManager.userData.BoosterVal[0] == true)
			{
				IncAttackPower = ResManager.GetBoosterInfo(0).IncAttackPower;
			}
			
			if (ResManager.userData.BoosterVal[1] == true)
			{
				StartDiveLine = ResManager.GetBoosterInfo(1).StartDiveDistance;
			}
			
			if (ResManager.userData.BoosterVal[2] == true)
			{
				ShieldCount = ResManager.GetBoosterInfo(2).ShieldCount;
			}
			
			if (ResManager.userData.BoosterVal[3] == true)
			{
				IncMaxHP = ResManager.GetBoosterInfo(3).IncMaxHP;
			}
		}
		
		/// <summary>
		/// Unlike InitBoosterData, resets every field, including those it never fills.
		/// </summary>
		public static void Clear()
		{
			StartDiveLine = 0;
			ShieldCount = 0;
			IncMaxHP = 0;
			IncAttackPower = 0;
			
			IncFeverLine = 0;
			IncBuffTime = 0;
			FeverLetterAppearPropUp = false;
			GoldGainMultiply = 0;
			NoPoisonPotion = false;
			DiveWithMagnetic = false;
		}
	}
}

public static class Util
{
	public static string Comma3( int nInt )
	{
		// Format "n0" uses the current culture's group separator and no decimals, so 1234567 gives
		// "1,234,567" in an English culture.
		return string.Format("{0:n0}", nInt);
	}
	
	public static void ProcNetworkFailed( string error ) 
	{
		// Logged only when DebugTool is enabled, but the scene change happens regardless.
		DebugTool.LogError(error);
		
		Application.LoadLevel("TitlePageScene");
	}
}
