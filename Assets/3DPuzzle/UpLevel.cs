/*
 * Drives an upgrade panel for either a character or a pet. Current_Property writes the current
 * level's bonus percentages to the left labels. NextLevel_Property writes the next level's bonuses
 * to the right labels, or "Max" and blanks once the cap is reached. Both go through Role_BaseInfo,
 * which sets the header, photo, name, star cost and pet flag, then reads the level from the
 * UserProperty singleton. LevelLimit reads the stored ID and the level label left by earlier
 * calls, so Current_Property should run for an ID before NextLevel_Property. UpLevel_OnClick
 * upgrades whatever was shown last.
 */
using UnityEngine;

public class UpLevel : MonoBehaviour {

	// GameObject : bt_UpLevel
	public UISprite m_UpLevel_Box;

	// GameObject : RolePhotoBox
	public UISprite m_Role_Photo;

	// GameObject : m_Role_Level
	public UILabel m_Role_Level;

	// GameObject : m_Role_Name
	public UILabel m_Role_Name;

	// GameObject : m_Left_00
	public UILabel m_Left_00;

	// GameObject : m_Left_01
	public UILabel m_Left_01;

	// GameObject : m_Left_02
	public UILabel m_Left_02;
	
	// GameObject : m_Left_03
	public UILabel m_Left_03;

	// GameObject : m_Right_00
	public UILabel m_Right_00;

	// GameObject : m_Right_01
	public UILabel m_Right_01;

	// GameObject : m_Right_02
	public UILabel m_Right_02;

	// GameObject : m_Right_03
	public UILabel m_Right_03;

	// GameObject : Need_Star
	public UILabel m_NeedStar;

	// Role Current Status
	private EPropCharacter m_Current_PlayerID;

	// Pet Current Status
	private EPropPet m_Current_PetID;

	// Control Character/Pet
	private bool m_isPet;

	// NoEnough
	public UILabel m_StarCount;
	public UILabel m_DiamondCount;

	/// <summary>
	/// Shown, with its No_Enough component set to the star type, when an upgrade costs more stars
	/// than the player has.
	/// </summary>
	public GameObject m_NoEnough_GameObject;
	public No_Enough m_NoEnough_CS;

	// Current Role Status
	public void Current_Property(EPropCharacter _Current_PlayerID){
		// Role_BaseInfo also refreshes the photo, name, star cost and pet flag before returning
		// the level stored in UserProperty.
		int level = Role_BaseInfo(_Current_PlayerID);
		m_Role_Level.text = level.ToString();
		m_Current_PlayerID = _Current_PlayerID;

		// Each bonus is the level times a per-character factor; for IdeaMore at level 3 the labels
		// read 30%, 18%, 25% and 9%.
		switch(m_Current_PlayerID){
			case EPropCharacter.Susan :
				if(m_Left_00 != null){
					m_Left_00.text = (level * 8).ToString()+"%";			// 获取积分 + ?(8)%
				}
				if(m_Left_01 != null){
					m_Left_01.text = (level * 5).ToString()+"%";			// 获取星币 + ?(5)%
				}
				if(m_Left_02 != null){
					// Unlike the other three rows, this bonus is a constant and does not grow with
					// level.
					m_Left_02.text = 20.ToString()+"%";						// 跑了相当的距离                      + ?(20)%
				}
				if(m_Left_03 != null){
					m_Left_03.text = (level * 2).ToString()+"%";			// 获取的积分升级				      + ?(2)%
				}

				break;
			
			case EPropCharacter.IdeaMore :
				if(m_Left_00 != null){
					m_Left_00.text = (level * 10).ToString()+"%";			// 获取积分 + ?(10)%
				}
				if(m_Left_01 != null){
					m_Left_01.text = (level * 6).ToString()+"%";			// 获取星币 + ?(6)%
				}
				if(m_Left_02 != null){
					m_Left_02.text = 25.ToString()+"%";						// 跑了相当的距离 					 	+ ?(25)%
				}
				if(m_Left_03 != null){
					m_Left_03.text = (level * 3).ToString()+"%";			// 获取的积分升级 					 	+ ?(3)%
				}

				break;
			
			case EPropCharacter.SnowWhite :
				if(m_Left_00 != null){
					m_Left_00.text = (level * 15).ToString()+"%";			// 获取积分 + ?(15)%
				}
				if(m_Left_01 != null){
					m_Left_01.text = (level * 10).ToString()+"%";			// 获取星币 + ?(10)%
				}
				if(m_Left_02 != null){
					m_Left_02.text = 35.ToString()+"%";						// 跑了相当的距离 						+ ?(35)%
				}
				if(m_Left_03 != null){
					m_Left_03.text = (level * 5).ToString()+"%";			// 获取的积分升级					 	+ ?(5)%
				}
				break;
		}


	}

