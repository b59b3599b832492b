/*
 * Runs the level-up panel. Start caches the scene widgets into static fields, fills the labels and
 * chooses between the level-up container and the max-level container. A level-up click compares
 * the player's gold with ResManager.GetNextLevelNeedGold. If there is enough, it stores a callback
 * in NoticeManager.g_afterYes and opens the Notice panel as a yes/no prompt. When the player
 * confirms, that callback spends the gold, raises the level, saves, submits level achievements and
 * refreshes the labels and effect. If there is not enough gold, it shows the gold-shop notice and
 * closes this panel.
 */
using UnityEngine;

public class LevelUpManager : MonoBehaviour
{
    public GameObject objLevelUpEffect;
    public Transform trfLevelUpEffectTransform;

    public static GameObject wdLevelUp;
    public static GameObject wdMaxLevel;

    public static UILabel wUserLevel;
    public static UILabel wNextLevel;
    public static UILabel wMaxLevel;
    public static UILabel wReqGold;

    /// <summary>
    /// GameObject.Find only returns active objects, so these widgets must be active when Start
    /// runs. Because the fields are static, the most recent Start overwrites them.
    /// </summary>
    void Start()
    {
        wdLevelUp = GameObject.Find("Container_Switch1_NoMaxLevel");
        wdMaxLevel = GameObject.Find("Container_Switch1_MaxLevel");

        wUserLevel = GameObject.Find("Label_DynamicText_CurrentLevel").GetComponent<UILabel>();
        wNextLevel = GameObject.Find("Label_DynamicText_NextLevel").GetComponent<UILabel>();
        wMaxLevel = GameObject.Find("Label_DynamicText_MaxLevel").GetComponent<UILabel>();
        wReqGold = GameObject.Find("Label_DynamicText_LevelUp_Price").GetComponent<UILabel>();

        SetLevelUpLabel();
        CallMaxLevelWidget();
    }

    public void LevelUpExitClick()
    {
        GUIManager.CloseRootPanel("LevelUp");
    }

    public void LevelUpButtonClick()
    {
        int nCurUserLevel = ResManager.userData.UserLevel;
        // At or above MAXLEVEL the click only swaps the containers and charges nothing.
        if (nCurUserLevel < ResManager.MAXLEVEL) //Not Max Level
        {
            int nCurUserGold = ResManager.userData.UserGold;
            wdLevelUp.SetActive(true);
            wdMaxLevel.SetActive(false);

            // The lambda captures this value, so the amount charged on Yes equals the amount shown
            // through g_Parameter.
            int nGoldNeeded = ResManager.GetNextLevelNeedGold(ResManager.userData.UserLevel);

            if (nCurUserGold >= nGoldNeeded)
            {
                //Listener
                NoticeManager.g_nNoticeCode = NoticeManager.NoticeType.AskGoldUse;
                NoticeManager.g_Parameter = nGoldNeeded;
                // This runs only when NoticeManager.AfterClick receives an Ask code from the Yes
                // button. Each new prompt replaces the previous callback.
                NoticeManager.g_afterYes = () =>
                {
                    ResManager.userData.UserGold = ResManager.userData.UserGold - nGoldNeeded;
                    // The level is stored through a byte cast, so level 9 becomes 10.
                    ResManager.userData.UserLevel = (byte)(ResManager.userData.UserLevel + 1);
        
                    ResManager.WriteSaveData();

                    // These checks use >= rather than ==, so every threshold already reached is
                    // reserved again on each later level-up. For example, reaching 26 reserves
                    // LEVEL2 and LEVEL25.
                    if (ResManager.userData.UserLevel >= 2)
                    {
                        AchievementMan.ReserveUnlockAchievement(ResManager.ACName.LEVEL2);
                    }
                    if (ResManager.userData.UserLevel >= 25)
                    {
                        AchievementMan.ReserveUnlockAchievement(ResManager.ACName.LEVEL25);
                    }
                    if (ResManager.userData.UserLevel >= 50)
                    {
                        AchievementMan.ReserveUnlockAchievement(ResManager.ACName.LEVEL50);
                    }

                    // Submits once, after all of this level-up's reservations have been made.
                    AchievementMan.SubmitReserved();

                    GUIManager.InitGoldCashLabel();
                    SetLevelUpLabel();
                    ShowLevelUpEffect();

                    if (ResManager.userData.UserLevel >= ResManager.MAXLEVEL)
                        CallMaxLevelWidget();
                };
    
                GUIManager.OpenRootPanel("Notice");
                NoticeManager.NoticePopUpType(true);
            }
            else
            {
                // Yes on this GoShop_Gold notice makes AfterClick open the gold shop. The LevelUp
                // panel is closed either way.
                NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.GoShop_Gold);
                GUIManager.OpenRootPanel("Notice");
                NoticeManager.NoticePopUpType(true);
                LevelUpExitClick();
            }
        }
        else  //Max Level
        {
            wdLevelUp.SetActive(false);
            wdMaxLevel.SetActive(true);
        }
    }

    void CallMaxLevelWidget()
    {
        // This tests exact equality, so any other level shows the level-up container.
        if (ResManager.userData.UserLevel == ResManager.MAXLEVEL) //MAX Level
        {
            wdLevelUp.SetActive(false);
            wdMaxLevel.SetActive(true);

            Debug.Log("here is max Level..");
        }
        else
        {
            wdLevelUp.SetActive(true);
            wdMaxLevel.SetActive(false);

            Debug.Log("Not max Level..");
        }
    }

    void SetLevelUpLabel()
    {
        wUserLevel.text = ResManager.userData.UserLevel.ToString();
        wNextLevel.text = (ResManager.userData.UserLevel + 1).ToString();
        wMaxLevel.text = ResManager.MAXLEVEL.ToString();

        // Below max the price label is rewritten. At max it keeps whatever text it last had.
        if (ResManager.userData.UserLevel < ResManager.MAXLEVEL)
        {
            Debug.Log("update label : " + ResManager.GetNextLevelNeedGold(ResManager.userData.UserLevel));
            wReqGold.text = ResManager.Int2String(ResManager.GetNextLevelNeedGold(ResManager.userData.UserLevel));
        }
    }

    void ShowLevelUpEffect()
    {
        // The clone is parented under the anchor, and its local scale and position are reset so it
        // sits at the anchor's origin.
        GameObject temp = Instantiate(objLevelUpEffect) as GameObject;

        temp.transform.parent = trfLevelUpEffectTransform;
        temp.transform.localScale = new Vector3(1, 1, 1);
        temp.transform.localPosition = new Vector3(0, 0, 0);
    }
}
