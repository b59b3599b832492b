/*
 * Runs the play scene. Awake loads saved data and sets the music mute. Start finds the background
 * and map managers, begins a random map, calls Init to find and hide the UI panels, spawns the
 * player, and then either shows the tutorial or starts play. Each Update reads input and, unless
 * paused, advances the player, background and map in that order. Panel references and the player
 * are static so EscapeManager can reach them. Pause, fever mode, results and premium authorization
 * each switch panels, player state and music together.
 */
using UnityEngine;
using JsonFx.Json;
using System;

public class GameMan : MonoBehaviour
{
    public GameObject m_objFeverEdgeEffect;
    public GameObject m_prefPlayer;
    /// <summary>
    /// Static, so other classes can reach the current scene's player; EscapeManager checks it
    /// before pausing.
    /// </summary>
    public static Player m_player;
    private BackgroundMan backMan;
    private MapMan mapMan;

    private Transform trfFullScreen;
    private GameObject m_objPlayer;

    // For KeyLocation
    private GameObject m_objRight;
    private GameObject m_objLeft;
    private GameObject m_objBoth;

    private bool m_bFeverMode;
    /// <summary>
    /// Stops the player, background and map updates in Update; input is still read while it is set.
    /// </summary>
    private bool m_bPaused;

    public static GameObject m_objPanelGame;
    public static GameObject m_objPanelPaused;
    public static GameObject m_objPanelLoadingSmall;
    public static GameObject m_objNewPanelResult;
    public static GameObject m_objNewPanelReplay;
    public static GameObject m_objTutorialPanel;

    public static GameObject m_objNoticePanel;

    public static GameObject m_objAuth;

    public static Stat m_stat;
    private int m_nOrgCardLevel;

    public static EscapeManager escapeManager;

    void Awake()
    {
        // Loads saved data only when ResManager reports that it has not been read yet.
        if (!ResManager.bReadData)
            ResManager.ReadData();
        GetComponent<AudioSource>().mute = !ResManager.userData.PlayBGMSound;    

        Data.Booster.InitBoosterData();
    }

    void Init()
    {
        // All three control pad layouts are found while still active; SetKeyLocation then keeps
        // only one.
        m_objRight = GameObject.Find("Container_Switch1_ControlPadType_RightHand");
        m_objLeft = GameObject.Find("Container_Switch1_ControlPadType_LeftHand");
        m_objBoth = GameObject.Find("Container_Switch1_ControlPadType_BothHands");
        SetKeyLocation();

        // Panels.
        m_objNewPanelResult = GameObject.Find("Panel_GameResult");
        m_objNewPanelReplay = GameObject.Find("Panel_PopUpWindow_GameRelay");
        m_objTutorialPanel = GameObject.Find("Panel_GameGuide");
        m_objNoticePanel = GameObject.Find("Panel_PopUpWindow_Notice");
        
        m_objAuth = GameObject.Find("Panel_PopUpWindow_Notice_PremiumPurchase");
       

        // GameObject.Find and NGUITools.FindActive only see active objects, so these lookups work
        // only before the panels are hidden below.
        UIPanel[] activeUIpanels = NGUITools.FindActive<UIPanel>();
        for (int i = 0; i < activeUIpanels.GetLength(0); ++i)
        {
            if (activeUIpanels[i].name == "PanelGame")
            {
                m_objPanelGame = activeUIpanels[i].gameObject;
            }
            else if (activeUIpanels[i].name == "PanelPaused")
            {
                m_objPanelPaused = activeUIpanels[i].gameObject;              
            }
            else if (activeUIpanels[i].name == "PanelLoadingSmall")
            {
                m_objPanelLoadingSmall = activeUIpanels[i].gameObject;
            }
        }

        // Every panel except the game panel starts hidden.
        m_objTutorialPanel.SetActive(false);
        m_objPanelGame.SetActive(true);
        m_objPanelPaused.SetActive(false);
        m_objPanelLoadingSmall.SetActive(false);
        m_objNewPanelResult.SetActive(false);
        m_objNewPanelReplay.SetActive(false);
        m_objNoticePanel.SetActive(false);
        m_objAuth.SetActive(false);

        trfFullScreen = GameObject.FindGameObjectWithTag("FullScreenAnchor").transform;
    }
    void Start()
    {
        KeyInput.GetTouch(true);

        backMan = GameObject.FindGameObjectWithTag("BackgroundMan").GetComponent<BackgroundMan>();
        mapMan = GameObject.FindGameObjectWithTag("MapMan").GetComponent<MapMan>();
        mapMan.SetNewGame(UnityEngine.Random.Range( 0, 50) );   // 0~49번 맵 중 랜덤으로 한 가지 맵
        Init();
        m_objFeverEdgeEffect.SetActive(false);
        escapeManager = GameObject.Find("EscapeManager").GetComponent<EscapeManager>();

        // Init must run before this, because it sets trfFullScreen, which becomes the player's
        // parent.
        m_objPlayer = Utils.Instant(m_prefPlayer
            , new Vector3(0, 0, GameConfig.zPlayer)
            , trfFullScreen);
        m_player = m_objPlayer.GetComponent<Player>();

        // On a first game, the tutorial panel is shown and pushed onto the back-key stack. Play,
        // the control pads and the music wait for GameStart.
        if (ResManager.userData.IsFirstGame)
        {
            print("FirstGame");
                m_objTutorialPanel.SetActive(true);
                escapeManager.AddUIObj(m_objTutorialPanel);
                m_objPanelGame.SetActive(false);

                m_objRight.SetActive(false);
                m_objLeft.SetActive(false);
                m_objBoth.SetActive(false);

        }
        else
        {
            m_player.ResetForNewGame();
            GetComponent<AudioSource>().Play();
        }
    }