	// Current Pet Status
	public void Current_Property(EPropPet _Current_PetID){
		// For pets, Role_BaseInfo also blanks both fourth-row labels, since pets show only three
		// bonus rows.
		int level = Role_BaseInfo(_Current_PetID);
		m_Role_Level.text = level.ToString();
		m_Current_PetID = _Current_PetID;
		
		// Same pattern as characters with three rows: GoldenWing at level 2 shows 12%, 8% and 2%,
		// and the third row never scales with level.
		switch(m_Current_PetID){
			case EPropPet.Dobby :
				m_Left_00.text = ((level * 5)).ToString()+"%";       
				if(m_Left_01 != null){
					m_Left_01.text = ((level * 3)).ToString()+"%";  
				}
				if(m_Left_02 != null){
					m_Left_02.text = ((2)).ToString()+"%";
				}

				break;
			
			case EPropPet.GoldenWing :
				m_Left_00.text = (level * 6).ToString()+"%";
				if(m_Left_01 != null){
					m_Left_01.text = (level * 4).ToString()+"%";   
				}
				if(m_Left_02 != null){
					m_Left_02.text = (2).ToString()+"%";
				}

				break;
			
			case EPropPet.Hercules :
				m_Left_00.text = (level * 8).ToString()+"%";
				if(m_Left_01 != null){
					m_Left_01.text = (level * 6).ToString()+"%"; 
				}
				if(m_Left_02 != null){
					m_Left_02.text = (0).ToString()+"%";
				}
				break;
			
			case EPropPet.GodBird :
				m_Left_00.text = (level * 10).ToString()+"%";
				if(m_Left_01 != null){
					m_Left_01.text = (level * 7).ToString()+"%";  
				}
				if(m_Left_02 != null){
					m_Left_02.text = (2).ToString()+"%";
				}	
				break;
		}
	}

	// Next Role Level Status
	public void NextLevel_Property(EPropCharacter _Current_PlayerID){

		// LevelLimit checks m_Current_PlayerID and the level label as the previous call left them,
		// not the argument, so it tests the level Current_Property last displayed. When it returns
		// false, the left column reads Max and the right column and the cost are blanked.
		if(LevelLimit(_Current_PlayerID)){
			// The right column previews level + 1; Susan at level 4 shows 40%, 25%, 20% and 10%.
			int level = Role_BaseInfo(_Current_PlayerID) + 1;	// Get Next Level
			// The level label keeps the current level, not the next one, so later LevelLimit
			// checks still see the real level.
			m_Role_Level.text = Role_BaseInfo(_Current_PlayerID).ToString();
			m_Current_PlayerID = _Current_PlayerID;

			switch(m_Current_PlayerID){
				case EPropCharacter.Susan :
					if(m_Right_00 != null){
						m_Right_00.text = (level * 8).ToString()+"%";
						
					}
					if(m_Right_01 != null){
						m_Right_01.text = (level * 5).ToString()+"%";
						
					}
					if(m_Right_02 != null){
						m_Right_02.text = (20).ToString()+"%";
						
					}
					if(m_Right_03 != null){
						m_Right_03.text = (level * 2).ToString()+"%";
						
					}
					break;
				
				case EPropCharacter.IdeaMore :
					if(m_Right_00 != null){
						m_Right_00.text = (level * 10).ToString()+"%";
					}
					if(m_Right_01 != null){
						m_Right_01.text = (level * 6).ToString()+"%";
						
					}
					if(m_Right_02 != null){
						m_Right_02.text = (25).ToString()+"%";
						
					}
					if(m_Right_03 != null){
						m_Right_03.text = (level * 3).ToString()+"%";
						
					}
					break;
				
				case EPropCharacter.SnowWhite :
					if(m_Right_00 != null){
						m_Right_00.text = (level * 15).ToString()+"%";
						
					}
					if(m_Right_01 != null){
						m_Right_01.text = (level * 10).ToString()+"%";
						
					}
					if(m_Right_02 != null){
						m_Right_02.text = (35).ToString()+"%";
					}
					if(m_Right_03 != null){
						m_Right_03.text = (level * 5).ToString()+"%";
					}
					break;
			}
		}
		else{
			// Left
			if(m_Left_00 != null){
				m_Left_00.text = "Max";
			}
			if(m_Left_01 != null){
				m_Left_01.text = "Max";  
			}
			if(m_Left_02 != null){
				m_Left_02.text = "Max";
			}
			if(m_Left_03 != null){
				m_Left_03.text = "Max";
			}

			// Right
			if(m_Right_00 != null){
				m_Right_00.text = "";
			}
			if(m_Right_01 != null){
				m_Right_01.text = "";
			}
			if(m_Right_02 != null){
				m_Right_02.text = "";
			}
			if(m_Right_03 != null){
				m_Right_03.text = "";
			}
			// Role_BaseInfo is not called on this path, so the cost it wrote earlier is cleared
			// here to hide an upgrade that cannot happen.
			m_NeedStar.text = "";
		}
	}

