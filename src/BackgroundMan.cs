/*
 * Scrolls a column of five background sprites. Start stacks them downward from the top of the
 * screen, and SetScroll queues a scroll amount and adds it to a distance tally. UpdateFrame moves
 * every sprite by the queued amount. When the top sprite has left the screen, it destroys that
 * sprite and adds a new one at the bottom. The new sprite's image depends on the distance scrolled
 * so far, or on fever mode, which SetFeverMode turns on and which ends here once the fever tally
 * passes a limit.
 */
using UnityEngine;

public class BackgroundMan : MonoBehaviour {

    /// <summary>
    /// Start fills indices 0 to 4 by hand, so this count and Start must change together.
    /// </summary>
    private int m_nObjCount = 5;

    /// <summary>
    /// The top piece's bottom edge sits 270 below the top of the screen.
    /// </summary>
    private int m_nBackUp_Height = 270;
    /// <summary>
    /// Spacing between bottom edges of stacked lower pieces.
    /// </summary>
    private int m_nBackDown_Height = 405;

    public GameObject m_prefBackground;
    private GameObject[] m_aObjBack;
    private Transform[] m_aTrfBack;

    /// <summary>
    /// Scroll waiting for the next UpdateFrame, which sets it back to zero after applying it.
    /// </summary>
    private int m_nHaveToScroll;
    /// <summary>
    /// Distance scrolled outside fever mode; UpdateFrame uses it to pick the image for each new
    /// lower piece.
    /// </summary>
    private int m_nAccumHeight;
    
    private bool m_bFeverMode;
    private int m_nAccumHeightForFever;

    private Transform trfFullScreen;

    private GameObject MakeNewSprite(string strSpriteName, float y)
    {
        GameObject obj = Utils.Instant(m_prefBackground, new Vector3(0, y, GameConfig.zBackground), trfFullScreen);
        exSprite sprite = obj.GetComponent<exSprite>();
        // BotCenter anchoring makes the y passed in the bottom edge of the sprite.
        sprite.anchor = exPlane.Anchor.BotCenter;
        sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName(strSpriteName), false);
        return obj;
    }

    // Use this for initialization
    void Start()
    {
        trfFullScreen = GameObject.FindGameObjectWithTag("FullScreenAnchor").transform;
        m_aObjBack = new GameObject[m_nObjCount];
        m_aTrfBack = new Transform[m_nObjCount];
        // With a game height of 960, the top piece's bottom is at 480 + 1 - 270 = 211, and the
        // four lower pieces follow at -194, -599, -1004 and -1409.
        int y = GameConfig.nGameHeight / 2 + 1 - m_nBackUp_Height;
        m_aObjBack[0] = MakeNewSprite("back_up", y);
        y -= m_nBackDown_Height;
        m_aObjBack[1] = MakeNewSprite("back_down1", y);
        y -= m_nBackDown_Height;
        m_aObjBack[2] = MakeNewSprite("back_down1", y);
        y -= m_nBackDown_Height;
        m_aObjBack[3] = MakeNewSprite("back_down1", y);
        y -= m_nBackDown_Height;
        m_aObjBack[4] = MakeNewSprite("back_down1", y);
        for (int i = 0; i < m_nObjCount; ++i)
            m_aTrfBack[i] = m_aObjBack[i].GetComponent<Transform>();
    }

	public void SetScroll(int nScroll)
    {
        // Each call replaces the pending amount, but every call is added to a tally.
        m_nHaveToScroll = nScroll;

        if (m_bFeverMode)
            m_nAccumHeightForFever += nScroll;
        else
            m_nAccumHeight += nScroll;
    }

    public void SetFeverMode(bool bFeverMode)
    {
        m_bFeverMode = bFeverMode;
        // The fever tally restarts both on entering and on leaving fever mode.
        m_nAccumHeightForFever = 0;
    }

    public void UpdateFrame()
    {
        if (m_nHaveToScroll != 0)
        {
            for (int i = 0; i < m_nObjCount; ++i)
            {
                // A positive scroll moves every piece up together, keeping the 405 spacing.
                Utils.TranslateY(m_aTrfBack[i], m_nHaveToScroll);
            }

            // If the first background moved out of the screen
            if (m_aTrfBack[0].localPosition.y > GameConfig.nGameHeight + 10)
            {
                DestroyObject(m_aObjBack[0]);
                DestroyObject(m_aTrfBack[0]);
                // Shifts both arrays down one slot. The new sprite is placed 405 below index 3,
                // which now holds the old lowest piece.
                for (int i = 0; i < m_nObjCount - 1; ++i)
                {
                    m_aObjBack[i] = m_aObjBack[i + 1];
                    m_aTrfBack[i] = m_aTrfBack[i + 1];
                }

                // Make a new object
                float y = m_aTrfBack[m_nObjCount - 2].localPosition.y - m_nBackDown_Height;
                if (!m_bFeverMode)
                {
                    // The first 100 block heights of scrolling use back_down1, up to 200 use
                    // back_down2, and back_down3 after that.
                    if (m_nAccumHeight < GameConfig.nBlockSize * 100)
                    {
                    	    m_aObjBack[m_nObjCount - 1] = MakeNewSprite("back_down1", y);
                    }
                    else if (m_nAccumHeight < GameConfig.nBlockSize * 200)
                    {
                        m_aObjBack[m_nObjCount - 1] = MakeNewSprite("back_down2", y);
                    }
                    else
                    {
                        m_aObjBack[m_nObjCount - 1] = MakeNewSprite("back_down3", y);
                    }
                }
                else
                {
                    // m_nObjCount + 1 is 6, so the limit is nBaseFeverLine times (nBlockSize -
                    // 30). This ends only this object's fever mode, and the piece made now still
                    // uses the fever image.
                    if (m_nAccumHeightForFever > GameConfig.nBaseFeverLine * (GameConfig.nBlockSize - 5 * (m_nObjCount + 1)))
                    {
                        SetFeverMode(false);
                    }
                    m_aObjBack[m_nObjCount - 1] = MakeNewSprite("back_down_fever", y);
                }

                m_aTrfBack[m_nObjCount - 1] = m_aObjBack[m_nObjCount - 1].transform;
            }

            m_nHaveToScroll = 0;
        }
    }
}
