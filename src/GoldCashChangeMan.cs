/*
 * Shows a signed gold or cash change by writing the amount into a template label and then cloning
 * that template, so each call spawns a new copy of the popup.
 */
using UnityEngine;

public class GoldCashChangeMan : MonoBehaviour
{
    public GameObject m_goLabelChangeProcessGold;
    public GameObject m_goLabelChangeProcessCash;

    public void PlayGoldChangeProcess(int value)
    {
        string label;
        // Only positive values get a '+' prefix. For example, 50 gives "+50", -30 gives "-30" and
        // 0 gives "0".
        if (value > 0)
            label = "+" + value.ToString();
        else
            label = value.ToString();

        m_goLabelChangeProcessGold.GetComponent<UILabel>().text = label;
        Instantiate(m_goLabelChangeProcessGold);
    }

    public void PlayCashChangeProcess(int value)
    {
        string label;
        if (value > 0)
            label = "+" + value.ToString();
        else
            label = value.ToString();

        m_goLabelChangeProcessCash.GetComponent<UILabel>().text = label;
        Instantiate(m_goLabelChangeProcessCash);
    }
}
