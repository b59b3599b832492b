/*
 * Loads the game's static data tables from JSON text assets and keeps the player's save record in
 * PlayerPrefs as one JSON string, exposing both through static members. ReadData drives startup:
 * ReadJsonData fills the tables once, the character and booster counts are taken from those
 * tables, userData gets arrays of matching size, and ReadSaveData then loads or creates the save
 * and grows its arrays to the current counts. GetObjectType sorts object codes from level data
 * into bands of twenty, and each Get...Info accessor subtracts its band's start to index its
 * table. Changes to userData reach PlayerPrefs only through WriteSaveData.
 */
using UnityEngine;

using JsonFx.Json;

public static class ResManager 
{
	/// <summary>
	/// Holds the last JSON text read from or written to the "SaveData" key; ReadSaveData and
	/// WriteSaveData both overwrite it.
	/// </summary>
	private static string jsonFormSaveData;

	/// <summary>
	/// ReadData fills these from the lengths of the character and booster tables. ReadSaveData
	/// sizes and checks the save arrays against them, so they must be set before it runs.
	/// </summary>
	public static int numberOfChar;
	public static int numberOfBooster;
	public static int MAXLEVEL = 50;
	public static int LOGINREWARDGOLD = 20000;
	public static int LOGINREWARDCASH = 20;

	
	
	/// <summary>
	/// This is the live save record. ReadSaveData replaces the instance with a freshly deserialized
	/// one, so references taken to the old object no longer see later changes.
	/// </summary>
	public static SaveDataForm userData = new SaveDataForm ();

	
	#region Logic
	/// <summary>
	/// These are static tables deserialized from JSON. Each stays null until ReadJsonData runs, and
	/// every accessor below indexes into one of them.
	/// </summary>
	private static CharInfo[] 		CharInfos;
	private static ShopInfo[][] 	ShopInfos;
	private static BoosterInfo[] 	BoosterInfos;
	private static BlockInfo[] 		BlockInfos;
	private static LevelGoldInfo[] 	LevelGoldInfos;
	public static IcicleInfo[] 		IcicleInfos;
	private static PotionInfo[] 	PotionInfos;
	private static GoldInfo[] 		GoldInfos;
	private static BuffBoxInfo[] 	BuffBoxInfos;
	private static BuffInfo[] 		BuffInfos;
	private static TrapInfo[] 		TrapInfos;

	public enum ObjectType {Empty, Block, BuffBox, Potion, Gold, Trap, FeverLetter}
	public enum BuffType {Empty, Shockwave, SuperDive, SuperPower, Magnet}


	/// <summary>
	/// The bands are: 0 empty, 1–19 block, 20–39 buff box, 40–59 potion, 60–79 gold, 80–99 trap,
	/// and 100 and above fever letter. For example, 45 gives Potion.
	/// </summary>
	public static ObjectType GetObjectType(byte nObjectCode)
	{
		if (nObjectCode == 0)
			return ObjectType.Empty;
		else if (nObjectCode < 20)
			return ObjectType.Block;
		else if (nObjectCode < 40)
			return ObjectType.BuffBox;
		else if (nObjectCode < 60)
			return ObjectType.Potion;
		else if (nObjectCode < 80)
			return ObjectType.Gold;
		else if (nObjectCode < 100)
			return ObjectType.Trap;
		else
			return ObjectType.FeverLetter;
	}

	/// <summary>
	/// This overload uses the same bands as the byte overload. A negative code is not zero and is
	/// below 20, so it returns Block.
	/// </summary>
	public static ObjectType GetObjectType(int nObjectCode)
	{
		if (nObjectCode == 0)
			return ObjectType.Empty;
		else if (nObjectCode < 20)
			return ObjectType.Block;
		else if (nObjectCode < 40)
			return ObjectType.BuffBox;
		else if (nObjectCode < 60)
			return ObjectType.Potion;
		else if (nObjectCode < 80)
			return ObjectType.Gold;
		else if (nObjectCode < 100)
			return ObjectType.Trap;
		else
			return ObjectType.FeverLetter;
	}

