using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shaft: lines of GameConfig.nBlockColCnt object codes made by a generator seeded with the
/// map number, shown near the girl as objects under FullScreenAnchor.
/// </summary>
public class MapMan : MonoBehaviour
{
	public GameObject m_prefBlock;
	public GameObject m_prefObject;

	// The first lines are open, so a round starts with a fall.
	private const int nOpenLineCnt = 6;
	private const int nShowLineAbove = 2;
	private const int nShowLineBelow = 8;

	private List<byte[]> m_listLine = new List<byte[]>();
	private Dictionary<int, GameObject[]> m_dicShown = new Dictionary<int, GameObject[]>();
	private System.Random m_rand;
	private bool m_bFeverMode;
	private float m_fLastDepth;
	private Transform trfFullScreen;

	public static float ColumnX(int nCol)
	{
		return (nCol - (GameConfig.nBlockColCnt - 1) / 2.0f) * GameConfig.nBlockSize;
	}

	public void SetNewGame(int nMapIdx)
	{
		trfFullScreen = GameObject.FindGameObjectWithTag("FullScreenAnchor").transform;
		m_rand = new System.Random(nMapIdx);
	}

	public void SetFeverMode(bool bFeverMode)
	{
		m_bFeverMode = bFeverMode;
	}

	/// <summary>
	/// Moves the shown lines with the girl's depth (-y of her position), shows the lines that came
	/// near, drops those above the screen and removes broken blocks.
	/// </summary>
	public void UpdateFrame(Vector3 v3Position)
	{
		float fDepth = -v3Position.y;
		int nGirlLine = (int)(fDepth / GameConfig.nBlockSize);
		foreach (GameObject[] aObj in m_dicShown.Values)
			foreach (GameObject obj in aObj)
				if (obj)
					Utils.TranslateY(obj.transform, fDepth - m_fLastDepth);
		m_fLastDepth = fDepth;

		for (int nLine = System.Math.Max(0, nGirlLine - nShowLineAbove); nLine <= nGirlLine + nShowLineBelow; ++nLine)
		{
			if (!m_dicShown.ContainsKey(nLine))
				ShowLine(nLine, fDepth);
		}

		List<int> listDrop = new List<int>();
		foreach (KeyValuePair<int, GameObject[]> pair in m_dicShown)
		{
			// A line whose lower edge went above the screen is dropped.
			if (LineY(pair.Key, fDepth) - GameConfig.nBlockSize / 2 > GameConfig.nGameHeight / 2)
			{
				listDrop.Add(pair.Key);
				continue;
			}
			for (int nCol = 0; nCol < GameConfig.nBlockColCnt; ++nCol)
			{
				Block block = pair.Value[nCol] ? pair.Value[nCol].GetComponent<Block>() : null;
				if (block != null && block.UpdateFrame() == 2)
					TakeObject(nCol, pair.Key);
			}
		}
		foreach (int nLine in listDrop)
		{
			foreach (GameObject obj in m_dicShown[nLine])
				if (obj)
					Destroy(obj);
			m_dicShown.Remove(nLine);
		}
	}

	public byte GetCode(int nCol, int nLine)
	{
		while (m_listLine.Count <= nLine)
			m_listLine.Add(MakeLine(m_listLine.Count));
		return m_listLine[nLine][nCol];
	}

	public Block GetBlock(int nCol, int nLine)
	{
		GameObject[] aObj;
		if (nCol < 0 || nCol >= GameConfig.nBlockColCnt || nLine < 0 || !m_dicShown.TryGetValue(nLine, out aObj) || !aObj[nCol])
			return null;
		return aObj[nCol].GetComponent<Block>();
	}

	/// <summary>
	/// Open is anything but a block, or a block whose HP is gone.
	/// </summary>
	public bool IsOpen(int nCol, int nLine)
	{
		if (ResManager.GetObjectType(GetCode(nCol, nLine)) != ResManager.ObjectType.Block)
			return true;
		Block block = GetBlock(nCol, nLine);
		return block != null && block.GetBlockHP() <= 0;
	}

	// Empties the cell and removes what was shown there.
	public void TakeObject(int nCol, int nLine)
	{
		GetCode(nCol, nLine);
		m_listLine[nLine][nCol] = 0;
		GameObject[] aObj;
		if (m_dicShown.TryGetValue(nLine, out aObj) && aObj[nCol])
		{
			Destroy(aObj[nCol]);
			aObj[nCol] = null;
		}
	}

	private float LineY(int nLine, float fDepth)
	{
		return Player.nScreenY + fDepth - nLine * GameConfig.nBlockSize;
	}

	/// <summary>
	/// Each cell draws the same two numbers whatever comes of them, so a map number gives the same
	/// lines; deeper lines reach harder blocks, and in fever gold stands where blocks would.
	/// </summary>
	private byte[] MakeLine(int nLine)
	{
		byte[] aCode = new byte[GameConfig.nBlockColCnt];
		int nHardest = System.Math.Min(6, 1 + nLine / 20);
		for (int nCol = 0; nCol < aCode.Length; ++nCol)
		{
			int nDraw = m_rand.Next(100);
			int nPick = m_rand.Next(60);
			if (nLine < nOpenLineCnt)
				continue;
			if (nDraw < 45)
				aCode[nCol] = (byte)(m_bFeverMode ? 60 : 1 + nPick % nHardest);
			else if (nDraw < 55)
				aCode[nCol] = (byte)(60 + nPick % 2);
			else if (nDraw < 58)
				aCode[nCol] = (byte)(40 + nPick % 2);
			else if (nDraw < 60)
				aCode[nCol] = 80;
			else if (nDraw < 62)
				aCode[nCol] = (byte)(20 + nPick % 5);
			else if (nDraw < 63)
				aCode[nCol] = (byte)(100 + nPick % 5);
		}
		return aCode;
	}

	private void ShowLine(int nLine, float fDepth)
	{
		GameObject[] aObj = new GameObject[GameConfig.nBlockColCnt];
		for (int nCol = 0; nCol < aObj.Length; ++nCol)
		{
			byte nCode = GetCode(nCol, nLine);
			ResManager.ObjectType type = ResManager.GetObjectType(nCode);
			if (type == ResManager.ObjectType.Empty)
				continue;
			bool bBlock = type == ResManager.ObjectType.Block;
			aObj[nCol] = Utils.Instant(bBlock ? m_prefBlock : m_prefObject
				, new Vector3(ColumnX(nCol), LineY(nLine, fDepth), bBlock ? GameConfig.zBlock : GameConfig.zObject)
				, trfFullScreen);
			aObj[nCol].name = ObjectName(nCode);
			if (bBlock)
				aObj[nCol].GetComponent<Block>().SetBlockInfo(nCode, ResManager.GetBlockInfo(nCode).MaxHP);
		}
		m_dicShown[nLine] = aObj;
	}

	private string ObjectName(byte nCode)
	{
		switch (ResManager.GetObjectType(nCode))
		{
			case ResManager.ObjectType.Block: return ResManager.GetBlockInfo(nCode).ObjectName;
			case ResManager.ObjectType.BuffBox: return ResManager.GetBuffBoxInfo(nCode).ObjectName;
			case ResManager.ObjectType.Potion: return ResManager.GetPotionInfo(nCode).ObjectName;
			case ResManager.ObjectType.Gold: return ResManager.GetGoldInfo(nCode).ObjectName;
			case ResManager.ObjectType.Trap: return ResManager.GetTrapInfo(nCode).ObjectName;
			default: return "FeverLetter" + (nCode - 100);
		}
	}
}
