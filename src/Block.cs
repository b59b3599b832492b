/*
 * Drives one block sprite. SetBlockInfo gives the block a code and HP, and ReduceHP lowers the HP.
 * Each UpdateFrame call picks the animation frame that matches the HP, runs any queued shake, and
 * reports through its return value whether the block is breaking. Once the break delay has passed
 * and HP is zero or below, the break animation and hit sound start. UpdateFrame then returns 1
 * until both have stopped, and 2 after that.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
    private exSprite m_sprite;
    private exSpriteAnimation m_spriteAnim;
    /// <summary>
    /// Distance moved per frame during a shake.
    /// </summary>
    private float m_fWaveAmp = 8.0f;

    private byte m_nBlockCode;
    private int m_nBlockHP;

    /// <summary>
    /// Counted down in ShowSuitableSprite. Until it reaches zero, HP changes are not shown and a
    /// break does not start.
    /// </summary>
    private float m_fDelayBreak;
    private float m_fDelayWave;
    private bool m_bDestroy;

    private int m_nVWave;
    private int m_nHWave;

    /// <summary>
    /// Stays false until Start has fetched the components, so UpdateFrame does nothing before then.
    /// </summary>
    private bool m_bInit;

private AudioSource audioHit;

	// Use this for initialization
    void Start()
    {
        m_sprite = GetComponent<exSprite>();
        m_spriteAnim = GetComponent<exSpriteAnimation>();

        ShowSuitableSprite();
        audioHit = GetComponent<AudioSource>();

        m_bInit = true;
    }

    public void SetBlockInfo(byte nInitBlockCode, int nInitBlockHP)
    {
        m_nBlockCode = nInitBlockCode;
        m_nBlockHP = nInitBlockHP;
    }

	// nReduceHPAmount 차감 후 남은 블록HP 반환
    public int ReduceHP(int nReduceHPAmount)
    {
        // HP may go below zero. The break itself starts in ShowSuitableSprite on a later frame.
        m_nBlockHP -= nReduceHPAmount;
        return m_nBlockHP;
    }

	// 현재 Block HP 반환
    public int GetBlockHP()
    {
        return m_nBlockHP;
    }

    public int UpdateFrame()
    {
        // Return codes: 0 means alive, 1 means breaking with animation or sound still playing, and
        // 2 means both have finished.
        if (!m_bInit)
            return 0;

        if (m_bDestroy)
        {
            if (!m_spriteAnim.IsPlaying(string.Format("BlockBreak{0:d2}", m_nBlockCode)) && !(audioHit.isPlaying))
                return 2;
            else
                return 1;
        }

        // Not reached once breaking, so the break animation and sound are started only once.
        ShowSuitableSprite();

        // Position Confirm
        if (m_fDelayWave > 0.0f)
            m_fDelayWave -= Time.deltaTime;
        else
        {
            // Reached only after the shared wave delay, counted down by one frame time per call,
            // has run out.
            if (m_nHWave > 0)
            {
                // One step per frame over eight frames (+, +, -, -, -, -, +, +). The offset runs
                // 8, 16, 8, 0, -8, -16, -8, 0, so the block ends where it began.
                if (m_nHWave == 8) Utils.TranslateX(transform, m_fWaveAmp);
                else if (m_nHWave == 7) Utils.TranslateX(transform, m_fWaveAmp);
                else if (m_nHWave == 6) Utils.TranslateX(transform, -m_fWaveAmp);
                else if (m_nHWave == 5) Utils.TranslateX(transform, -m_fWaveAmp);
                else if (m_nHWave == 4) Utils.TranslateX(transform, -m_fWaveAmp);
                else if (m_nHWave == 3) Utils.TranslateX(transform, -m_fWaveAmp);
                else if (m_nHWave == 2) Utils.TranslateX(transform, m_fWaveAmp);
                else if (m_nHWave == 1) Utils.TranslateX(transform, m_fWaveAmp);
                m_nHWave--;
            }

            if (m_nVWave > 0)
            {
                // The vertical shake mirrors the horizontal one: the offset runs -8, -16, -8, 0,
                // 8, 16, 8, 0.
                if (m_nVWave == 8) Utils.TranslateY(transform, -m_fWaveAmp);
                else if (m_nVWave == 7) Utils.TranslateY(transform, -m_fWaveAmp);
                else if (m_nVWave == 6) Utils.TranslateY(transform, m_fWaveAmp);
                else if (m_nVWave == 5) Utils.TranslateY(transform, m_fWaveAmp);
                else if (m_nVWave == 4) Utils.TranslateY(transform, m_fWaveAmp);
                else if (m_nVWave == 3) Utils.TranslateY(transform, m_fWaveAmp);
                else if (m_nVWave == 2) Utils.TranslateY(transform, -m_fWaveAmp);
                else if (m_nVWave == 1) Utils.TranslateY(transform, -m_fWaveAmp);
                m_nVWave--;
            }
        }
        return 0;
    }

    // SetDelayBreak 순서대로 실행
    public void SetDelayBreak(float fDelay)
    {
        m_fDelayBreak = fDelay;
    }

	// SetDelayBreak 와 같이 사용 가능
    public void SetVWave(float fDelay)
    {
        // Both waves share one delay, so setting either restarts the delay for the other. A shake
        // already under way runs to its end, so the block comes back to its place.
        m_fDelayWave = fDelay;
        if (m_nVWave <= 0)
            m_nVWave = 8;
    }

	// SetDelayBreak 와 같이 사용 가능
    public void SetHWave(float fDelay)
    {
        // Same rule as SetVWave, applied to the horizontal shake.
        m_fDelayWave = fDelay;
        if (m_nHWave <= 0)
            m_nHWave = 8;
    }

    private void ShowSuitableSprite()
    {
        string strSpriteName = string.Format("Block{0:d2}", m_nBlockCode);

        // Runs on every call, so once the delay reaches zero it stays elapsed.
        m_fDelayBreak -= Time.deltaTime;
        if (m_fDelayBreak <= 0.0f)
        {
            if (m_nBlockHP > 0)
            {
                int nFrame = 0; // 0=0_hp, index=non_break,0,...,(max_hp -1)
                // Frames count down as HP drops. The exact full HP value shows the top frame, and
                // each lower frame covers a band of 99 HP. For code 4, HP 327 shows frame 3, 228
                // to 326 frame 2, 129 to 227 frame 1, and 1 to 128 frame 0. Code 1 always shows
                // frame 0.
                if (m_nBlockCode == 1) { }
                else if (m_nBlockCode == 2)
                {
                    if (m_nBlockHP == 109) nFrame = 1;
                }
                else if (m_nBlockCode == 3)
                {
                    if (m_nBlockHP == 218) nFrame = 2;
                    else if (m_nBlockHP >= 119) nFrame = 1;
                }
                else if (m_nBlockCode == 4)
                {
                    if (m_nBlockHP == 327) nFrame = 3;
                    else if (m_nBlockHP >= 228) nFrame = 2;
                    else if (m_nBlockHP >= 129) nFrame = 1;
                }
                else if (m_nBlockCode == 5)
                {
                    if (m_nBlockHP == 437) nFrame = 4;
                    else if (m_nBlockHP >= 338) nFrame = 3;
                    else if (m_nBlockHP >= 239) nFrame = 2;
                    else if (m_nBlockHP >= 140) nFrame = 1;
                }
                else if (m_nBlockCode == 6)
                {
                    if (m_nBlockHP == 1386) nFrame = 13;
                    else if (m_nBlockHP >= 1287) nFrame = 12;
                    else if (m_nBlockHP >= 1188) nFrame = 11;
                    else if (m_nBlockHP >= 1089) nFrame = 10;
                    else if (m_nBlockHP >= 990) nFrame = 9;
                    else if (m_nBlockHP >= 891) nFrame = 8;
                    else if (m_nBlockHP >= 792) nFrame = 7;
                    else if (m_nBlockHP >= 693) nFrame = 6;
                    else if (m_nBlockHP >= 594) nFrame = 5;
                    else if (m_nBlockHP >= 495) nFrame = 4;
                    else if (m_nBlockHP >= 396) nFrame = 3;
                    else if (m_nBlockHP >= 297) nFrame = 2;
                    else if (m_nBlockHP >= 198) nFrame = 1;
                }
                m_spriteAnim.SetFrame(strSpriteName, nFrame);
            }
            else
            {
                // Makes UpdateFrame stop calling this method and start reporting the break state
                // instead.
                m_bDestroy = true;
                m_spriteAnim.Play(string.Format("BlockBreak{0:d2}", m_nBlockCode));
                // With effect sound off the clip never plays, so only the animation decides when
                // UpdateFrame returns 2.
                if(ResManager.userData.PlayEffectSound)
                audioHit.Play();
            }
        }
    }
}
