/*
 * Drives the in-game pet skill button for the pet chosen in UserProperty. Init picks the icon and
 * the cooldown in seconds. A tap fires the pet's skill only when no cooldown is running. The
 * enabled state of sprt_CD doubles as the cooldown flag while Update drains its fill.
 */
using UnityEngine;

/// <summary>
/// send it to the "PetButton" object in the GameScene
/// </summary>
public class PetButtonCtrl : MonoBehaviour
{
	public UIButton bt_Pet;

	private EPropPet m_ePetID;
	public UISprite sprt_CD;
	private float m_fCDTime;
	private float f_CDTimer;

	public TweenScale tweenScaleCDEnd;
	public TweenAlpha tweenAlphaCDEnd;

	private void Start()
	{
		m_ePetID = UserProperty.getInstance().CurPetID;
		Init(m_ePetID);
	}

	void Init(EPropPet id ){
		//  dobby   god  golden  hercules
		if(id == EPropPet.Dobby )
		{
			bt_Pet.normalSprite = "7";
			m_fCDTime = 30;
		}else if(id == EPropPet.GodBird )
		{
			bt_Pet.normalSprite = "9";
			m_fCDTime = 60;
		}else if(id == EPropPet.GoldenWing )
		{
			bt_Pet.normalSprite = "5";
			m_fCDTime = 1f;
		}else if ( id == EPropPet.Hercules )
		{
			bt_Pet.normalSprite = "8";
			m_fCDTime = 30;
		}
	
	}

	/// <summary>
	/// use the skill
	/// </summary>
	public void UsePetSkill()
	{
		if (IsCanUsePetSkill())
		{
			UseSkill(m_ePetID);
			sprt_CD.enabled = true;
			sprt_CD.fillAmount = 1.0f;
		}
	}

	void UseSkill(EPropPet id)
	{
		if(id == EPropPet.Dobby )
		{
			PropsManager.PropFunctionByID(PropTypeID.Bone);
		}else if(id == EPropPet.GodBird )
		{
			BirdCtrl.GetObject();
		}else if(id == EPropPet.GoldenWing )
		{
			PropsManager.PropFunctionByID(PropTypeID.GoldenWing);
		}else if ( id == EPropPet.Hercules )
		{
			PropsManager.PropFunctionByID(PropTypeID.Hat);

		}
	
	}
	
	private void Update()
	{
		if (sprt_CD.enabled)
		{
			f_CDTimer += Time.deltaTime;
			if (sprt_CD.fillAmount > 0)
			{
				// Fill falls linearly with scaled time, so the cooldown stops while Time.timeScale
				// is 0; with a 30 s cooldown, 15 s in gives 0.5. The check runs before the update,
				// so the end effects fire on the frame after the fill reaches zero.
				sprt_CD.fillAmount = 1.0f - f_CDTimer / m_fCDTime;
			}
			else
			{
				sprt_CD.enabled = false;
				f_CDTimer = 0;
				tweenScaleCDEnd.enabled = true;
				tweenScaleCDEnd.ResetToBeginning();
				tweenAlphaCDEnd.enabled = true;
				tweenAlphaCDEnd.ResetToBeginning();


			}
		}
	}

	private bool IsCanUsePetSkill()
	{
		return !sprt_CD.enabled ;
	}
}
