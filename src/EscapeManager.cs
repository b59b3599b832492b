/*
 * Handles the back key by keeping a stack of open UI panels in arrUIObj. The first mainPanelSize
 * slots hold the scene's main panels, and popups are pushed above them up to arrUIObjSize.
 * OnEnable gathers the panels that may be pushed and works out the scene type. AddUIObj pushes
 * panels and RearrangeUIObj drops any that are no longer active. On an Escape key release,
 * BackUIObj compacts the stack and acts on its top. A main panel on top means a quit prompt in the
 * main UI scene or a pause in a game scene; any other top entry is closed by its own handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class EscapeManager : MonoBehaviour
{
    /// <summary>
    /// Stack storage, which may be longer than the live part; slots from arrUIObjSize up are
    /// unused.
    /// </summary>
    private GameObject[] arrUIObj;
    private List<GameObject> listUIObj = new List<GameObject>();
    private int arrUIObjSize;
    private int mainPanelSize;

    public UIPanel[] mainPanel;

    public UIPanel[] ignorePanel;

    public GameObject[] unconditionalAddObj;

    bool isMainUIScene;

    private GameMan gameMan;
    private ReplayMan replayMan;
    private ResultMan resultMan;

    private GameObject inGameShopObj;
    private ShopManager inGameShop;

    private GameTutorial gameTutorial;

    private bool isUsingKey = true;

    private int backCount = 0;
    
    // Use this for initialization
    void OnEnable()
    {
        // Unity returns only active objects here, so panels inactive at this moment never become
        // candidates for the parameterless AddUIObj.
        GameObject[] objs = FindObjectsOfType<GameObject>();
        foreach (GameObject go in objs)
        {
            // Any object in unconditionalAddObj qualifies. Any other object needs a UIPanel, must
            // not be in ignorePanel, and must not carry a UIScrollView.
            if (IsInUnconditionalAddObj(go) || (!IsInIgnorePanel(go) && go.GetComponent<UIPanel>() != null && go.GetComponent<UIScrollView>() == null))
            {
                listUIObj.Add(go);
            }
        }

        // Capacity starts at the number of candidates; AddUIObj grows it when more are pushed.
        arrUIObj = new GameObject[listUIObj.Count];

        mainPanelSize = mainPanel.Length;
        // Only the main panels count as live at the start; the other slots stay null.
        arrUIObjSize = mainPanelSize;
 
        for (int i = 0; i < arrUIObj.Length; ++i)
        {
            if (i < arrUIObjSize)
            {
                arrUIObj[i] = mainPanel[i].gameObject;
            }
            else
            {
                arrUIObj[i] = null;
            }
        }

        // The scene name picks the mode. Game scenes need the managers looked up below, which must
        // exist under these names.
        if (Application.loadedLevelName == "Scene_MainUI")
        {
            isMainUIScene = true;
        }
        else
        {
            isMainUIScene = false;
        }

        if (!isMainUIScene)
        {
            gameMan = GameObject.Find("GameMan").GetComponent<GameMan>();
            replayMan = GameObject.Find("ReplayMan").GetComponent<ReplayMan>();
            resultMan = GameObject.Find("ResultMan").GetComponent<ResultMan>();
            inGameShopObj = GameObject.Find("Panel_PopUpWindow_Shop");
            inGameShop = GameObject.Find("ShopManager").GetComponent<ShopManager>();
            gameTutorial = GameObject.Find("TutorialMan").GetComponent<GameTutorial>();
        }      
    }

    void Update()
    {
        // Acts on key release, and not at all while SetIsUsingKey(false) is in effect.
        if (isUsingKey && Input.GetKeyUp(KeyCode.Escape))
        {
            BackUIObj();
        }
    }

    public void QuitMainScene()
    {      
        NoticeManager.SetNoticeLabel(NoticeManager.NoticeType.Quit);

        GUIManager.OpenRootPanel("Notice");
        NoticeManager.NoticePopUpType(true);
    }

    public void BackUIObj()    // 뒤로 가기
    {
        // Compacting first means the top entry is an active popup or a main panel.
        RearrangeUIObj();
        // Only main panels remain, so back means leaving. The main UI scene shows a quit prompt; a
        // game scene pauses, but only if no loading or tutorial panel is showing and a player
        // exists.
        if (arrUIObjSize <= mainPanelSize && IsInMainPanel(arrUIObj[arrUIObjSize - 1]))
        {
            // MainPanel에 있는 UIPanel들을 뒤로 했을 때 앱 종료, main agorithm
            if (isMainUIScene)
            {
                QuitMainScene();
            }
            else
            {
                if (!GameMan.m_objPanelLoadingSmall.activeInHierarchy && !GameMan.m_objTutorialPanel.activeInHierarchy && GameMan.m_player)
                {
                    gameMan.PauseGame();
                }
            }                       
        }
        else    // subPanel algorithm
        {
            if (isMainUIScene) // main algorithm
            {                        
                // The notice panel is checked anywhere in the stack, so it is closed first even
                // when another popup sits above it.
                if (IsInUIObj(GUIManager.p_pnNotice))
                {
                    GUIManager.CloseRootPanel("Notice");
                }

                else if (arrUIObj[arrUIObjSize -1] == GUIManager.p_pnSetting)
                {
                    GUIManager.CloseRootPanel("Setting");
                }

                else if (arrUIObj[arrUIObjSize - 1] == GUIManager.p_pnShop)
                {
                    GUIManager.CloseRootPanel("Shop");
                }

                else if (arrUIObj[arrUIObjSize - 1] == GUIManager.p_pnLevelUp)
                {
                    GUIManager.CloseRootPanel("LevelUp");
                }

                else if (arrUIObj[arrUIObjSize - 1] == GUIManager.p_pnSelectCostume)
                {
                    GUIManager.CloseRootPanel("SelectCostume");
                }

                else
                {
                    // Popups without their own close routine are just deactivated, and the next
                    // RearrangeUIObj drops them.
                    arrUIObj[arrUIObjSize - 1].SetActive(false);
                }
            }

            else
            {
                // The pause panel resumes the game only when no result, loading or tutorial panel
                // is active. If the top entry matches none of these branches, nothing is closed.
                if (!GameMan.m_objNewPanelResult.activeInHierarchy && !GameMan.m_objPanelLoadingSmall.activeInHierarchy && !GameMan.m_objTutorialPanel.activeInHierarchy && arrUIObj[arrUIObjSize - 1] == GameMan.m_objPanelPaused)
                {
                    gameMan.OnClickPausedResume();
                }

                else if (arrUIObj[arrUIObjSize - 1] == inGameShopObj)
                {
                    inGameShop.ShopCloseAtGame();
                }

                else if (arrUIObj[arrUIObjSize - 1] == GameMan.m_objNewPanelResult)
                {
                    resultMan.GoMain();
                }

                else if (arrUIObj[arrUIObjSize - 1] == GameMan.m_objNewPanelReplay)
                {
                    replayMan.ExitReplayPanel();
                }

                else if (arrUIObj[arrUIObjSize - 1] == GameMan.m_objTutorialPanel)
                {
                    gameTutorial.GameStartAgree();
                }
                else if (arrUIObj[arrUIObjSize -1] == GameMan.m_objNoticePanel)
                {
                    GameMan.m_objNoticePanel.SetActive(false);
                }
            }

            // If the live count is below the main panel count, the main panel slots are refilled
            // and every main panel is reactivated.
            if (arrUIObjSize < mainPanelSize)   // GameScene or replayScene이면 panelManagerUIPanels 초기화
            {
                arrUIObjSize = mainPanelSize;
                for (int i = 0; i < arrUIObjSize; i++)
                {
                    arrUIObj[i] = mainPanel[i].gameObject;
                    arrUIObj[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Pushes every active candidate not yet in the stack, in candidate-list order rather than the
    /// order the panels were opened.
    /// </summary>
    public void AddUIObj()   // UI를 키거나 끄거나 하면 stack에 쌓거나 빼줌, main algorithm
    {
        for (int i = 0; i < listUIObj.Count; i++)
        {
            if (listUIObj[i].activeInHierarchy)
            {
                bool exist = false;
                for (int j = 0; j < arrUIObjSize; j++)
                {
                    if (listUIObj[i] == arrUIObj[j])
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    // The negated check repeats the loop above, so it is true only when that loop
                    // found no match.
                    if (!IsInUIObj(listUIObj[i]))
                    {           
                        // Grows the array by one slot when it is full, so the stack has no fixed
                        // limit.
                        if (arrUIObjSize == arrUIObj.Length)
                            System.Array.Resize(ref arrUIObj, arrUIObjSize + 1);
                        ++arrUIObjSize;
                        arrUIObj[arrUIObjSize - 1] = listUIObj[i];
                    }
                }
            }
        }
    }

    public void AddUIObj(GameObject obj)    // 뒤로가기 가능하게 UI 추가
    {
        // An object already in the stack stays where it is, so adding it again does not bring it
        // to the top.
        if (!IsInUIObj(obj))
        {
            if (arrUIObjSize == arrUIObj.Length)
                System.Array.Resize(ref arrUIObj, arrUIObjSize + 1);
            ++arrUIObjSize;
            arrUIObj[arrUIObjSize - 1] = obj;
        }
    }

    bool IsInIgnorePanel(GameObject obj)
    {
        bool isIn = false;
        for (int i = 0; i < ignorePanel.Length; ++i)
        {
            if (ignorePanel[i].gameObject == obj)
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    bool IsInUnconditionalAddObj(GameObject obj)
    {
        bool isIn = false;
        for (int i = 0; i < unconditionalAddObj.Length; ++i)
        {
            if (unconditionalAddObj[i].gameObject == obj)
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    bool IsInMainPanel(GameObject obj)
    {
        bool isIn = false;
        for (int i = 0; i < mainPanel.Length; ++i)
        {
            if (mainPanel[i].gameObject == obj)
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    public void SetIsUsingKey(bool value)
    {
        isUsingKey = value;
    }

    bool IsInUIObj(GameObject obj)
    {
        bool isIn = false;
        for (int i = 0; i < arrUIObjSize; ++i)
        {
            // Compares by reference, over the live part only.
            if (arrUIObj[i].gameObject == obj)
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    public void RearrangeUIObj()    // 비활성화된 UI 삭제
    {
        // Main panel slots are never removed, even when inactive.
        for (int i = mainPanelSize; i < arrUIObjSize; ++i)
        {
            if (arrUIObj[i] == null || !arrUIObj[i].activeInHierarchy)
            {
                --arrUIObjSize;
                // Shifts the whole tail of the array left and clears each vacated slot; i-- then
                // rechecks the index that now holds the next entry. With one main panel and [M, A,
                // B, C] where B is inactive, B is removed, leaving [M, A, C, null] with a count of
                // 3.
                for (int j = i + 1; j < arrUIObj.Length; ++j)
                {
                    arrUIObj[j - 1] = arrUIObj[j];
                    arrUIObj[j] = null;
                }
                i--;
            }
        }
    }

    public void DeleteDuplicationUIObj()
    {
        // Keeps the highest copy of each panel. With [M, A, B, A], the lower A is cleared, and a
        // later RearrangeUIObj leaves [M, B, A].
        for (int i = mainPanelSize; i < arrUIObjSize; ++i)
        {
            // Matches are set to null rather than removed; a later RearrangeUIObj removes them.
            for (int j = i - 1; j >= mainPanelSize; --j)
            {
                if (arrUIObj[i] == arrUIObj[j])
                {
                    arrUIObj[j] = null;
                }
            }
        }
    }   
}
