using UnityEngine;

/// <summary>
/// Settings panel: control side, music and effect sounds, each shown by an on/off widget pair and
/// saved at once.
/// </summary>
public class SettingManager : MonoBehaviour
{
    public GameObject p_wdCtrlBoth;
    public GameObject p_wdCtrlLeft;
    public GameObject p_wdCtrlRight;
    public GameObject p_wdBGMOff;
    public GameObject p_wdBGMOn;
    public GameObject p_wdSFXOff;
    public GameObject p_wdSFXon;
    
    private static GameObject m_objSelectLangPanel;


    private GameObject m_objGUIManager;
    
	// Use this for initialization
	void Awake()
	{
        // Collected once in Awake; objects created later are not muted or unmuted by
        // SwitchEffectSound.
        allObj = FindObjectsOfType<GameObject>();

        m_objSelectLangPanel = GameObject.Find("Panel_PopUpWindow_Setting_LanguageChange");
        // Found while active, then closed until SwitchSelectLanguage opens it.
        m_objSelectLangPanel.SetActive(false);
	}

    private void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
	{
		m_objGUIManager = GameObject.Find("GUIManager");

        #region Query user control method and set widgets visible or non-visible..
        // Only one flag set picks that side; both set, or neither, shows "both".
        if (ResManager.userData.RightControl && !ResManager.userData.LeftControl)
		{
			p_wdCtrlBoth.SetActive(false);
			p_wdCtrlLeft.SetActive(false);
			p_wdCtrlRight.SetActive(true);
		}
		else if (!ResManager.userData.RightControl && ResManager.userData.LeftControl)
		{
			p_wdCtrlBoth.SetActive(false);
			p_wdCtrlLeft.SetActive(true);
			p_wdCtrlRight.SetActive(false);
		}
		else
		{
			p_wdCtrlBoth.SetActive(true);
			p_wdCtrlLeft.SetActive(false);
			p_wdCtrlRight.SetActive(false);
		}
        #endregion

        //BGM effect sound ON/OFF
        //checked the option about BGM
        if (ResManager.userData.PlayBGMSound == false)
		{
			p_wdBGMOff.SetActive(true);
			p_wdBGMOn.SetActive(false);
		}
		else
		{
			p_wdBGMOff.SetActive(false);
			p_wdBGMOn.SetActive(true);
		}
		
		//SFX sound ON/OFF
		//checked the option about SFX sound
		if (ResManager.userData.PlayEffectSound == false)
		{
			p_wdSFXOff.SetActive(true);
			p_wdSFXon.SetActive(false);
		}
		else
		{
			p_wdSFXOff.SetActive(false);
			p_wdSFXon.SetActive(true);
		}

        escapeManager = GameObject.Find("EscapeManager");
    }

    #region for volume

    public AudioClip clickSound;
    public float clickSoundVolume = 1;
    public float clickSoundMute = 0;

    private GameObject[] allObj;

    private GameObject escapeManager;

    #endregion

    #region UI Handling...
    public void SettingExitClick()
    {
        GUIManager.CloseRootPanel("Setting");
    }
	
	public void SettingGameCtrlBothClick()
	{
		p_wdCtrlBoth.SetActive(true);
		p_wdCtrlLeft.SetActive(false);
		p_wdCtrlRight.SetActive(false);

        ResManager.userData.LeftControl = true;
        ResManager.userData.RightControl = true;

        ResManager.WriteSaveData();
	}
	
	public void SettingGameCtrlLeftClick()
	{
		p_wdCtrlBoth.SetActive(false);
		p_wdCtrlLeft.SetActive(true);
		p_wdCtrlRight.SetActive(false);

        ResManager.userData.LeftControl = true;
        ResManager.userData.RightControl = false;
        ResManager.WriteSaveData();
    }
	
	public void SettingGameCtrlRightClick()
	{
		p_wdCtrlBoth.SetActive(false);
		p_wdCtrlLeft.SetActive(false);
		p_wdCtrlRight.SetActive(true);

        ResManager.userData.LeftControl = false;
        ResManager.userData.RightControl = true;
        ResManager.WriteSaveData();
    }
	
	public void SettingBGMOffClick()
	{
		p_wdBGMOff.SetActive(true);
		p_wdBGMOn.SetActive(false);

        //BGM Off
        m_objGUIManager.GetComponent<AudioSource>().Stop();
        ResManager.userData.PlayBGMSound = false;

        ResManager.WriteSaveData();
	}
	
	public void SettingBGMOnClick()
	{
		p_wdBGMOff.SetActive(false);
        //BGM On
        m_objGUIManager.GetComponent<AudioSource>().Play();
		p_wdBGMOn.SetActive(true);

        ResManager.userData.PlayBGMSound = true;

        ResManager.WriteSaveData();
	}
	
	public void SettingSFXOffClick()
	{
		p_wdSFXOff.SetActive(true);
		p_wdSFXon.SetActive(false);

        //Use effect SFX's state as the global effect's flag
        //그리고 한번에 플레이 되기 위해서 mute로 볼륨을 0으로 조절한다.
        //but must be set volume in options as they are before turn off (confirmed with client)

        ResManager.userData.PlayEffectSound = false;
        // The flag is saved before volumes change, because SwitchEffectSound reads it to choose
        // between the on and mute volumes.
        ResManager.WriteSaveData();

        SwitchEffectSound();
	}
	
	public void SettingSFXOnClick()
	{
		p_wdSFXOff.SetActive(false);
		p_wdSFXon.SetActive(true);

        //Use effect SFX's state as the global effect's flag
        //그리고 한번에 플레이 되기 위해서 mute로 볼륨을 0으로 조절한다.
        //but must be set volume in options as they are before turn off (confirmed with client)

        ResManager.userData.PlayEffectSound = true;
        ResManager.WriteSaveData();

        SwitchEffectSound();
	}
	
	public void SwitchSelectLanguage()
	{
        if (m_objSelectLangPanel.activeInHierarchy == true)
        {

            m_objSelectLangPanel.SetActive(false);
        }
        else if (m_objSelectLangPanel.activeInHierarchy == false)
        {
            m_objSelectLangPanel.SetActive(true);
            // Registered with EscapeManager only when opened, so back can close it.
            escapeManager.GetComponent<EscapeManager>().AddUIObj(m_objSelectLangPanel);
        }
    }
    #endregion

    private void SwitchEffectSound()
    {
        // Effect sound is toggled by setting every UIPlaySound's volume to clickSoundVolume or
        // clickSoundMute rather than disabling components.
        foreach (GameObject obj in allObj)
        {
            if (obj != null && obj.GetComponents<UIPlaySound>() != null)
            {
                UIPlaySound[] temp = obj.GetComponents<UIPlaySound>();

                foreach (UIPlaySound p in temp)
                {
                    // Volumes change only when clickSound is assigned; without it the toggle saves
                    // the flag but changes nothing audible.
                    if (clickSound != null)
                    {
                        if (ResManager.userData.PlayEffectSound)
                        {
                            p.volume = clickSoundVolume;
                        }
                        else
                        {
                            p.volume = clickSoundMute;
                        }
                    }
                }
            }
        }
    }
}