	// Next Pet Level Status
	public void NextLevel_Property(EPropPet _Current_PetID){
		// As for characters, this checks the stored pet ID and the level label from the previous
		// call; pets cap at 15, or at 20 for GodBird.
		if(LevelLimit(_Current_PetID)){
			// GodBird at level 3 previews level 4 as 40%, 28% and 2%.
			int level = Role_BaseInfo(_Current_PetID) + 1;		// Get Next Level
			m_Role_Level.text = Role_BaseInfo(_Current_PetID).ToString();
			m_Current_PetID = _Current_PetID;
			
			switch(m_Current_PetID){
				case EPropPet.Dobby :
					m_Right_00.text = ((level * 5)).ToString()+"%";
					if(m_Right_01 != null){
						m_Right_01.text = ((level * 3)).ToString()+"%"; 
					}
					if(m_Right_02 != null){
						m_Right_02.text = ((2)).ToString()+"%";
					}
					break;
				
				case EPropPet.GoldenWing :
					m_Right_00.text = (level * 6).ToString()+"%";
					if(m_Right_01 != null){
						m_Right_01.text = (level * 4).ToString()+"%";
					}
					if(m_Right_02 != null){
						m_Right_02.text = (2).ToString()+"%";
					}
					break;
				
				case EPropPet.Hercules :
					m_Right_00.text = (level * 8).ToString()+"%";
					if(m_Right_01 != null){
						m_Right_01.text = (level * 6).ToString()+"%";
					}
					if(m_Right_02 != null){
						m_Right_02.text = (0).ToString()+"%";
					}	
					break;
				
				case EPropPet.GodBird :
					m_Right_00.text = (level * 10).ToString()+"%";
					if(m_Right_01 != null){
						m_Right_01.text = (level * 7).ToString()+"%";
					}
					if(m_Right_02 != null){
						m_Right_02.text = (2).ToString()+"%";
					}	
					break;
			}
		}
		else{
			// Left
			if(m_Left_00 != null){
				m_Left_00.text = "Max";
			}
			if(m_Left_01 != null){
				m_Left_01.text = "Max";  
			}
			if(m_Left_02 != null){
				m_Left_02.text = "Max";
			}
			if(m_Left_03 != null){
				// Pets have only three bonus rows, so the fourth left label is blanked instead of
				// showing Max.
				m_Left_03.text = "";
			}
			
			// Right
			if(m_Right_00 != null){
				m_Right_00.text = "";
			}
			if(m_Right_01 != null){
				m_Right_01.text = "";
			}
			if(m_Right_02 != null){
				m_Right_02.text = "";
			}
			if(m_Right_03 != null){
				m_Right_03.text = "";
			}
			m_NeedStar.text = "";
		}
	}
	
	/**
	 * 
	 * 各角色基本ID以及属性
	 * Role_BaseInfo
	 * @param _Current_PlayerID 当前的角色ID
	 * @return  当前角色的等级
	 */
	private int Role_BaseInfo(EPropCharacter _Current_PlayerID){
		// m_isPet and the stored ID set here decide which branch UpLevel_OnClick and
		// Update_Proprety take later.
		m_isPet = false;
		m_UpLevel_Box.spriteName = "角色升级";
		m_Current_PlayerID = _Current_PlayerID;
		if(m_Current_PlayerID == EPropCharacter.Susan){
			m_Role_Photo.spriteName = "photo_Susan";
			m_Role_Name.text = "汉娜";
		}
		else if(m_Current_PlayerID == EPropCharacter.IdeaMore ){
			m_Role_Photo.spriteName = "photo_IdeaMore";
			m_Role_Name.text = "主意多";
		}
		else{
			m_Role_Photo.spriteName = "photo_SnowWhite";
			m_Role_Name.text = "白雪公主";
		}

		// 升级 - 需要的星币数量
		m_NeedStar.text = UserProperty.getInstance().promoteCharacter_NeedStar(_Current_PlayerID).ToString();
		
		// The level comes straight from UserProperty; the panel keeps no level of its own beyond
		// the text of m_Role_Level.
		return UserProperty.getInstance().currentCharacter_Level(_Current_PlayerID);

	}
	
