/*
 * Drives the character and pet selection panels. Change_Player and Change_Pet show only the chosen
 * model, store the choice and its chip count in UserProperty and in the model's Role_Info, play a
 * choose sound where one is wired, and work out whether the choice is owned. Both then call the
 * private Role_Purchase, which reads the two shared ownership flags and switches each side between
 * its purchase button and its level-up panel. Player_Purchase and other scripts read the current
 * choices and flags through the getters. After a sale, they refresh a flag with
 * Update_Player_Purchased or Update_Pet_Purchased. r_Role_Info is shared by both sides, so it
 * points at whichever model was chosen last.
 */
using UnityEngine;

public class Player_Pet_Manager : MonoBehaviour 
{
	public GameObject p_Susan_GameObject;
	public GameObject p_IdeaMore_GameObject;
	public GameObject p_Prince_GameObject;
	public GameObject p_SnowWhite_GameObject;
	private Vector3 p_Player_Position;
	private Object p_Player_Object;
	/// <summary>
	/// Chip counts are cached here from UserProperty on each selection and are overwritten at
	/// runtime, so they are kept out of the Inspector.
	/// </summary>
	[HideInInspector] public int p_Susan_Clip_Num;
	[HideInInspector] public int p_IdeaMore_Clip_Num;
	[HideInInspector] public int p_Prince_Clip_Num;
	[HideInInspector] public int p_SnowWhite_Clip_Num;
	public GameObject p_Player_Clip_GameObject;
	public GameObject p_Player_Purchased_GameObject;
	/// <summary>
	/// Set by Change_Player and Update_Player_Purchased; Role_Purchase uses it to choose between
	/// the purchase button and the level-up panel.
	/// </summary>
	private bool p_Player_Purchased;
	private EPropCharacter p_Current_Player;
	public GameObject p_Player_Purchase_GameObject;
	public Player_Purchase p_Player_Purchase_CS;
	public GameObject m_Player_UpLevel_GameObject;
	public Just_Close m_Player_UpLevel_CS;
	public GameObject p_Hercules_GameObject;
	public GameObject p_GoldenWing_GameObject;
	public GameObject p_Dobby_GameObject;
	public GameObject p_GodBird_GameObject;
	private Vector3 p_Pet_Position;
	private Object p_Pet_Object;
	[HideInInspector] public int p_Hercules_Clip_Num;
	[HideInInspector] public int p_GoldenWing_Clip_Num;
	[HideInInspector] public int p_Dobby_Clip_Num;
	[HideInInspector] public int p_GodBird_Clip_Num;
	public GameObject p_Pet_Clip_GameObject;
	public GameObject p_Pet_Purchased_GameObject;
	private bool p_Pet_Purchased;
	private EPropPet p_Current_Pet;
	public GameObject p_Pet_Purchase_GameObject;
	public Pet_Purchase p_Pet_Purchase_CS;
	public GameObject m_Pet_UpLevel_GameObject;
	public Just_Close m_Pet_UpLevel_CS;
	private Role_Info r_Role_Info;
	public Clip_Num c_Player_Clip_Num;
	public Clip_Num c_Pet_Clip_Num;

	public SoundPlayer m_Susan_SoundPlayer;
	public SoundPlayer m_IdeaMore_SoundPlayer;
	public SoundPlayer m_Prince_SoundPlayer;
	public SoundPlayer m_SnowWhite_SoundPlayer;
	public SoundPlayer m_Dobby_SoundPlayer;
	public SoundPlayer m_Hercules_SoundPlayer;
	// Use this for initialization
	void Start ()
	{
		p_Player_Position = new Vector3(-1.0f, 0, 0);
		p_Pet_Position    = new Vector3(3.0f,  0, 0);
	}

