using System;
using UnityEngine;

/// <summary>
/// The girl: falls through open cells, hits the block under her, moves a column at a time, takes
/// what she passes through and loses HP as time goes. GameMan runs her only while not paused.
/// </summary>
public class Player : MonoBehaviour
{
	// Metres a player without the premium purchase may fall in one round.
	public const int nTrialLimitMeter = 100;
	// Her height under FullScreenAnchor; the lines move past her.
	public const int nScreenY = 175;
	// Seconds between two hits on the block under her.
	private const float fHitInterval = 0.2f;
	private const int nFeverLetterCnt = 5;

	public static bool g_bIsDie;
	public Stat m_stat;

	private GameMan gameMan;
	private MapMan mapMan;
	private BackgroundMan backMan;
	private CharInfo m_charInfo;

	private bool m_bInit;
	private bool m_bPause;
	private bool m_bDead;
	private bool m_bAuthShown;

	private int m_nMaxHP;
	private float m_fHP;
	private int m_nPower;
	private float m_fVelFall;
	private float m_fHPByPotion;
	private float m_fBuffTime;
	private int m_nSuperDiveInc;
	private int m_nShield;

	private int m_nCol;
	private float m_fDepth;
	private float m_fVel;
	private float m_fScroll;
	private float m_fHitWait;

	private float m_fPoisonTime;
	private float m_fPowerTime;
	private int m_nPowerInc;
	private float m_fMagnetTime;
	private int m_nDiveLine;
	private float m_fVelDive;
	private bool[] m_abLetter = new bool[nFeverLetterCnt];
	private int m_nFeverEndLine = -1;

	/// <summary>
	/// Stats of the character in use plus its level, costume and booster increments; HP full, a new
	/// Stat, the start dive of the booster.
	/// </summary>
	public void ResetForNewGame()
	{
		gameMan = GameObject.Find("GameMan").GetComponent<GameMan>();
		mapMan = GameObject.FindGameObjectWithTag("MapMan").GetComponent<MapMan>();
		backMan = GameObject.FindGameObjectWithTag("BackgroundMan").GetComponent<BackgroundMan>();

		SaveDataForm sd = ResManager.userData;
		m_charInfo = ResManager.GetCharInfo(sd.UsingCharId);
		CharLevelInfo li = m_charInfo.LevelInfo[sd.UserLevel - 1];
		CostumeInfo ci = m_charInfo.CosInfo[sd.GetUsingCosId()];
		m_nMaxHP = m_charInfo.MaxHP + li.IncMaxHP + ci.IncMaxHP + Data.Booster.IncMaxHP;
		m_nPower = m_charInfo.BaseAttackPower + li.IncPower + ci.IncPower + Data.Booster.IncAttackPower;
		m_fVelFall = m_charInfo.VelFall + li.IncVelFall + ci.IncVelFall;
		m_fHPByPotion = li.IncHPByPotion + ci.IncHPByPotion;
		m_fBuffTime = li.IncBuffTime + ci.IncBuffTime + Data.Booster.IncBuffTime;
		m_nSuperDiveInc = li.IncSuperDiveDistance + ci.IncSuperDiveDistance;
		m_nShield = Data.Booster.ShieldCount;

		m_fHP = m_nMaxHP;
		m_stat = new Stat();
		m_stat.nDistance = 10;
		m_nCol = GameConfig.nBlockColCnt / 2;
		m_fDepth = 0;
		m_fVel = m_fVelFall;
		g_bIsDie = false;
		m_bDead = false;
		m_bAuthShown = false;
		Dive(Data.Booster.StartDiveLine, ResManager.GetBuffInfo(20).VelSuperDive);
		m_bInit = true;
		transform.localPosition = new Vector3(MapMan.ColumnX(m_nCol), nScreenY, GameConfig.zPlayer);
	}

	public bool IsInit()
	{
		return m_bInit;
	}

	public void Pause()
	{
		m_bPause = true;
	}

	public void Resume()
	{
		m_bPause = false;
	}

	// After a paid continue: HP full again, the round goes on where it stopped.
	public void ReplayGame()
	{
		m_fHP = m_nMaxHP;
		m_bDead = false;
	}

	public float GetHP()
	{
		return m_fHP;
	}

	// Her place in the shaft: x of her column, y minus the pixels fallen.
	public Vector3 GetPosition()
	{
		return new Vector3(MapMan.ColumnX(m_nCol), -m_fDepth, 0);
	}

