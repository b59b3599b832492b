/*
 * Provides Google Play login, leaderboard, achievement, score and close entry points as public
 * methods, but their bodies are empty, so calling them has no effect.
 */
using UnityEngine;

public class GooglePlayGame_Manager : MonoBehaviour
{
    private AndroidJavaObject androidJavaObject = null;

    void Awake()
    {
    }

    public void OpenLeaderBoard()
    {
    }

    public void Login()
    {
    }

    public void OpenAchievement()
    {
    }

    public void SubmitScore(int nScore)
    {
    }

    public void UnlockAchievement(string ACID)
    {
    }

    public void CloseClick()
    {
        
    }
}
