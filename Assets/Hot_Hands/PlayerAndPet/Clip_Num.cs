/*
 * Stores an integer count and shows it on a label, rewriting the text as soon as Update_Clip_Num
 * is called.
 */
using UnityEngine;

public class Clip_Num : MonoBehaviour {

    public UILabel m_Clip_Num_UILabel;
    private int m_Clip_Num;

    public void Update_Clip_Num(int _Clip_Num)
    {
        m_Clip_Num = _Clip_Num;
        Update_Clip_Text();
    }

    private void Update_Clip_Text()
    {
        m_Clip_Num_UILabel.text = m_Clip_Num.ToString();
    }

}