	/// <summary>
	/// The bands are tens: 0–9 give Empty, 10–19 Shockwave, 20–29 SuperDive, 30–39 SuperPower, and
	/// 40 and above Magnet.
	/// </summary>
	public static BuffType GetBuffType(byte nBuffCode)
	{
		if (nBuffCode == 0)
			return BuffType.Empty;
		
		if (nBuffCode < 10)
			return BuffType.Empty;
		else if (nBuffCode < 20)
			return BuffType.Shockwave;
		else if (nBuffCode < 30)
			return BuffType.SuperDive;
		else if (nBuffCode < 40)
			return BuffType.SuperPower;
		else
			return BuffType.Magnet;
	}

	#region Get Load Save Data
	/// <summary>
	/// Creates a default save if none exists, then reloads userData from the stored JSON on every
	/// call and grows its arrays when the table counts have changed. ReadData allocates userData's
	/// arrays first, and the default path writes into them.
	/// </summary>
	public static void ReadSaveData()
	{
		// Exception Handle
		if(PlayerPrefs.HasKey("SaveData") == false)
		{
			userData.UserLevel = 1;
			userData.IsFirstLogin = true;
			userData.HighScore = 0;
			userData.UserGold = 8000;
			userData.UserCash = 20;
			userData.UsingCharId = 0;
			userData.NumberOfChar = numberOfChar;
			userData.NumberOfBooster = numberOfBooster;
			userData.PlayBGMSound = true;
			userData.PlayEffectSound = true;

			// For this one SDK type, both sound flags take the SDK music flag instead of the true
			// defaults just set.
			if (GameConfig.sdkType == SDKType.HeYouXi)
			{
				userData.PlayBGMSound = ResManager.bHeYouXiMusicOn;
				userData.PlayEffectSound = ResManager.bHeYouXiMusicOn;
			}

			userData.LeftControl = true;
			userData.RightControl = true;
			
			// Character 0 starts owning costume 0 and no other costume; every other character owns
			// none.
			userData.SetOwnCostume(0, 0, true);
			userData.SetOwnCostume(0, 1, false);
			userData.SetOwnCostume(0, 2, false);
			userData.SetOwnCostume(0, 3, false);
			
			for(int i=1; i<numberOfChar; ++i)
			{
				for(int j=0; j<4; ++j)
				{
					userData.SetOwnCostume(i, j, false);
				}
			}
			
			ResetBoosterVal();
			
			userData.IsFirstGame = true;
			userData.GCM_RegistrationId = string.Empty;
			userData.bGCM_Registration = false;
			userData.bSentGCM_RegistrationId = false;
			
			// Character 0 wears costume 0, and every other character starts at -1.
			userData.UsingCosIds = new int[numberOfChar];
			userData.UsingCosIds[0] = 0;
			for(int i=1; i<numberOfChar; ++i)
				userData.UsingCosIds[i] = -1;
			
			userData.DidAchievement = new bool[(int)ACName.NO];
			for(int i=0; i<(int)ACName.NO; ++i)
				userData.DidAchievement[i] = false;

			
			userData.GamePlayCnt = 0;
			userData.IsCostumeGuideShown = false;
			userData.IsLevelUpGuideShown = false;
			userData.IsFacebookLoginGuideShown = false;
			userData.IsBoosterUseGuideShown = false;
			userData.IsFreeGuideShown = false;
			userData.bAuthorizedUser = false;
			userData.fPlayTime = 0f;
			
			
			// The defaults are written and then read back below, so a new save goes through the
			// same JSON round trip as an existing one.
			WriteSaveData();
		}
		
		// Actually Act
		jsonFormSaveData = PlayerPrefs.GetString("SaveData");
		
		// Replaces the whole userData object and discards the arrays ReadData allocated; array
		// sizes now come from the stored JSON.
		userData = JsonReader.Deserialize<SaveDataForm>(jsonFormSaveData);

		// 혹시나, CharNum, BoosterNum이 늘어났었을때 Check
		if (userData.NumberOfChar != numberOfChar)
		{
			// The costume arrays grow to the current count, then the newly added characters get
			// their costume slots. Example: stored 3, current 5 gives i = 3 and 4 over four costume
			// slots each.
			System.Array.Resize(ref userData.OwnCostume, numberOfChar * ResConstants.g_nCostumeTypeCount);
			System.Array.Resize(ref userData.UsingCosIds, numberOfChar);
			for(int i=userData.NumberOfChar; i<numberOfChar; ++i) 
			{
				for(int j=0; j<4; ++j)
				{
					userData.SetOwnCostume(i, j, false);
				}
			}
			// Characters added since the save was written start with costume id 0.
			for(int i=userData.NumberOfChar; i<numberOfChar; ++i)
			{
				userData.UsingCosIds[i] = 0;
			}
			// Recording the new count makes the size check false on the next load.
			userData.NumberOfChar = numberOfChar;
		}

		if(userData.NumberOfBooster != numberOfBooster) // Dev에서 계속 바꾸기 때문에
		{
			// BoosterVal takes the current count, and the flags of the added boosters are cleared.
			System.Array.Resize(ref userData.BoosterVal, numberOfBooster);
			for(int i=userData.NumberOfBooster; i<numberOfBooster; ++i) 
			{
				userData.BoosterVal[i] = false;
			}
			userData.NumberOfBooster = numberOfBooster;
		}
		
		// didAchieve
		if (userData.DidAchievement.GetLength(0) < (int)ACName.NO)
		{
			// The array only grows. A stored array longer than ACName.NO is kept as it is, and new
			// entries default to false.
			System.Array.Resize(ref userData.DidAchievement, (int)ACName.NO);
		}

		// This runs on every load, so for this SDK type the SDK music flag overrides whatever
		// sound settings were saved.
		if (GameConfig.sdkType == SDKType.HeYouXi)
		{
			userData.PlayBGMSound = ResManager.bHeYouXiMusicOn;
			userData.PlayEffectSound = ResManager.bHeYouXiMusicOn;
		}
	}
	#endregion
	
