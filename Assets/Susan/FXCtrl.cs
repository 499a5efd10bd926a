/*
 * Plays a character's sounds and visual effects in response to gameplay calls. One-shot effects
 * are spawned with Instantiate at the character or at a hit point, while power-up effects are
 * existing objects switched with SetActive. Sound goes through two SoundPlayer channels: m_snd for
 * jump, landing and trap sounds, and m_snd_extra for the running clip and star pickups. Some voice
 * clips are chosen by the type field. CopyMe fills another FXCtrl's empty references from this
 * one.
 */
using UnityEngine;

public class FXCtrl : MonoBehaviour
{

    public SoundPlayer m_snd;
    public SoundPlayer m_snd_extra;
    public GameObject go_TouchGroundFX;
    public GameObject m_EffectSpeedUp;
    public GameObject m_EffectDoubleStar;
    public GameObject m_EffectInvincible;
    public GameObject m_EffectRunning;
    public GameObject m_EffectMagentic;
    public GameObject m_EffectTouchTrap;
    public GameObject m_EffectDoubleJump;
    public Transform trans_GloveFX;
    public GameObject m_EffectSprint;
    public GameObject m_EffectInvinciblePower;

    public CameraAttackMovement cameraFX;
    public GameObject go_MeshSusan;
    public EPropCharacter type;

    /// <summary>
    /// Fills only references the target lacks; any already assigned on fxCtrl are kept. The
    /// speed-up, double-star, invincible, running and magnetic effects, go_MeshSusan, type and both
    /// sound players are not copied.
    /// </summary>
    public void CopyMe(FXCtrl fxCtrl)
    {
        if (!fxCtrl.go_TouchGroundFX)
        {
            fxCtrl.go_TouchGroundFX = go_TouchGroundFX;
        }
        if (!fxCtrl.m_EffectTouchTrap)
        {
            fxCtrl.m_EffectTouchTrap = m_EffectTouchTrap;
        }
        if (!fxCtrl.trans_GloveFX)
        {
            fxCtrl.trans_GloveFX = trans_GloveFX;
        }
        if (!fxCtrl.cameraFX)
        {
            fxCtrl.cameraFX = cameraFX;
        }
        if (!fxCtrl.m_EffectDoubleJump)
        {
            fxCtrl.m_EffectDoubleJump = m_EffectDoubleJump;
        }
        if (!fxCtrl.m_EffectSprint)
        {
            fxCtrl.m_EffectSprint = m_EffectSprint;
        }
        if (!fxCtrl.m_EffectInvinciblePower) {
            fxCtrl.m_EffectInvinciblePower = m_EffectInvinciblePower;
        }
    }

    /// <summary>
    /// 人物跳起
    /// </summary>
    public void JumpUp(bool isDoubleJump = false)
    {
        m_snd.play("Sound/Character/CHARA_JumpUp");
        if (isDoubleJump)
        {
            Instantiate(m_EffectDoubleJump, transform.position, Quaternion.identity);
            // Only the three listed character types get a double-jump voice; any other value gets
            // the effect and the generic jump sound.
            if (type == EPropCharacter.Null)
            {
                m_snd.play("Sound/Character/CHARA_DoubleJump_Susan");
            }
            else if (type == EPropCharacter.IdeaMore)
            {
                m_snd.play("Sound/Character/CHARA_DoubleJump_IdeaMore");
            }
            else if (type == EPropCharacter.SnowWhite)
            {
                m_snd.play("Sound/Character/CHARA_DoubleJump_SnowWhite");
            }
        }
    }

    /// <summary>
    /// 人物着地
    /// </summary>
    public void TouchGround()	//动画事件
    {
        m_snd.play("Sound/Character/CHARA_TouchGround");
    }

    public void Enter_Run()
    {
        Instantiate(go_TouchGroundFX, transform.position, Quaternion.identity);
    }

    /// <summary>
    /// 跑步（如果声音没播就播）
    /// </summary>
    public void Run()
    {
        // Starts the run clip only when the extra channel is idle, so calling this every frame
        // doesn't restart it. A star pickup sound still playing on that channel also holds it
        // back.
        if (!m_snd_extra.isPlaying())
        {
            m_snd_extra.play("Sound/Character/CHARA_Run1");
        }
    }

    //撞击陷阱
    public void BumpTrap()
    {
        if (type == EPropCharacter.Null)
        {
            m_snd.play("Sound/Character/CHARA_TouchTrap");
        }
        else if (type == EPropCharacter.IdeaMore)
        {
            m_snd.play("Sound/Character/CHARA_TouchTrap_IdeaMore");
        }
        else if (type == EPropCharacter.SnowWhite)
        {
            m_snd.play("Sound/Character/CHARA_TouchTrap_SnowWhite");
        }

        //播放震动
        cameraFX.shake();

    }

    public void GetStar(Collider collider)
    {
        m_snd_extra.play("Sound/Prop/PROP_GetStar");
        // The star burst is taken from RoadPerfabs.GetStarEffect, activated through its EffectCtrl
        // and moved to the collected star rather than instantiated.
        GameObject effectObj = RoadPerfabs.GetStarEffect();
        EffectCtrl ctrl = effectObj.GetComponent<EffectCtrl>();
        ctrl.SetActive();
        ctrl.transform.position = collider.transform.position;
    }

    //触碰陷阱
    public void TouchTrap(Vector3 hitPoint)
    {
        Instantiate(m_EffectTouchTrap, hitPoint, Quaternion.identity);
        // The effect always spawns, but the sound is skipped while m_snd is busy, for example with
        // a jump sound.
        if (!m_snd.isPlaying())
        {
            m_snd.play("Sound/Trap/TRAP_TouchScreen");
        }
    }

    public void SpeedUpEffect(bool open)
    {
        // The speed-up and sprint effects are always switched together.
        m_EffectSpeedUp.SetActive(open);
        m_EffectSprint.SetActive(open);
    }

    public void DoubleStarEffect(bool open)
    {
        m_EffectDoubleStar.SetActive(open);
    }
    public void InvincibleEffect(bool open)
    {
        m_EffectInvincible.SetActive(open);
        // The aura switches both ways, but the power burst spawns only when turning on.
        if (open)
            Instantiate(m_EffectInvinciblePower, transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Effects the running.
    /// </summary>
    /// <param name="open">If set to <c>true</c> open.</param>
    public void RunningEffect(bool open)
    {
        m_EffectRunning.SetActive(open);
    }

    public void MagenticEffect(bool open) //吸铁石效果
    {
        m_EffectMagentic.SetActive(open);
    }

    public void GoldenGlove(Vector3 mousePos)
    {
        // A depth of 10 places the glove ten units in front of the main camera at the pointer's
        // screen position.
        trans_GloveFX.position = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 10));
    }
}
