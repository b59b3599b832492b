using UnityEngine;

/// <summary>
/// The first-game guide in the game scene; agreeing to it starts the round.
/// </summary>
public class GameTutorial : MonoBehaviour
{
	public void GameStartAgree()
	{
		ResManager.userData.IsFirstGame = false;
		ResManager.WriteSaveData();
		GameObject.Find("GameMan").GetComponent<GameMan>().GameStart();
	}
}
