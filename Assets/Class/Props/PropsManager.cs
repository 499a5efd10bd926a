/*
 * Applies a prop's effect by type id. It first shows the prop's intro, then, depending on the
 * type, sets player buffs, plays a sound, triggers a camera close-up, or summons a helper through
 * its static GetObject and places it at the player. IceBoll only plays a sound, GoldenWing plays
 * none, and unknown ids do nothing beyond the intro.
 */
using UnityEngine;

public class PropsManager : MonoBehaviour 
{

    // Use this for initialization
    void Start () 
    {
    }
    
    public static void PropFunctionByID(PropTypeID id)
    {
		// snd_GameFX is looked up on every call.
		SoundPlayer snd = UnityEngine.GameObject.Find("snd_GameFX").GetComponent<SoundPlayer>();
		
		PlayerManager.m_csPlayerCtrl.UserInterfaceCtrl.ShowPropIntro(id);

		switch (id)
	    {
	        case PropTypeID.DoubleStar:
				PlayerManager.m_csPlayerProperty.SetDoubleStar(10);
				snd.play("Sound/Prop/PROP_DoubleStar", 1f, false);
	            break;

	        case PropTypeID.Shoes:
				PlayerManager.m_csPlayerProperty.SetSpeedUp(1.5f, 10);
				snd.play("Sound/Prop/PROP_Shoes", 1f, false);
			
				CameraAttackMovement csCamera_shoes = FindObjectOfType<CameraAttackMovement>();
				if(csCamera_shoes != null)
				{
					// The close-up only runs if a CameraAttackMovement exists in the scene.
					csCamera_shoes.close_up(10, 3, 1, 70, true);
				}
	            break;

	        case PropTypeID.Telescope:
				snd.play("Sound/Prop/PROP_Telescope", 1f, false);
				PlayerManager.m_csPlayerProperty.SetMagnetic(15);
	            break;

	        case PropTypeID.Glove:
				PlayerManager.m_csPlayerProperty.SetBreakPower(2000, 15);
				PlayerManager.m_csPlayerProperty.SetSlideBreak(15);
				snd.play("Sound/Prop/PROP_Glove", 1f, false);
	            break;

	        case PropTypeID.IceBoll:
				snd.play("Sound/Prop/PROP_IceBoll", 1f, false);
	            break;

	        case PropTypeID.Lightning:
				PlayerManager.m_csPlayerProperty.SetInvincible(10);
				// Lightning stacks invincibility, speed-up and magnet in a single use.
				PlayerManager.m_csPlayerProperty.SetSpeedUp(2.5f, 8);
				PlayerManager.m_csPlayerProperty.SetMagnetic(10);
				snd.play("Sound/Prop/PROP_Lightning", 1f, false);
			
				CameraAttackMovement csCamera = FindObjectOfType<CameraAttackMovement>();
				if(csCamera != null)
				{
					csCamera.close_up(8, 3, 1, 70, true);
				}

	            break;
	            
	            
	        case PropTypeID.Bone:
				// GetObject already switches the companion to Run and marks it in play.
				UnityEngine.GameObject go_Guardic = DoubyCtrl.GetObject();
	            go_Guardic.transform.position = PlayerManager.m_csPlayerCtrl.transform.position;
				// Translate works in the object's local space, so the companion is placed 5
				// forward and 8 up from the player, where its own fall move brings it down.
				go_Guardic.transform.Translate(Vector3.forward * 5.0f + Vector3.up * 8.0f);
			
				snd.play("Sound/Prop/Choose_Luoba_00", 1f, false);
	            break;
	        
	        case PropTypeID.Hat:
				UnityEngine.GameObject go_Hercules = HerculesCtrl.GetObject();
				// Unlike the companion, this helper is placed exactly at the player's position.
				go_Hercules.transform.position = PlayerManager.m_csPlayerCtrl.transform.position;
				snd.play("Sound/Prop/Choose_Hercules_00", 1f, false);
	            break;
	            
	        case PropTypeID.GoldenWing:
				UnityEngine.GameObject go_GoldenWing = GoldenWingCtrl.GetObject();
	            go_GoldenWing.transform.position = PlayerManager.m_csPlayerCtrl.transform.position;

	            break;
	        default:
	            break;
	    }
    }
}