	/// <summary>
	/// Order matters here. The model's Role_Info is fetched and filled before the ownership check
	/// reads it, and Role_Purchase runs last so that the buttons match the flag just set.
	/// </summary>
	public void Change_Player(EPropCharacter _Player)
	{
		Clear_Pre_Player();
		p_Current_Player = _Player;

		if(p_Current_Player == EPropCharacter.Susan)
		{
			p_Susan_GameObject   .SetActive(true );
			p_Prince_GameObject  .SetActive(false);
			p_IdeaMore_GameObject.SetActive(false);
			p_SnowWhite_GameObject.SetActive(false);
			r_Role_Info = p_Susan_GameObject.GetComponent<Role_Info>();
			// The selection is stored in UserProperty. The chip count for the same character is
			// then read back and pushed into its Role_Info, where the clip counter below reads it.
			UserProperty.getInstance().chooseCharacter(p_Current_Player);
			p_Susan_Clip_Num = UserProperty.getInstance().characterChipNum(p_Current_Player);

			r_Role_Info.Update_Role_Info(p_Susan_Clip_Num);

			m_Susan_SoundPlayer.play("Sound/Character/Choose_Susan_01");
		}

		if(p_Current_Player == EPropCharacter.IdeaMore)
		{
			p_Susan_GameObject   .SetActive(false);
			p_Prince_GameObject  .SetActive(false);
			p_IdeaMore_GameObject.SetActive(true );
			p_SnowWhite_GameObject.SetActive(false);
			r_Role_Info = p_IdeaMore_GameObject.GetComponent<Role_Info>();
			UserProperty.getInstance().chooseCharacter(p_Current_Player);
			p_IdeaMore_Clip_Num = UserProperty.getInstance().characterChipNum(p_Current_Player);

			r_Role_Info.Update_Role_Info(p_IdeaMore_Clip_Num);

			m_IdeaMore_SoundPlayer.play("Sound/Character/Choose_IdeaMore_00");
		}

		if(p_Current_Player == EPropCharacter.SnowWhite)
		{
			p_Susan_GameObject   .SetActive(false);
			p_Prince_GameObject  .SetActive(false);
			p_IdeaMore_GameObject.SetActive(false);
			p_SnowWhite_GameObject.SetActive(true );
			r_Role_Info = p_SnowWhite_GameObject.GetComponent<Role_Info>();
			UserProperty.getInstance().chooseCharacter(p_Current_Player);
			p_SnowWhite_Clip_Num = UserProperty.getInstance().characterChipNum(p_Current_Player);

			r_Role_Info.Update_Role_Info(p_SnowWhite_Clip_Num);

			m_SnowWhite_SoundPlayer.play("Sound/Character/Choose_SnowWhite_00");
		}

		// When Role_Info reports the character as not owned, the clip counter is shown with the
		// model's chip count and the flag is cleared. Otherwise UserProperty.hasCharacter decides:
		// if owned, the counter stays hidden; if not, it is shown again with the chip count.
		if(r_Role_Info.Get_Player_Own(p_Current_Player) == false)
		{
			p_Player_Purchased_GameObject.SetActive(false);
			p_Player_Clip_GameObject     .SetActive(true);
			c_Player_Clip_Num.Update_Clip_Num(r_Role_Info.Get_Role_Clip_Num());
			p_Player_Purchased = false;
		}
		else
		{
			p_Player_Clip_GameObject.SetActive(false);
			if(UserProperty.getInstance().hasCharacter(p_Current_Player))
			{
				p_Player_Purchased = true;
			}
			else
			{
				p_Player_Purchased = false;
				p_Player_Clip_GameObject.SetActive(true);
				c_Player_Clip_Num.Update_Clip_Num(r_Role_Info.Get_Role_Clip_Num());
			}
		}
		// Refreshes both sides, so the pet button is also redrawn using the pet flag from the last
		// pet change.
		Role_Purchase();
	}

