/*
 * Fills the result panel after a run and handles leaving it. Start looks up scene objects by name.
 * SetResultLabel, called when the run ends, reads the player's Stat, picks the best-score or
 * normal layout, updates and saves HighScore, and may start the best-score effect. Earned gold
 * waits in m_nGoldVal and is added to the save only by GoMain or ReStart. Most references are
 * static, so they point at whichever instance ran Start last.
 */
using System.Collections;
using UnityEngine;

public class ResultMan : MonoBehaviour 
{
	public GameObject objTweenBestScoreMark;

	public GameObject objBestScoreEffect;
	public Transform  trfBestScoreEffectTransform;

	public bool  isPlayTweenBestScoreMark = false;
	
	static GameObject m_objBestScore;
	static GameObject m_objNoBestScore;
	static GameObject m_objFBConnection;
	static UILabel m_lblDistance;
	static UILabel m_lblGold;
	static UILabel m_lblBestScore;
	static UILabel m_lblNormalScore;
	static UILabel m_lblNomalBestScore;	
	
	exSpriteAnimation m_aniCharIdle;
	
	static Stat m_stat;
	static int m_nGoldVal;
	static int m_nHighScore;
	
	void Start () 
	{	
		m_objBestScore = GameObject.Find("Container_Switch1_IsBestScore");
		m_objNoBestScore = GameObject.Find("Container_Switch1_IsNoBestScore");
		m_lblDistance = GameObject.Find("Label_DynamicText_DistanceValue").GetComponent<UILabel>();
		m_lblGold = GameObject.Find("Label_DynamicText_GoldValue").GetComponent<UILabel>();
		m_lblBestScore = GameObject.Find("Label_DynamicText_BestScoreValue").GetComponent<UILabel>();
		m_lblNormalScore = GameObject.Find("Label_DynamicText_NormalScoreValue").GetComponent<UILabel>();
		m_lblNomalBestScore = GameObject.Find("Label_DynamicText_NomalBestScoreValue").GetComponent<UILabel>();
		
		m_aniCharIdle = GameObject.Find("Texture_Character_ResultAnimation").GetComponent<exSpriteAnimation>();
			
		m_objBestScore.SetActive(false);
		m_objNoBestScore.SetActive(false);
		
		FBConnection();	
		SetCharAnimation();
	}
	
	public void SetResultLabel()
	{
		GameMan.SwitchPanelType("Replay", false);
		
		m_stat = GameMan.m_player.m_stat;
		// Displayed distance is offset by 10, so a stat of 250 shows "240 m".
		int nDistance = m_stat.nDistance - 10;
		m_nGoldVal = m_stat.nGoldGain;
		int nScore = m_stat.nScore;
		m_nHighScore = ResManager.userData.HighScore;

		// A tie counts as a new best, so equalling the stored high score shows the best-score
		// layout.
		if ( nScore >= m_nHighScore ) 
		{
			m_objBestScore.SetActive(true);
			m_objNoBestScore.SetActive(false);
			m_lblBestScore.text = ResManager.Int2String(nScore);	
			ResManager.userData.HighScore = nScore;

			// The flag stops the effect coroutine from starting again if SetResultLabel runs more
			// than once; ReStart clears it.
			if (isPlayTweenBestScoreMark == false)
			{
				isPlayTweenBestScoreMark = true;
				StartCoroutine("PlayBestScoreEffect");
			}

		} else 
		{
			m_objBestScore.SetActive(false);
			m_objNoBestScore.SetActive(true);
			m_lblNormalScore.text = ResManager.Int2String(nScore);
			m_lblNomalBestScore.text = ResManager.Int2String(m_nHighScore);
		}
		
		m_lblDistance.text = ResManager.Int2String(nDistance) + " m";
		m_lblGold.text = "+ " + ResManager.Int2String(m_nGoldVal);

		// Saves the new HighScore now; the run's gold is added later by GoMain or ReStart.
		ResManager.WriteSaveData();
	}	
	
	void SetCharAnimation()
	{
		int charId = ResManager.userData.UsingCharId;
		int cosId = ResManager.userData.GetUsingCosId();
		// The clip name is built from the ids, so character 1 with costume 2 plays
		// "Char1_2_Idle_HD".
		m_aniCharIdle.Play("Char" + charId + "_" + cosId + "_Idle_HD");
	}
	
	public void GoMain()
	{	
		
		// Each call adds m_nGoldVal, which stays set until the scene changes.
		ResManager.userData.UserGold += m_nGoldVal;
		ResManager.WriteSaveData();

		// Being static, the death flag would otherwise carry across the scene load.
		Player.g_bIsDie = false;

		GameObject googleMobileAdsObj = GameObject.Find("GoogleMobileAds");
		if (null != googleMobileAdsObj) {
		}
		
		Application.LoadLevel("Scene_MainUI");
	}
	
	public void ReStart()
	{
		
		ResManager.userData.UserGold += m_nGoldVal;
		ResManager.WriteSaveData();
		isPlayTweenBestScoreMark = false;
		Application.LoadLevel("Scene_Game");
	}
	
	void FBConnection()
	{		
	}

	/// <summary>
	/// Waits briefly after the layout switch, then places the effect under
	/// trfBestScoreEffectTransform at unit scale, 16 units below that parent's origin.
	/// </summary>
	IEnumerator PlayBestScoreEffect()		
	{
		yield return new WaitForSeconds(0.2f);
		GameObject effectBestScore = Instantiate(objBestScoreEffect) as GameObject;
		effectBestScore.transform.parent = trfBestScoreEffectTransform;
		effectBestScore.transform.localScale =new Vector3 (1f,1f,1f);
		effectBestScore.transform.localPosition = new Vector3(0,-16f,0);
		
		// Both tweens are reset to their start before playing forward, so they replay from the
		// beginning each time.
		objTweenBestScoreMark.GetComponent<TweenPosition>().ResetToBeginning();
		objTweenBestScoreMark.GetComponent<TweenScale>().ResetToBeginning();
		objTweenBestScoreMark.GetComponent<TweenPosition>().PlayForward();
		objTweenBestScoreMark.GetComponent<TweenScale>().PlayForward();
	}
}
