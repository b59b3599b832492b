/*
 * Global static settings: the chosen billing SDK, design resolutions, block grid and z-order
 * constants, and a store address. The static constructor runs the first time any member is touched
 * and turns off screen sleep.
 */
using UnityEngine;

public enum SDKType {
	Naver,
	Google,
	HeYouXi,
	AiYouXi,
}

public static class GameConfig
{
	/// <summary>
	/// IAB_ManagerScript branches on this value to choose the billing path.
	/// </summary>
	public static SDKType sdkType = SDKType.AiYouXi ;
	public static int nGameUIHeight = 1280;
	public static int nGameUIWidth = 720;
	public static int nGameHeight = 800;
	public static int nGameWidth = 450;
	
	public static int nMaxMapBufferLine = 100000;
	
	public static int nBlockColCnt = 5;
	/// <summary>
	/// Computed once during static initialisation from the fields above: 450 / 5 = 90. Changing
	/// nGameWidth later does not update it.
	/// </summary>
	public static int nBlockSize = nGameWidth / nBlockColCnt;
	
	public static int zPlayer = 5;
	public static int zBlock = 8;
	public static int zObject = 7;
	public static int zIcicle = -3;
	public static int zGoldGainEffect = -2;
	public static int zBlackTexture = -8;
	public static int zBackground = 10;
			
	public static int nBaseFeverLine = 121; 

	public static string IMG_TYPE_BASE = "1";
	public static string IMG_TYPE_ALBUM = "3";
	
	//  궁극기에 필요한 게이지 수치.
	public static int nUltimatePower = 10000;
	
	public static float fScreenMultiplyRatio = 0F;
	
	public static AudioClip acSoundTap;

	public static string GooglePlayStoreURL = "market://details?id=com.briderel.fallinggirlslite_global";

	static GameConfig()
	{
		// Runs once, before the first use of any GameConfig member, and keeps the screen awake for
		// the rest of the session.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	#region 기타변수들
	
	public static void Init()
	{
	}
	#endregion
	
	public static bool IsAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}
	
	public static string GetMarketURL()
	{
		return GooglePlayStoreURL;
	}
}