	/// <summary>
	/// Follows the same steps as Change_Player for pets. The GoldenWing and GodBird branches play
	/// no sound because no SoundPlayer is wired for them.
	/// </summary>
	public void Change_Pet(EPropPet _Pet)
	{
		Clear_Pre_Pet();
		p_Current_Pet = _Pet;

		if(p_Current_Pet == EPropPet.Hercules)
		{
			p_GoldenWing_GameObject.SetActive(false);
			p_Dobby_GameObject     .SetActive(false);
			p_Hercules_GameObject  .SetActive(true );
			p_GodBird_GameObject   .SetActive(false);
			r_Role_Info = p_Hercules_GameObject.GetComponent<Role_Info>();
			UserProperty.getInstance().choosePet(p_Current_Pet);
			p_Hercules_Clip_Num = UserProperty.getInstance().petChipNum(p_Current_Pet);

			r_Role_Info.Update_Role_Info(p_Hercules_Clip_Num);
			m_Hercules_SoundPlayer.play("Sound/Prop/Choose_Hercules_00");
		}

		if(p_Current_Pet == EPropPet.GoldenWing)
		{
			p_GoldenWing_GameObject.SetActive(true );
			p_Dobby_GameObject     .SetActive(false);
			p_Hercules_GameObject  .SetActive(false);
			p_GodBird_GameObject   .SetActive(false);
			r_Role_Info = p_GoldenWing_GameObject.GetComponent<Role_Info>();
			UserProperty.getInstance().choosePet(p_Current_Pet);
			p_GoldenWing_Clip_Num = UserProperty.getInstance().petChipNum(p_Current_Pet);

			r_Role_Info.Update_Role_Info(p_GoldenWing_Clip_Num);
		}

		if(p_Current_Pet == EPropPet.Dobby)
		{
			p_GoldenWing_GameObject.SetActive(false);
			p_Dobby_GameObject     .SetActive(true );
			p_Hercules_GameObject  .SetActive(false);
			p_GodBird_GameObject   .SetActive(false);
			r_Role_Info = p_Dobby_GameObject.GetComponent<Role_Info>();
			UserProperty.getInstance().choosePet(p_Current_Pet);
			p_Dobby_Clip_Num = UserProperty.getInstance().petChipNum(p_Current_Pet);

			r_Role_Info.Update_Role_Info(p_Dobby_Clip_Num);
			m_Dobby_SoundPlayer.play("Sound/Prop/Choose_Luoba_00");
		}

		if(p_Current_Pet == EPropPet.GodBird)
		{
			p_GoldenWing_GameObject.SetActive(false);
			p_Dobby_GameObject     .SetActive(false);
			p_Hercules_GameObject  .SetActive(false);
			p_GodBird_GameObject   .SetActive(true);
			r_Role_Info = p_GodBird_GameObject.GetComponent<Role_Info>();
			UserProperty.getInstance().choosePet(p_Current_Pet);
			p_GodBird_Clip_Num = UserProperty.getInstance().petChipNum(p_Current_Pet);

			r_Role_Info.Update_Role_Info(p_GodBird_Clip_Num);
		}

		// Same ownership rules as for characters, with UserProperty.hasPet giving the final
		// answer.
		if(r_Role_Info.Get_Pet_Own(p_Current_Pet) == false)
		{
			p_Pet_Purchased_GameObject.SetActive(false);
			p_Pet_Clip_GameObject     .SetActive(true);
			c_Pet_Clip_Num.Update_Clip_Num(r_Role_Info.Get_Role_Clip_Num());
			p_Pet_Purchased = false;
		}
		else
		{
			p_Pet_Clip_GameObject.SetActive(false);
			if(UserProperty.getInstance().hasPet(p_Current_Pet))
			{
				p_Pet_Purchased = true;
			}
			else
			{
				p_Pet_Purchased = false;
				p_Pet_Clip_GameObject.SetActive(true);
				c_Pet_Clip_Num.Update_Clip_Num(r_Role_Info.Get_Role_Clip_Num());
			}
		}
		Role_Purchase();
	}

	private void Clear_Pre_Player()
	{
		if(p_Player_Object != null)
		{
			Destroy(p_Player_Object);
		}
	}

