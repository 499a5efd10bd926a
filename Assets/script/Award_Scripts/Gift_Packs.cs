/*
 * Replays the gift panel's scale tween from its start each time Start runs. It also stores a
 * closed flag passed in through GiftPacks_Closed.
 */
using UnityEngine;

public class Gift_Packs : MonoBehaviour
{
    public TweenScale m_Gift_Tween;

    public bool Gift_Closed;

    void Start()
    {
        m_Gift_Tween.enabled = true;
        m_Gift_Tween.ResetToBeginning();
    }

    public void GiftPacks_Closed(bool _GiftPacks_Closed)
    {
        Gift_Closed = _GiftPacks_Closed;
    }
}