    void SetKeyLocation()
    {
        bool rightBool = ResManager.userData.RightControl;
        bool leftBool = ResManager.userData.LeftControl;

        // A right-only or left-only setting picks that layout; both or neither fall back to the
        // two-hand layout.
        if (rightBool && !leftBool)
        {
            m_objRight.SetActive(true);
            m_objLeft.SetActive(false);
            m_objBoth.SetActive(false);
        }
        else if (!rightBool && leftBool)
        {
            m_objRight.SetActive(false);
            m_objLeft.SetActive(true);
            m_objBoth.SetActive(false);
        }
        else
        {
            m_objRight.SetActive(false);
            m_objLeft.SetActive(false);
            m_objBoth.SetActive(true);
        }
    }

    public void PauseGame()
    {
        // A pause request before the player exists and reports itself initialized is dropped.
        if (!m_player || !m_player.IsInit())
            return;

        m_bPaused = true;
        m_objPanelPaused.gameObject.SetActive(true);
        if (m_player)
            m_player.Pause();
        PauseBGM();

        // Pushing the panel lets the back key resume the game through EscapeManager.
        escapeManager.AddUIObj(m_objPanelPaused.gameObject);
    }

    public void ShowAuth()
    {
        if (!m_player.IsInit())
            return;

        m_bPaused = true;
        m_objAuth.gameObject.SetActive(true);
        if (m_player)
            m_player.Pause();
        PauseBGM();

        escapeManager.AddUIObj(m_objAuth.gameObject);
    }



    public void CancelAuth()
    {
        Application.LoadLevel("Scene_MainUI");
    }

    public void EnterAuth()
    {
        IAB_ManagerScript iap = GameObject.Find("IAB_Manager").GetComponent<IAB_ManagerScript>();
        iap.RequestAuth();
    }