	private void Clear_Pre_Pet()
	{
		if(p_Pet_Object != null)
		{
			Destroy(p_Pet_Object);
		}
	}

	/// <summary>
	/// Each side shows exactly one of two things. If owned, it shows the level-up panel and hands
	/// it the current ID through SetRoleBaseInfo. If not owned, it shows the purchase button and
	/// has the purchase script set the currency and price for the current ID.
	/// </summary>
	private void Role_Purchase()
	{
		if(p_Player_Purchased)
		{
			p_Player_Purchase_GameObject.SetActive(false);
			m_Player_UpLevel_GameObject .SetActive(true );
			m_Player_UpLevel_CS.SetRoleBaseInfo(p_Current_Player);
		}
		else
		{
			m_Player_UpLevel_GameObject .SetActive(false);
			p_Player_Purchase_GameObject.SetActive(true );
			p_Player_Purchase_CS.Update_Purchase_Btn(p_Current_Player);
		}

		if(p_Pet_Purchased)
		{
			p_Pet_Purchase_GameObject.SetActive(false);
			m_Pet_UpLevel_GameObject .SetActive(true );
			m_Pet_UpLevel_CS.SetRoleBaseInfo(p_Current_Pet);
		}
		else
		{
			m_Pet_UpLevel_GameObject .SetActive(false);
			p_Pet_Purchase_GameObject.SetActive(true );
			p_Pet_Purchase_CS.Update_Purchase_Btn(p_Current_Pet);
		}
	}

	/// <summary>
	/// Only shows or hides the purchase buttons and leaves the level-up panels alone. Because ||
	/// short-circuits, unlockCharacter and unlockPet are evaluated only when the cached flag is
	/// false, and their result then decides whether the button is hidden.
	/// </summary>
	public void Role_Purchase(EPropCharacter _Current_Player, EPropPet _Current_Pet)
	{
		if(p_Player_Purchased || UserProperty.getInstance().unlockCharacter(_Current_Player))
		{
			p_Player_Purchase_GameObject.SetActive(false);
		}
		else
		{
			p_Player_Purchase_GameObject.SetActive(true );
			p_Player_Purchase_CS.Update_Purchase_Btn(_Current_Player);
		}

		if(p_Pet_Purchased || UserProperty.getInstance().unlockPet(_Current_Pet))
		{
			p_Pet_Purchase_GameObject.SetActive(false);
		}
		else
		{
			p_Pet_Purchase_GameObject.SetActive(true );
			p_Pet_Purchase_CS.Update_Purchase_Btn(_Current_Pet);
		}
	}

	public EPropCharacter Get_Player()
	{
		return p_Current_Player;
	}

	/// <summary>
	/// Reflects the last Change_Player or Update_Player_Purchased, not a fresh UserProperty lookup.
	/// </summary>
	public bool Get_Player_Is_Purchased()
	{
		return p_Player_Purchased;
	}

	public EPropPet Get_Pet()
	{
		return p_Current_Pet;
	}

	public bool Get_Pet_Is_Purchased()
	{
		return p_Pet_Purchased;
	}

	/// <summary>
	/// Re-reads ownership from UserProperty and points the level-up panel at this ID. It does not
	/// call Role_Purchase, so the caller has to hide the purchase button itself.
	/// </summary>
	public void Update_Pet_Purchased(EPropPet p_Current_ID)
	{
		p_Pet_Purchased = UserProperty.getInstance().hasPet(p_Current_ID);
		m_Pet_UpLevel_CS.SetRoleBaseInfo(p_Current_ID);
	}

	/// <summary>
	/// Player_Purchase calls this right after unlockCharacter, so hasCharacter is read after the
	/// unlock, and then hides its own button.
	/// </summary>
	public void Update_Player_Purchased(EPropCharacter p_Current_ID)
	{
		p_Player_Purchased = UserProperty.getInstance().hasCharacter(p_Current_ID);
		m_Player_UpLevel_CS.SetRoleBaseInfo(p_Current_ID);
	}
}
