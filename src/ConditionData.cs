/*
 * Plain data holders for the game tables (characters with level and costume bonuses, shop slots,
 * boosters, map objects, icicle patterns, buffs) and for the persisted user save record. Only
 * SaveDataForm has behaviour. It sizes its arrays from ResConstants counts when constructed and
 * maps character and costume pairs onto one flat ownership array. Every other type here holds
 * fields only and is filled and read elsewhere.
 */
using  UnityEngine;

public class ScoreInfo
{
	public string id;
	public string name;
	public int score;
}

public class CharInfo
{
	public byte CharCode;
	public string CharName;
	public int MaxHP;
	public int ReduceHPPerSec;
	public float VelMove;
	public float VelFall;
	public float VelDash;
	public int BaseAttackPower;
	public float AccFall;
	public float VelFallTerminal;
	public int ReqGold;
	/// <summary>
	/// One entry per costume of this character; costume bonuses use the same Inc* field set as the
	/// level entries below.
	/// </summary>
	public CostumeInfo[] CosInfo;
	public CharLevelInfo[] LevelInfo;
}

public class CharLevelInfo
{
	public byte Level;
	public int IncMaxHP;
	public float IncHPByPotion;
	public float IncVelMove;
	public float IncVelDash;
	public float IncVelFall;
	public int IncPower;
	public float IncBuffTime;
	public int IncSuperDiveDistance;
}

public class CostumeInfo
{
	public byte CostumeCode;
	public int ReqCash;
	public int IncMaxHP;
	public float IncHPByPotion;
	public float IncVelMove;
	public float IncVelDash;
	public float IncVelFall;
	public int IncPower;
	public float IncBuffTime;
	public int IncSuperDiveDistance;
	public string CharDesc;
	public string CharAttackSound;
	public string CharSoundType;
}

public class ShopInfo
{
	public byte ShopSlot;
	public float Bonus;
	public int GoldPrice;
	/// <summary>
	/// IAB_ManagerScript logs this price next to IAB_ID after a purchase has credited CashCount.
	/// </summary>
	public float CashPrice;
	public int GoldCount;
	public int CashCount;
	public string IAB_ID;	// 인앱결제 외부 아이디
}

public class BoosterInfo
{
	public byte BoosterCode;
	public string BoosterName;
	public string BoosterDesc;
	public int ReqBoosterGold;
	public int StartDiveDistance;
	public int IncMaxHP;
	public int IncAttackPower;
	public int ShieldCount;
}

public class SaveDataForm
{
	// User Data
	public byte UserLevel = 1;
	public bool IsFirstLogin = false;
	public int HighScore = 0;
	public int UserGold = 0;
	/// <summary>
	/// A fresh save starts with the balance from this shared constant, not with zero.
	/// </summary>
	public int UserCash = ResConstants.g_nDefaultUserCash;
	
	// Char Data
	public byte UsingCharId = 0;
	public int NumberOfChar = 1;
	
	// Booster Data
	public int NumberOfBooster = 0;
	
	// OP Data
	public bool PlayBGMSound = true;
	public bool PlayEffectSound = true;
	public bool LeftControl = true;
	public bool RightControl = true;
	
	// Own Costume
	public bool[] OwnCostume = new bool[ResConstants.g_nCharTypeCount * ResConstants.g_nCostumeTypeCount];
	
	// Booster Val
	public bool[] BoosterVal = new bool[ResConstants.g_nBoosterMaxCount];
	
	// Game Data
	public bool IsFirstGame = true;
		
	// GCM
	public string GCM_RegistrationId;
	public bool bGCM_Registration;
	public bool bSentGCM_RegistrationId;
	
	// Cosume
	public int[] UsingCosIds = new int[ResConstants.g_nCharTypeCount];
	public bool[] DidAchievement = new bool[ResConstants.g_nAchievementCount];
	
	public int GamePlayCnt = 0;
	
	// Guide
	public bool IsCostumeGuideShown = false;
	public bool IsLevelUpGuideShown = false;
	public bool IsFacebookLoginGuideShown = false;
	public bool IsBoosterUseGuideShown = false;	
	public bool IsFreeGuideShown = false;
	
	// 구글 평가하기
	public int LastRateAppGamePlayCnt = 0;
	
	// Rank Save Data
	public ScoreInfo[] ScoresInfos = new ScoreInfo[10];
	
	// play time
	public float fPlayTime = 0;
	
	public bool bAuthorizedUser = false;
	
	/// <summary>
	/// There is no range check. Ids past the table throw IndexOutOfRangeException, and a costume id
	/// at or above g_nCostumeTypeCount with a valid character reads the next character's block.
	/// </summary>
	public bool GetOwnCostume(int usingCharId, int usingCosId) {
		return OwnCostume[usingCharId * ResConstants.g_nCostumeTypeCount + usingCosId];
	}
	
	public void SetOwnCostume(int usingCharId, int usingCosId, bool bOwn) {
		OwnCostume[usingCharId * ResConstants.g_nCostumeTypeCount + usingCosId] = bOwn;
	}
	
	/// <summary>
	/// Reads the entry of the current UsingCharId and turns a stored -1 into 0, so callers always
	/// get a non-negative costume index.
	/// </summary>
	public int GetUsingCosId() {
		return (UsingCosIds[this.UsingCharId] == -1) ? 0 : UsingCosIds[this.UsingCharId];
	}
	
	/// <summary>
	/// Writes to whichever character UsingCharId names at call time, so when switching both, set
	/// the character first.
	/// </summary>
	public void SetUsingCosId(int cosId) {
		UsingCosIds[this.UsingCharId] = cosId;
	}
}

public class ObjectInfo
{
	public byte ObjectCode;
	public string ObjectName;
}

public class LevelGoldInfo
{
	public byte Level;
	public int NextLevelNeedGold;
}

public class BlockInfo : ObjectInfo
{
	public int MaxHP;
}

public class PotionInfo : ObjectInfo
{
	public int IncHP;
	public float PoisonedTime;
}

public class IcicleInfo
{
	public int MinY;
	public int MaxY;
	public IciclePatternInfoClass[] PatternInfo;
}

public class IciclePatternInfoClass
{
	public float Interval;
	public byte PosType;
	public short PosX;
}
	
public class GoldInfo : ObjectInfo
{
	public int IncGoldCount;
}

// BuffBox는 특정한 버프에 확률을 두어 줄 때 사용됨.
public class BuffBoxInfo : ObjectInfo/* 버프들의 리스트가 온다 */
{
	public BuffTableInfo[] BuffTable;
}

// BuffBox에 쓰이는 버프 리스트. 
public class BuffTableInfo
{
	public byte BuffCode;
	public int Prop;
}

// 버프 리스트
public class BuffInfo
{	
	public byte BuffCode;													// 버프 코드
	public string BuffName; 												// 버프 이름
	public int DurationTime; 												// 지속 시간
	public int IncAttackPower; 												// 강화될 파워의 값
	public int BlockBreakCount; 											// 블록 파괴 개수
	public float VelSuperDive; 												// 슈퍼다이브에 관련된 변수
	public int SuperDiveDistance; 											// 슈퍼다이브 거리
	public short RangeL; 													// 벽으로 막히는 범위 도형(rect)의 left
	public short RangeR; 													// 벽으로 막히는 범위 도형(rect)의 right
	public short RangeT; 													// 벽으로 막히는 범위 도형(rect)의 top
	public short RangeB; 													// 벽으로 막히는 범위 도형(rect)의 bottom
}

public class TrapInfo : ObjectInfo {
	public int Damage;
}