    /// <summary>
    /// A false result changes nothing, so the game stays paused behind the auth panel.
    /// </summary>
    public void AfterAuth(bool bAuthorized)
    {
        if (bAuthorized == true) // 유료회원일시 바로 플레이.
        {
            ResManager.userData.bAuthorizedUser = true;

            ResManager.WriteSaveData();
            m_bPaused = false;
            m_objAuth.SetActive(false);
            ResumeBGM();
            m_player.Resume();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Runs for both values of pauseStatus, so returning to the app also brings up the pause
        // panel.
        PauseGame();
    }

    void Update()
    {
        KeyInput.UpdateFrame();
        if (m_player && !m_bPaused)
            m_player.UpdateFrame();
        if (backMan && !m_bPaused)
            backMan.UpdateFrame();
        // The map is updated with the player's current position each frame.
        if (mapMan && !m_bPaused)
            mapMan.UpdateFrame(m_player.GetPosition());       
    }

    public void TurnBackToUI()
    {
        Application.LoadLevel("Scene_MainUI");
    }

    public void SetFeverMode(bool bFeverMode)
    {        
        // BackgroundMan can end its own fever mode when its fever distance runs out; that does not
        // change this flag or the music pitch.
        m_bFeverMode = bFeverMode;
        backMan.SetFeverMode(m_bFeverMode);
        mapMan.SetFeverMode(m_bFeverMode);
        m_objFeverEdgeEffect.SetActive(m_bFeverMode);
        // Fever mode raises the music pitch to 1.3 and leaving it restores 1.0.
        if (m_bFeverMode)
            PitchBGM(1.3f);
        else
            PitchBGM(1.0f);
    }

    public void ShowResult()
    {
        // The result panel is not shown here. The game panel is hidden and the replay panel comes
        // first; SwitchPanelType("Result", true) later hides the replay panel.
        SwitchPanelType("Game", false);

        SwitchPanelType("Replay", true);
    }

    public static void SwitchPanelType(string type, bool isOn)
    {
        switch (type)
        {
            case "Game":
                m_objPanelGame.SetActive(isOn);
                break;
            case "Replay":
                m_objNewPanelReplay.SetActive(isOn);
                break;
            case "Result":
                m_objNewPanelResult.SetActive(isOn);
                // Showing the result fills its labels and hides the replay panel. The nested call
                // passes false, so it pushes nothing.
                if (isOn)
                {
                    GameObject.Find("ResultMan").GetComponent<ResultMan>().SetResultLabel();
                    SwitchPanelType("Replay", false);
                }
                break;
            case "Loading":
                m_objPanelLoadingSmall.SetActive(isOn);
                break;
            default:
                break;
        }
        // Any switch-on, including an unknown type, rescans the candidates so newly active panels
        // join the back-key stack.
        if (isOn)
        {
            escapeManager.AddUIObj();
        }
    }

    // 게임 튜토리얼에서 시작 누를 시 게임 스타트
    public void GameStart()
    {
        m_objTutorialPanel.SetActive(false);
        m_objPanelGame.SetActive(true);

        SetKeyLocation();
        m_player.ResetForNewGame();
        GetComponent<AudioSource>().Play();

    }

    // 중지 버튼 클릭
    public void OnClickStop()
    {
        PauseGame();
    }

    // 튜토리얼 멈춤, 재생
    public void PauseForTutorial(bool bStop)
    {
        // Unlike PauseGame, this leaves the music running and does not push the pause panel onto
        // the back-key stack.
        if (bStop)
        {
            m_bPaused = true;
            m_objPanelPaused.gameObject.SetActive(true);
            if (m_player)
                m_player.Pause();
        }
        else
        {
            m_bPaused = false;
            m_objPanelPaused.SetActive(false);
            m_player.Resume();
        }
    }

    public void OnClickResultConfirm()
    {
        TurnBackToUI();
    }

    public void OnClickPausedResume()
    {
        // Clears the pause, so Update resumes advancing the player, background and map on the next
        // frame.
        m_bPaused = false;
        m_objPanelPaused.SetActive(false);
        ResumeBGM();
        m_player.Resume();
    }

    public void OnClickPausedMain()
    {
        TurnBackToUI();
    }

    public void StopBGM()
    {
        GetComponent<AudioSource>().Stop();
    }

    public void PauseBGM()
    {
        GetComponent<AudioSource>().Pause();
    }

    public void ResumeBGM()
    {
        GetComponent<AudioSource>().Play();
    }

    public void PitchBGM(float fPitch)
    {
        GetComponent<AudioSource>().pitch = fPitch;
    }
}