	public void UpdateFrame()
	{
		// Past the trial limit only the premium purchase lets the round go on.
		if (!m_bInit || m_bPause || m_bDead || (m_bAuthShown && !ResManager.userData.bAuthorizedUser))
			return;
		float dt = Time.deltaTime;

		KeyInput.Type input = KeyInput.GetTouch(true);
		if (input == KeyInput.Type.Left || input == KeyInput.Type.Right)
			MoveSide(input == KeyInput.Type.Left ? -1 : 1);
		else if (input == KeyInput.Type.Down)
			Hit();

		m_fPoisonTime -= dt;
		m_fPowerTime -= dt;
		m_fMagnetTime -= dt;

		Fall(dt);
		if (IsStanding())
		{
			m_fHitWait -= dt;
			if (m_fHitWait <= 0)
				Hit();
		}
		if (m_fMagnetTime > 0)
			Magnet();

		// Poison makes HP drain twice as fast.
		m_fHP -= m_charInfo.ReduceHPPerSec * dt * (m_fPoisonTime > 0 ? 2 : 1);
		m_stat.nScore = (m_stat.nDistance - 10) * 10 + m_stat.nGoldGain;

		int nScroll = (int)m_fScroll;
		m_fScroll -= nScroll;
		backMan.SetScroll(nScroll);
		transform.localPosition = new Vector3(MapMan.ColumnX(m_nCol), nScreenY, GameConfig.zPlayer);

		if (m_fHP <= 0)
		{
			m_fHP = 0;
			m_bDead = true;
			g_bIsDie = true;
			gameMan.ShowResult();
		}
		else if (!ResManager.userData.bAuthorizedUser && !m_bAuthShown && m_stat.nDistance - 10 >= nTrialLimitMeter)
		{
			m_bAuthShown = true;
			gameMan.ShowAuth();
		}
	}

	/// <summary>
	/// What she passes through is taken: gold, a potion, a trap, a buff box or a fever letter.
	/// </summary>
	public void Take(byte nCode)
	{
		switch (ResManager.GetObjectType(nCode))
		{
			case ResManager.ObjectType.Gold:
				m_stat.nGoldGain += ResManager.GetGoldInfo(nCode).IncGoldCount;
				break;
			case ResManager.ObjectType.Potion:
				PotionInfo pi = ResManager.GetPotionInfo(nCode);
				if (pi.PoisonedTime > 0)
				{
					if (!Data.Booster.NoPoisonPotion)
						m_fPoisonTime = pi.PoisonedTime;
				}
				else
					m_fHP = Math.Min(m_nMaxHP, m_fHP + pi.IncHP + m_fHPByPotion);
				break;
			case ResManager.ObjectType.Trap:
				if (m_nShield > 0)
					--m_nShield;
				else
					m_fHP -= ResManager.GetTrapInfo(nCode).Damage;
				break;
			case ResManager.ObjectType.BuffBox:
				ApplyBuff(DrawBuff(ResManager.GetBuffBoxInfo(nCode)));
				break;
			case ResManager.ObjectType.FeverLetter:
				m_abLetter[nCode - 100] = true;
				if (Array.TrueForAll(m_abLetter, b => b))
				{
					m_abLetter = new bool[nFeverLetterCnt];
					m_nFeverEndLine = CurLine() + GameConfig.nBaseFeverLine + Data.Booster.IncFeverLine;
					gameMan.SetFeverMode(true);
				}
				break;
		}
	}

	private int CurLine()
	{
		return (int)(m_fDepth / GameConfig.nBlockSize);
	}

	private bool IsAligned()
	{
		return m_fDepth == CurLine() * GameConfig.nBlockSize;
	}

	private bool IsStanding()
	{
		return IsAligned() && !mapMan.IsOpen(m_nCol, CurLine() + 1);
	}

	// One column aside when that cell is open; a block there is shaken.
	private void MoveSide(int nDir)
	{
		int nCol = m_nCol + nDir;
		int nLine = CurLine();
		if (nCol < 0 || nCol >= GameConfig.nBlockColCnt)
			return;
		if (!mapMan.IsOpen(nCol, nLine) || !(IsAligned() || mapMan.IsOpen(nCol, nLine + 1)))
		{
			Block block = mapMan.GetBlock(nCol, mapMan.IsOpen(nCol, nLine) ? nLine + 1 : nLine);
			if (block != null)
				block.SetHWave(0);
			return;
		}
		m_nCol = nCol;
		PassCell(nCol, nLine);
	}