	/**
	 * 
	 * 各宠物基本ID以及属性
	 * Role_BaseInfo
	 * @param _Current_PetID 当前的宠物ID
	 * @return  当前宠物的等级
	 */
	private int Role_BaseInfo(EPropPet _Current_PetID){
		m_isPet = true;
		m_UpLevel_Box.spriteName = "伙伴升级";
		// Pets have three bonus rows, so the fourth-row labels on both sides are cleared whenever
		// a pet is shown.
		m_Left_03.text = "";
		m_Right_03.text = "";
		
		m_Current_PetID = _Current_PetID;
		if(m_Current_PetID == EPropPet.Dobby){
			m_Role_Photo.spriteName = "7";
			m_Role_Name.text = "罗巴";
		}
		else if(m_Current_PetID == EPropPet.GoldenWing ){
			m_Role_Photo.spriteName = "5";
			m_Role_Name.text = "金翅鸟";
		}
		else if(m_Current_PetID == EPropPet.Hercules ){
			m_Role_Photo.spriteName = "8";
			m_Role_Name.text = "大力士";
			
		}
		else{
			m_Role_Photo.spriteName = "9";
			m_Role_Name.text = "神鸟";
		}

		//升级 - 需要的星币数量
		m_NeedStar.text = UserProperty.getInstance().promotePet_NeedStar(m_Current_PetID).ToString();

		return UserProperty.getInstance().currentPet_Level(m_Current_PetID);
	}

	// 人物升级限制
	public bool LevelLimit(EPropCharacter _Current_PlayerID){
		// SnowWhite can rise while below 20, and every other character while below 15; a label of
		// "15" gives false for Susan but true for SnowWhite. The level is parsed from
		// m_Role_Level's text, so that label must already hold a number.
		if(m_Current_PlayerID != EPropCharacter.SnowWhite &&  int.Parse(m_Role_Level.text) < 15){
			// 汉娜&主意多  15级时无法继续升级
			return true;
		}
		if(m_Current_PlayerID == EPropCharacter.SnowWhite &&  int.Parse(m_Role_Level.text) < 20){
			// 白雪公主 	  20级时无法继续升级 
			return true;
		}

		return false;
	}

	// 宠物升级限制
	public bool LevelLimit(EPropPet _Current_PetID){
		// Same rule for pets: GodBird is capped at 20 and the others at 15, again using the stored
		// pet ID and the level label.
		if(m_Current_PetID != EPropPet.GodBird &&  int.Parse(m_Role_Level.text) < 15){
			// 精灵族罗巴&金翅鸟&大力士  15级时无法继续升级
			return true;
		}
		if(m_Current_PetID == EPropPet.GodBird &&  int.Parse(m_Role_Level.text) < 20){
			// 上帝神鸟 	 20级时无法继续升级  
			return true;
		}
		
		return false;
	}

	// 点击升级按钮
	public void UpLevel_OnClick() {
		// Uses the type and ID shown last; at the cap the click does nothing.
		if (m_isPet && LevelLimit(m_Current_PetID)){
			Update_Proprety ();
		}
		else if(!m_isPet && LevelLimit(m_Current_PlayerID)){
			Update_Proprety ();
		}
		else {
			return;
		}
	}

	/**
	 * 
	 * 升级
	 * Update_Proprety
	 */
	private void Update_Proprety() {
		if(m_isPet ){
			// 验证星币数量是否足够
			// 星币足够
			if( UserProperty.getInstance().StarCount >= UserProperty.getInstance().promotePet_NeedStar(m_Current_PetID) ){
				// 减少玩家面板上的星币数量
				UserProperty.getInstance().promotePet(m_Current_PetID);
				
				// 提升属性的显示
				m_StarCount.text = UserProperty.getInstance().StarCount.ToString();
				
				// 更新显示界面
				Current_Property(m_Current_PetID);
				// Current_Property runs first so the level label holds the new level before
				// NextLevel_Property checks the cap; a pet raised to 15, or 20 for GodBird, then
				// shows Max.
				NextLevel_Property(m_Current_PetID);
				
			}
			// 星币不足
			else{
				// 提升属性的显示
				m_NoEnough_GameObject.SetActive(true);
				// No stars are spent and the bonus display is left unchanged.
				m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Star);
			}
		}
		else {
			// 验证星币数量是否足够
			// 星币足够
			if( UserProperty.getInstance().StarCount >= UserProperty.getInstance().promoteCharacter_NeedStar(m_Current_PlayerID) ){
				// 减少玩家面板上的星币数量
				UserProperty.getInstance().promoteCharacter(m_Current_PlayerID);
				
				// 提升属性的显示
				m_StarCount.text = UserProperty.getInstance().StarCount.ToString();
				
				// 更新显示界面
				Current_Property(m_Current_PlayerID);
				// Same order as for pets: after a promotion to level 15, or 20 for SnowWhite, the
				// right column switches to the Max display.
				NextLevel_Property(m_Current_PlayerID);
				
			}
			// 星币不足
			else{
				// 提升属性的显示
				m_NoEnough_GameObject.SetActive(true);
				m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Star);
			}
		}

	}
}