	/// <summary>
	/// Clears the first numberOfBooster flags, so BoosterVal must hold at least that many entries.
	/// </summary>
	public static void ResetBoosterVal()
	{
		for(int i=0; i<numberOfBooster; ++i)
			userData.BoosterVal[i] = false;
	}

		
	/// <summary>
	/// Serializes the entire userData to JSON and stores it under the same "SaveData" key that
	/// ReadSaveData checks.
	/// </summary>
	public static void WriteSaveData()
	{
		jsonFormSaveData = JsonWriter.Serialize(userData);
		
		PlayerPrefs.SetString("SaveData", jsonFormSaveData);
	}

	#region Get Info from CS files.
	public static CharInfo GetCharInfo(int charCode)
	{
		return CharInfos[charCode];
	}
	
	/// <summary>
	/// The row is AppliedStoreIdx, which ReadJsonData chooses by SDK type; slotNum picks the entry
	/// within that row.
	/// </summary>
	public static ShopInfo GetShopInfo(int slotNum)
	{
		return ShopInfos[AppliedStoreIdx][slotNum];
	}
	
	public static BoosterInfo GetBoosterInfo(int boosterId)
	{
		return BoosterInfos[boosterId];
	}
	
	public static BlockInfo GetBlockInfo(byte nObjectCode)
	{
		--nObjectCode; // 1부터의 블록코드 -> 0부터 해주기 위해서. ( nameofBlock[] )
		return BlockInfos[nObjectCode];
	}
	
	/// <summary>
	/// Levels start at 1, so level 1 reads LevelGoldInfos[0].
	/// </summary>
	public static int GetNextLevelNeedGold(byte nLevel)
	{
		return LevelGoldInfos[nLevel-1].NextLevelNeedGold;
	}
	
	/// <summary>
	/// Subtracts the start of the potion band and expects a code from 40 to 59; code 45 reads
	/// PotionInfos[5].
	/// </summary>
	public static PotionInfo GetPotionInfo(byte nObjectCode)
	{
		nObjectCode -= 40;
		return PotionInfos[nObjectCode];
	}
	
