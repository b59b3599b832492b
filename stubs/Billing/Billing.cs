// Stand-ins for the two billing SDKs. No payment can be made here: every purchase answers unpaid
// through the callback the game names; only a test's own call may set AiYouXi's m_bAnswerPaid.
using UnityEngine;

public class CmBillingAndroid
{
    public static CmBillingAndroid Instance = new CmBillingAndroid();

    // Answers "index|0", unpaid, by SendMessage to the named object.
    public void DoBilling(bool bUseSms, bool bRepeated, string strBillingIndex, string strCpParam, string strObject, string strCallback)
    {
        GameObject.Find(strObject).SendMessage(strCallback, strBillingIndex + "|0");
    }

    public void ExitWithUI()
    {
        Application.Quit();
    }
}

public class AiYouXiBilling
{
    public static AiYouXiBilling Instance = new AiYouXiBilling();
    public bool m_bAnswerPaid;

    // Answers "1" when paid, "0" when not, to the billing callback on IAB_Manager.
    public void DoBilling(string strPayCode, string strCpParam)
    {
        GameObject.Find("IAB_Manager").SendMessage("OnAiYouXiBillingResult", m_bAnswerPaid ? "1" : "0");
    }

    public void ExitWithUI()
    {
        Application.Quit();
    }

    public void ShowMoreGames()
    {
        Debug.Log("AiYouXiBilling: more games asked");
    }
}
