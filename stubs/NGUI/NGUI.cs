// Stand-in for the NGUI kit: widgets keep their text, sprite and value, tweens keep time only,
// and Localization reads Resources/Localization.txt. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Trigger { OnClick }

    public enum Direction { Forward }
}

public class UIPanel : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Font trueTypeFont;
    public FontStyle fontStyle;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float fillAmount = 1;

    public void MakePixelPerfect()
    {
    }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1;
}

public class UIPlayTween : MonoBehaviour
{
    public AnimationOrTween.Trigger trigger;
    public GameObject tweenTarget;
    public bool includeChildren;
    public AnimationOrTween.Direction playDirection;
    public bool resetOnPlay;
}

// Fills its label from Localization when enabled and when OnLocalize is broadcast.
public class UILocalize : MonoBehaviour
{
    public string key;

    void OnEnable()
    {
        OnLocalize(Localization.instance);
    }

    void OnLocalize(Localization loc)
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl != null && !string.IsNullOrEmpty(key))
            lbl.text = loc.Get(key);
    }
}

// One row a key, one column a language code; the first column is the starting language.
public class Localization
{
    private static Localization s_instance;
    private Dictionary<string, string[]> m_dicText = new Dictionary<string, string[]>();
    private string[] m_aLanguage;
    private string m_strLanguage;

    public static Localization instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new Localization();
                string[] aLine = ((TextAsset)Resources.Load("Localization")).text.Split('\n');
                s_instance.m_aLanguage = aLine[0].Trim().Split(',').Skip(1).ToArray();
                foreach (string strLine in aLine.Skip(1).Where(l => l.Trim().Length > 0))
                {
                    string[] aCell = strLine.TrimEnd('\r').Split(',');
                    s_instance.m_dicText[aCell[0]] = aCell.Skip(1).ToArray();
                }
                s_instance.m_strLanguage = s_instance.m_aLanguage[0];
            }
            return s_instance;
        }
    }

    public string currentLanguage
    {
        get { return m_strLanguage; }
        set
        {
            m_strLanguage = value;
            NGUITools.Broadcast("OnLocalize", this);
        }
    }

    // A key it lacks comes back as the key.
    public string Get(string strKey)
    {
        string[] aText;
        int nColumn = System.Array.IndexOf(m_aLanguage, m_strLanguage);
        if (!m_dicText.TryGetValue(strKey, out aText) || nColumn < 0 || nColumn >= aText.Length)
            return strKey;
        return aText[nColumn];
    }

    public static string Localize(string strKey)
    {
        return instance.Get(strKey);
    }
}

public static class NGUITools
{
    public static T[] FindActive<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>();
    }

    public static void Broadcast(string strMethod, object param)
    {
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
            go.SendMessage(strMethod, param, SendMessageOptions.DontRequireReceiver);
    }
}

// A tween only keeps time: it plays when enabled or on PlayForward, and when its duration has
// passed it sends OnFinishedTween to its object.
public class UITweener : MonoBehaviour
{
    public float duration = 1;
    private float m_fElapsed;
    private bool m_bPlaying;

    void OnEnable()
    {
        ResetToBeginning();
        m_bPlaying = true;
    }

    public void ResetToBeginning()
    {
        m_fElapsed = 0;
    }

    public void PlayForward()
    {
        m_bPlaying = true;
    }

    void Update()
    {
        if (!m_bPlaying)
            return;
        m_fElapsed += Time.deltaTime;
        if (m_fElapsed >= duration)
        {
            m_bPlaying = false;
            gameObject.SendMessage("OnFinishedTween", SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class TweenAlpha : UITweener { }
public class TweenColor : UITweener { }
public class TweenHeight : UITweener { }
public class TweenOrthoSize : UITweener { }
public class TweenPosition : UITweener { }
public class TweenRotation : UITweener { }
public class TweenScale : UITweener { }
public class TweenTransform : UITweener { }
public class TweenVolume : UITweener { }
public class TweenWidth : UITweener { }
