using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps achievements reached until SubmitReserved marks them in the save and hands them to the
/// Google Play manager, when one is in the scene.
/// </summary>
public static class AchievementMan
{
	private static List<ResManager.ACName> m_listReserved = new List<ResManager.ACName>();

	public static void ReserveUnlockAchievement(ResManager.ACName acName)
	{
		if (!m_listReserved.Contains(acName))
			m_listReserved.Add(acName);
	}

	public static void SubmitReserved()
	{
		GameObject gpgManObj = GameObject.Find("GooglePlayGame_Manager");
		foreach (ResManager.ACName acName in m_listReserved)
		{
			ResManager.userData.DidAchievement[(int)acName] = true;
			if (gpgManObj != null)
				gpgManObj.GetComponent<GooglePlayGame_Manager>().UnlockAchievement(ResManager.ACID[(int)acName]);
		}
		m_listReserved.Clear();
		ResManager.WriteSaveData();
	}
}
