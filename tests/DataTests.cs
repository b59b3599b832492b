// The build loads its tables and save, keeps the save in its file and leaves purchases unpaid.
using UnityEngine;
using Xunit;

public class DataTests : Play
{
	[Fact]
	public void EmptyPrefsGiveTheFreshSaveAndEveryTableLoads()
	{
		ResManager.ReadData();
		// ReadData is expected to leave the starting save here: level 1, 8000 gold, 20 cash,
		// character 0 with only costume 0 owned and in use, and the first-game flag set. The other
		// test classes count gold and cash from these amounts.
		SaveDataForm sd = ResManager.userData;
		Assert.Equal(1, sd.UserLevel);
		Assert.Equal(8000, sd.UserGold);
		Assert.Equal(20, sd.UserCash);
		Assert.Equal(0, sd.UsingCharId);
		Assert.True(sd.GetOwnCostume(0, 0));
		Assert.False(sd.GetOwnCostume(0, 1));
		Assert.False(sd.GetOwnCostume(1, 0));
		Assert.Equal(0, sd.GetUsingCosId());
		Assert.True(sd.IsFirstGame);

		// Table sizes: two characters, four boosters numbered 0 to 3, and 50 levels and 4 costumes
		// for character 1.
		Assert.Equal(2, ResManager.numberOfChar);
		Assert.Equal(4, ResManager.numberOfBooster);
		Assert.Equal(50, ResManager.GetCharInfo(1).LevelInfo.Length);
		Assert.Equal(4, ResManager.GetCharInfo(1).CosInfo.Length);
		Assert.True(ResManager.GetShopInfo(11).CashCount > 0);
		Assert.Equal("Booster_HPUp_Name", ResManager.GetBoosterInfo(3).BoosterName);
		// Each lookup uses a code inside its band as checked in CodesFallIntoTheirBands: 6 is a
		// block, 21 a buff box, 41 a potion, 61 gold and 80 a trap.
		Assert.Equal(1386, ResManager.GetBlockInfo(6).MaxHP);
		Assert.True(ResManager.GetPotionInfo(41).PoisonedTime > 0);
		Assert.True(ResManager.GetGoldInfo(61).IncGoldCount > 0);
		Assert.Equal(10, ResManager.GetBuffBoxInfo(21).BuffTable[0].BuffCode);
		Assert.Equal(40, ResManager.GetBuffInfo(40).BuffCode);
		Assert.True(ResManager.GetTrapInfo(80).Damage > 0);
		// 49 is the last level below the 50 entries of LevelInfo, so it still has a price.
		Assert.True(ResManager.GetNextLevelNeedGold(49) > 0);
		Assert.NotNull(ResManager.IcicleInfos);
	}

	[Fact]
	public void SaveComesBackFromItsFile()
	{
		ResManager.ReadData();
		ResManager.userData.UserGold = 1234;
		ResManager.userData.SetOwnCostume(1, 2, true);
		ResManager.WriteSaveData();
		// Replacing userData and reloading PlayerPrefs from the file makes the values below come
		// from disk, not from the object that was written.
		ResManager.userData = new SaveDataForm();

		PlayerPrefs.Load(m_strSavePath);
		ResManager.ReadSaveData();
		Assert.Equal(1234, ResManager.userData.UserGold);
		Assert.True(ResManager.userData.GetOwnCostume(1, 2));

		// A save from before the second character and the last two boosters.
		ResManager.userData.NumberOfChar = 1;
		ResManager.userData.OwnCostume = new bool[10];
		ResManager.userData.UsingCosIds = new int[1];
		ResManager.userData.NumberOfBooster = 2;
		ResManager.userData.BoosterVal = new bool[2];
		// ReadSaveData has to widen this shrunken form to the tables' 2 characters and 4 boosters,
		// leaving the added costume, costume choice and booster slots false or 0.
		ResManager.WriteSaveData();
		ResManager.ReadSaveData();
		Assert.Equal(2, ResManager.userData.NumberOfChar);
		Assert.Equal(4, ResManager.userData.NumberOfBooster);
		Assert.False(ResManager.userData.GetOwnCostume(1, 3));
		Assert.Equal(0, ResManager.userData.UsingCosIds[1]);
		Assert.False(ResManager.userData.BoosterVal[3]);
	}

	[Fact]
	public void CashPurchaseIsUnpaidUnlessTheTestPays()
	{
		Load("Scene_MainUI");
		IAB_ManagerScript iab = Get<IAB_ManagerScript>("IAB_Manager");
		// Billing does not report payment by default, so this request leaves cash at its starting
		// 20. Setting m_bAnswerPaid makes the next request add shop item 7's CashCount.
		iab.RequestBuyingCash(6);
		Assert.Equal(20, ResManager.userData.UserCash);

		AiYouXiBilling.Instance.m_bAnswerPaid = true;
		iab.RequestBuyingCash(7);
		Assert.Equal(20 + ResManager.GetShopInfo(7).CashCount, ResManager.userData.UserCash);
	}

	[Fact]
	public void CodesFallIntoTheirBands()
	{
		// Edges of each band: 0 is empty, 19 is still a block, 20 starts buff boxes, 59 is still a
		// potion, 60 starts gold, 99 is still a trap and 100 is a fever letter.
		Assert.Equal(ResManager.ObjectType.Empty, ResManager.GetObjectType((byte)0));
		Assert.Equal(ResManager.ObjectType.Block, ResManager.GetObjectType((byte)19));
		Assert.Equal(ResManager.ObjectType.BuffBox, ResManager.GetObjectType((byte)20));
		Assert.Equal(ResManager.ObjectType.Potion, ResManager.GetObjectType((byte)59));
		Assert.Equal(ResManager.ObjectType.Gold, ResManager.GetObjectType((byte)60));
		Assert.Equal(ResManager.ObjectType.Trap, ResManager.GetObjectType((byte)99));
		Assert.Equal(ResManager.ObjectType.FeverLetter, ResManager.GetObjectType((byte)100));
		Assert.Equal(ResManager.BuffType.Empty, ResManager.GetBuffType(9));
		Assert.Equal(ResManager.BuffType.Shockwave, ResManager.GetBuffType(10));
		Assert.Equal(ResManager.BuffType.SuperDive, ResManager.GetBuffType(29));
		Assert.Equal(ResManager.BuffType.SuperPower, ResManager.GetBuffType(30));
		Assert.Equal(ResManager.BuffType.Magnet, ResManager.GetBuffType(40));
		// Int2String groups thousands with commas.
		Assert.Equal("0", ResManager.Int2String(0));
		Assert.Equal("1,234,567", ResManager.Int2String(1234567));
	}
}