	// Falls while the cell below is open; each line passed counts one more.
	private void Fall(float dt)
	{
		if (m_nDiveLine > 0)
			m_fVel = m_fVelDive;
		else
			m_fVel = Math.Min(m_fVel + m_charInfo.AccFall * dt, m_charInfo.VelFallTerminal);

		float fMove = m_fVel * dt;
		while (fMove > 0 && !m_bDead)
		{
			int nLine = CurLine();
			if (IsAligned())
			{
				if (m_nDiveLine > 0)
					BreakBlock(m_nCol, nLine + 1, 0);
				if (!mapMan.IsOpen(m_nCol, nLine + 1))
				{
					m_fVel = m_fVelFall;
					return;
				}
			}
			float fNext = (nLine + 1) * GameConfig.nBlockSize;
			float fStep = Math.Min(fMove, fNext - m_fDepth);
			m_fDepth += fStep;
			m_fScroll += fStep;
			fMove -= fStep;
			if (m_fDepth >= fNext)
			{
				m_fDepth = fNext;
				PassLine(nLine + 1);
			}
		}
	}

	private void PassLine(int nLine)
	{
		m_stat.nDistance++;
		if (m_nDiveLine > 0)
			--m_nDiveLine;
		PassCell(m_nCol, nLine);
		if (m_nFeverEndLine >= 0 && nLine >= m_nFeverEndLine)
		{
			m_nFeverEndLine = -1;
			gameMan.SetFeverMode(false);
		}
	}

	private void PassCell(int nCol, int nLine)
	{
		byte nCode = mapMan.GetCode(nCol, nLine);
		if (ResManager.GetObjectType(nCode) == ResManager.ObjectType.Block)
			return;
		Take(nCode);
		mapMan.TakeObject(nCol, nLine);
	}

	// Hits the block under her at once.
	private void Hit()
	{
		m_fHitWait = fHitInterval;
		Block block = IsAligned() ? mapMan.GetBlock(m_nCol, CurLine() + 1) : null;
		if (block == null || block.GetBlockHP() <= 0)
			return;
		block.ReduceHP(m_nPower + (m_fPowerTime > 0 ? m_nPowerInc : 0));
		block.SetVWave(0);
	}

	private bool BreakBlock(int nCol, int nLine, float fDelay)
	{
		Block block = mapMan.GetBlock(nCol, nLine);
		if (block == null || block.GetBlockHP() <= 0)
			return false;
		block.SetDelayBreak(fDelay);
		block.ReduceHP(block.GetBlockHP());
		return true;
	}

	private void Dive(int nLineCnt, float fVelDive)
	{
		m_nDiveLine = nLineCnt;
		m_fVelDive = fVelDive;
	}

	// The gold in the neighbouring columns, on her line and the next.
	private void Magnet()
	{
		for (int nCol = m_nCol - 1; nCol <= m_nCol + 1; nCol += 2)
			for (int nLine = CurLine(); nLine <= CurLine() + 1; ++nLine)
				if (nCol >= 0 && nCol < GameConfig.nBlockColCnt
					&& ResManager.GetObjectType(mapMan.GetCode(nCol, nLine)) == ResManager.ObjectType.Gold)
					PassCell(nCol, nLine);
	}

	// One buff code of the box's table, weighted by Prop.
	private byte DrawBuff(BuffBoxInfo box)
	{
		int nTotal = 0;
		foreach (BuffTableInfo bt in box.BuffTable)
			nTotal += bt.Prop;
		int nDraw = UnityEngine.Random.Range(0, nTotal);
		foreach (BuffTableInfo bt in box.BuffTable)
		{
			if (nDraw < bt.Prop)
				return bt.BuffCode;
			nDraw -= bt.Prop;
		}
		return 0;
	}

	private void ApplyBuff(byte nBuffCode)
	{
		BuffInfo bi = ResManager.GetBuffInfo(nBuffCode);
		switch (ResManager.GetBuffType(nBuffCode))
		{
			case ResManager.BuffType.SuperPower:
				m_nPowerInc = bi.IncAttackPower;
				m_fPowerTime = bi.DurationTime + m_fBuffTime;
				break;
			case ResManager.BuffType.SuperDive:
				Dive(bi.SuperDiveDistance + m_nSuperDiveInc, bi.VelSuperDive);
				break;
			case ResManager.BuffType.Shockwave:
				// Blocks in range break one after another.
				int nBroken = 0;
				for (int nLine = CurLine() - bi.RangeT; nLine <= CurLine() + bi.RangeB; ++nLine)
					for (int nCol = m_nCol - bi.RangeL; nCol <= m_nCol + bi.RangeR; ++nCol)
						if (nBroken < bi.BlockBreakCount && BreakBlock(nCol, nLine, 0.1f * nBroken))
							++nBroken;
				break;
			case ResManager.BuffType.Magnet:
				m_fMagnetTime = bi.DurationTime + m_fBuffTime;
				break;
		}
	}
}
