/*
 * Handles in-game UI: the jump button, a diamond purchase panel shown once until Revice, star
 * flags spawned toward a fixed end point, and a prop intro sprite replayed by restarting its
 * tweens.
 */
using UnityEngine;

public class UICtrl : MonoBehaviour {
    public BuyDiamondCtrl cs_BuyDiamondCtrl;
    bool m_bShowBuyDiamondPanel = false;

    public GameObject pfb_StarFlag;
    public Transform trans_FlagEnd;

    private UIRoot m_UIRoot;

    public UIEventListener lsn_ButtonJump;
    //是否已经触发跳跃效果
    bool m_bPress = true;

    private PlayerCtrl m_PlayerCtrl;

    public UISprite sprt_PropIntro;

    /// <summary>
    /// Copies scene references into another UICtrl; the jump listener is copied and hooked only
    /// when the target has none, so repeat calls add no duplicate handler. The press toggle and
    /// panel flag are not copied.
    /// </summary>
    public void CopyMe(UICtrl uiCtrl)
    {
        uiCtrl.cs_BuyDiamondCtrl = cs_BuyDiamondCtrl;
        uiCtrl.pfb_StarFlag = pfb_StarFlag;
        uiCtrl.trans_FlagEnd = trans_FlagEnd;
        uiCtrl.sprt_PropIntro = sprt_PropIntro;

        if (uiCtrl.lsn_ButtonJump == null)
        {
            uiCtrl.lsn_ButtonJump = lsn_ButtonJump;
            uiCtrl.lsn_ButtonJump.onPress += uiCtrl.OnJumpPress;
        }
    }

    private void Start()
    {
        m_UIRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
        m_PlayerCtrl = PlayerManager.m_csPlayerCtrl;
    }

    //根据按压情况来实现是否双跳
    public void OnJumpPress(GameObject go, bool state)
    {
        // state is ignored: the flag flips on every call and starts true, so calls 1, 3 and 5
        // jump; since NGUI raises onPress on both press and release, that is one jump per press.
        if (m_bPress) { m_PlayerCtrl.Jump(); }
        m_bPress = !m_bPress;
    }

    //跌入陷阱弹出选择界面
    public void BumpTrap()
    {
        //m_bShowBuyDiamondPanel为true表示当前已显示钻石购买界面后续触碰陷阱不再显示
        if (!m_bShowBuyDiamondPanel)
        {
            m_bShowBuyDiamondPanel = true;
            cs_BuyDiamondCtrl.show();
        }
    }

    //复活开启选择钻石购买界面开关
    public void Revice()
    {
        m_bShowBuyDiamondPanel = false;
    }

    public void SpawnStarFlag(Vector3 nguiPos)
    {
        // m_UIRoot is found in Start, so calls before Start spawn nothing.
        if(m_UIRoot != null)
            SpeedStarFlagCtrl.SpawnStarFlag(m_UIRoot.gameObject, pfb_StarFlag, nguiPos, trans_FlagEnd.localPosition, 0.5f);
    }

    public void ShowPropIntro(PropTypeID id)
    {
        if (id == PropTypeID.Shoes)
        {
            sprt_PropIntro.spriteName = "极限加速";
        }
        else if(id == PropTypeID.Lightning)
        {
            sprt_PropIntro.spriteName = "无敌冲刺";
        }
        else if(id == PropTypeID.Glove)
        {
            sprt_PropIntro.spriteName = "金指风暴";
        }
        else
        {
            return;
        }
        TweenAlpha csAlpha = sprt_PropIntro.gameObject.GetComponent<TweenAlpha>();
        TweenScale csScale = sprt_PropIntro.gameObject.GetComponent<TweenScale>();
        // Tweens restart only if both are attached; ids other than the three above have already
        // returned with no change.
        if (csAlpha != null && csScale != null)
        {
            csAlpha.enabled = true;
            csAlpha.ResetToBeginning();

            csScale.enabled = true;
            csScale.ResetToBeginning();
        }
    }
}
