// Stand-in for the ex2D sprite kit: sprites and their animations keep names and frames and draw
// nothing; the atlas is a blank placeholder that holds only its sprites' names.
using UnityEngine;

namespace ex2D.Detail
{
    public class exAtlas
    {
        public string[] m_aSpriteName = new string[0];

        public int GetIndexByName(string strName)
        {
            return System.Array.IndexOf(m_aSpriteName, strName);
        }
    }
}

public class exPlane : MonoBehaviour
{
    public enum Anchor { MidCenter, BotCenter }

    public Anchor anchor = Anchor.MidCenter;
}

public class exSprite : exPlane
{
    public ex2D.Detail.exAtlas atlas;
    public string m_strSpriteName = "";

    public void SetSprite(ex2D.Detail.exAtlas newAtlas, int nIndex, bool bUseTextureOffset)
    {
        atlas = newAtlas;
        m_strSpriteName = newAtlas.m_aSpriteName[nIndex];
    }
}

public class exSpriteAnimation : MonoBehaviour
{
    // Every placeholder clip plays for this long.
    public const float fClipLength = 0.3f;

    public string m_strClip = "";
    public int m_nFrame;
    private bool m_bPlaying;
    private float m_fStart;

    public void Play(string strClip)
    {
        m_strClip = strClip;
        m_nFrame = 0;
        m_bPlaying = true;
        m_fStart = Engine.s_fTime;
    }

    public void Stop()
    {
        m_bPlaying = false;
    }

    public bool IsPlaying(string strClip)
    {
        return m_bPlaying && m_strClip == strClip && Engine.s_fTime - m_fStart < fClipLength;
    }

    public void SetFrame(string strClip, int nFrame)
    {
        m_strClip = strClip;
        m_nFrame = nFrame;
        m_bPlaying = false;
    }
}