	/// <summary>
	/// Expects a gold code from 60 to 79; code 60 reads index 0.
	/// </summary>
	public static GoldInfo GetGoldInfo(byte nObjectCode)
	{
		nObjectCode -= 60;
		return GoldInfos[nObjectCode];
	}

	/// <summary>
	/// Expects a buff box code from 20 to 39; code 20 reads index 0.
	/// </summary>
	public static BuffBoxInfo GetBuffBoxInfo(byte nObjectCode)
	{
		nObjectCode -= 20;
		return BuffBoxInfos[nObjectCode];
	}

	/// <summary>
	/// Maps the band starts 10, 20, 30 and 40 to indexes 0 to 3; any other code is used unchanged
	/// as the index.
	/// </summary>
	public static BuffInfo GetBuffInfo(byte nBuffCode)
	{
		switch (nBuffCode)
		{
			case 10: nBuffCode = 0; break;
			case 20: nBuffCode = 1; break;
			case 30: nBuffCode = 2; break;
			case 40: nBuffCode = 3; break;
		}
		return BuffInfos[nBuffCode];
	}

	/// <summary>
	/// Expects a trap code from 80 to 99; code 80 reads index 0.
	/// </summary>
	public static TrapInfo GetTrapInfo(byte nObjectCode)
	{
		nObjectCode -= 80;
		return TrapInfos[nObjectCode];
	}
	#endregion

	#region Read From Class
	/// <summary>
	/// Each reader below replaces one table with the deserialized contents of the text asset of the
	/// same name.
	/// </summary>
	private static void ReadCharInfoFromJson()
	{
		CharInfos = JsonReader.Deserialize<CharInfo[]>(ReadDataString("CharInfo"));	
	}
	
	private static void ReadShopInfoFromJson()
	{
		ShopInfos = JsonReader.Deserialize<ShopInfo[][]>(ReadDataString("ShopInfo"));	
	}
	
	private static void ReadBoosterInfoFromJson()
	{
		BoosterInfos = JsonReader.Deserialize<BoosterInfo[]>(ReadDataString("BoosterInfo"));	
	}
	
	private static void ReadBlockInfoFromJson()
	{
		BlockInfos = JsonReader.Deserialize<BlockInfo[]>(ReadDataString("BlockInfo"));	
	}

	private static void ReadIcicleInfoFromJson()
	{
		IcicleInfos = JsonReader.Deserialize<IcicleInfo[]>(ReadDataString("IcicleInfo"));	
	}
	
	private static void ReadPotionInfoFromJson()
	{
		PotionInfos = JsonReader.Deserialize<PotionInfo[]>(ReadDataString("PotionInfo"));	
	}
	
	private static void ReadGoldInfoFromJson()
	{
		GoldInfos = JsonReader.Deserialize<GoldInfo[]>(ReadDataString("GoldInfo"));	
	}

	private static void ReadBuffBoxInfoFromJson()
	{
		BuffBoxInfos = JsonReader.Deserialize<BuffBoxInfo[]>(ReadDataString("BuffBoxInfo"));
	}

	private static void ReadBuffInfoFromJson()
	{
		BuffInfos = JsonReader.Deserialize<BuffInfo[]>(ReadDataString("BuffInfo"));
	}

	private static void ReadTrapInfoFromJson()
	{
		TrapInfos = JsonReader.Deserialize<TrapInfo[]>(ReadDataString("TrapInfo"));
	}

	private static void ReadLevelGoldInfoFromJson()
	{
		LevelGoldInfos = JsonReader.Deserialize<LevelGoldInfo[]>(ReadDataString("LevelGoldInfo"));
	}
	
	
	/// <summary>
	/// Loads JSons/&lt;name&gt; under a Resources folder as a TextAsset. If no such asset exists,
	/// the cast yields null and reading text throws NullReferenceException.
	/// </summary>
	private static string ReadDataString(string strDataName)
	{
		TextAsset txtJson = Resources.Load(string.Format("JSons/{0}", strDataName)) as TextAsset;
		return txtJson.text;
	}
	#endregion
	
	#endregion
	#region Controller
	/// <summary>
	/// Set once ReadJsonData has loaded the tables; while it stays true, later calls skip the
	/// reload.
	/// </summary>
	public static bool bReadData = false;
	
	/// <summary>
	/// This is the ShopInfos row that GetShopInfo uses: 1 for one SDK type and 0 for the rest.
	/// </summary>
	public static int AppliedStoreIdx = 0;
	public static bool bHeYouXiMusicOn = true;
	
	/// <summary>
	/// Holds seventeen id strings, the same count as the ACName values before NO.
	/// </summary>
	public static string[] ACID = 
	{ 
		 "ACHIEVEMENT_ID_01"
		,"ACHIEVEMENT_ID_02"
		,"ACHIEVEMENT_ID_03"
		,"ACHIEVEMENT_ID_04"
		,"ACHIEVEMENT_ID_05"
		,"ACHIEVEMENT_ID_06"
		,"ACHIEVEMENT_ID_07"
		,"ACHIEVEMENT_ID_08"
		,"ACHIEVEMENT_ID_09"
		,"ACHIEVEMENT_ID_10"
		,"ACHIEVEMENT_ID_11"
		,"ACHIEVEMENT_ID_12"
		,"ACHIEVEMENT_ID_13"
		,"ACHIEVEMENT_ID_14"
		,"ACHIEVEMENT_ID_15"
		,"ACHIEVEMENT_ID_16"
		,"ACHIEVEMENT_ID_17"
	};
	
	/// <summary>
	/// NO is not an achievement. It equals the number of entries before it and sizes
	/// DidAchievement.
	/// </summary>
	public enum ACName
	{ 
		GOLD100 = 0
		,GOLD500
		,GOLD1000
		,FEVER5
		,AVOIDALL
		,BUYCHARACTER
		,LEVEL2
		,LEVEL25
		,LEVEL50
		,CONTINUEPLAY
		,RANDOMBOX5
		,FEVERGOLD180
		,BOOSTER4
		,FEVER_LETTERS
		,BELOW100
		,NOITEM9000
		,ONEWAY150
		,NO
	};
	
	public enum SDKInfo
	{
		HeYouxi = 0,
		AiYouxi
	};

	#region Manage Data
	/// <summary>
	/// Order matters: the tables give numberOfChar and numberOfBooster, those sizes set userData's
	/// arrays, and ReadSaveData's default path writes into those arrays before the stored save
	/// replaces them.
	/// </summary>
	public static void ReadData()
	{
		ReadJsonData();

		numberOfChar = CharInfos.Length;
		numberOfBooster = BoosterInfos.Length;
		// Each character gets g_nCostumeTypeCount consecutive ownership flags.
		userData.OwnCostume = new bool[numberOfChar * ResConstants.g_nCostumeTypeCount];
		userData.BoosterVal = new bool[numberOfBooster];
		userData.UsingCosIds = new int[numberOfChar];
		userData.DidAchievement = new bool[(int)ACName.NO];

		ReadSaveData();
	}
	
	public static void ReadJsonData()
	{
		if(!bReadData)
		{
            if (GameConfig.sdkType == SDKType.HeYouXi)
                AppliedStoreIdx = 0;
            else if (GameConfig.sdkType == SDKType.AiYouXi)
                AppliedStoreIdx = 1;
            else
                AppliedStoreIdx = 0;

            ReadCharInfoFromJson();
            ReadShopInfoFromJson();
            ReadBoosterInfoFromJson();
            ReadBlockInfoFromJson();
            ReadIcicleInfoFromJson();
            ReadPotionInfoFromJson();
            ReadGoldInfoFromJson();
            ReadBuffBoxInfoFromJson();
            ReadBuffInfoFromJson();
            ReadTrapInfoFromJson();
            ReadLevelGoldInfoFromJson();
            bReadData = true;
        }
	}
	
	#endregion

	/// <summary>
	/// Formats the number with group separators, so 1234567 becomes "1,234,567" under a culture
	/// that groups with commas.
	/// </summary>
	public static string Int2String(int num)
	{
		// The #,### pattern prints nothing for zero, so zero is handled here.
		if(num == 0)
			return "0";

		return string.Format("{0:#,###}", num);
	}

	#endregion
}
