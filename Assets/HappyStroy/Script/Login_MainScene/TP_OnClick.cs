/*
 * Runs a paid prize wheel. A click charges 1000 stars or 10 diamonds, depending on which choice
 * marker is active, then picks a weighted prize category and turns it into a pointer angle for the
 * rotation tween. Every weighted pick goes through Calculate_Probability, which builds a list of
 * indices from cumulative thresholds with Get_Radio and reads it at a random position.
 * Second_Judger takes a category and runs the matching grant method, which picks an exact item
 * with the same weighting, sets the award sprite and label, and adds currency, chips or unlocks
 * through UserProperty. A character or pet the player already owns is paid out as stars or
 * diamonds instead.
 */
using UnityEngine;
using System.Collections.Generic;

//点击举办的抽奖按钮出事件(走的是Box Collider)
public class TP_OnClick : MonoBehaviour {

	/// <summary>
	/// Tween that spins the pointer; while it is enabled, new clicks are ignored.
	/// </summary>
	public TweenRotation m_TweenRotation;
	/// <summary>
	/// Target z angle, set by Turnplate_Result and copied into the tween's end value.
	/// </summary>
	private int m_Rotation;										//指针旋转的角度大小
	private int m_During;										//指针转动持续时间
	/// <summary>
	/// An active marker selects the star-priced spin; it is checked before Choose_Diamond, so it
	/// wins if both are active.
	/// </summary>
	public GameObject Choose_Star;
	public GameObject Choose_Diamond;							//表示是否成功选择了商品
	/// <summary>
	/// Last chosen category; written by both Turnplate_Result and Second_Judger.
	/// </summary>
	private ProbabilityTable	m_Type;											//概率表类型
	private Character_Probability	m_Character;								//角色概率
	private Cha_Clip_Probability	m_Cha_Clip;									//角色碎片概率
	private Pet_Probability			m_Pet;										//宠物概率
	private Pet_Clip_Probability	m_Pet_Clip;									//宠物碎片概率
	private Star_Probability		m_Star;										//星星概率
	private Diamond_Probability		m_Diamond;									//钻石概率
	public GameObject m_Gain_GameObject;
	public UISprite m_Award_UISprite;											//获得物品的SpriteName
	public UILabel m_Award_UILabel;												//获得物品的空间显示
	public UILabel m_StarCount;
	public UILabel m_DiamondCount;
	/// <summary>
	/// Prompt for too little currency; m_NoEnough_CS sets which currency it names.
	/// </summary>
	public GameObject m_NoEnough;
	public No_Enough m_NoEnough_CS;
	public Player_Pet_Manager m_Player_Pet_Manager_CS;
	/// <summary>
	/// Its name decides whether the one-spin limit in Pointer_OnClick applies.
	/// </summary>
	public GameObject p_Self_GO;
	/// <summary>
	/// Set on the first click that passes the checks; nothing in this class clears it again.
	/// </summary>
	private bool p_IsOnClick												= false;							//开始时可点击转盘

	#region 按钮事件
	//鼠标松开
	public void Pointer_OnClick(){
		// A spin in progress blocks a new one before any currency is charged.
		if(m_TweenRotation.enabled == true){
			return;
		}

		//如果有Star的情况
		if(Choose_Star != null && Choose_Star.activeSelf == true){
			// A star spin costs 1000; the star label is refreshed after the deduction.
			if(UserProperty.getInstance().StarCount >= 1000) {
				//这边做出相应的减量
				UserProperty.getInstance().useStar(1000);
			} else {
				// With too few stars and a prompt present, the prompt is shown for stars and the
				// click ends without spinning.
				if(m_NoEnough != null) {
					m_NoEnough.SetActive(true);
					m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Star);
				
					return;
				}
			}
			m_StarCount.text = UserProperty.getInstance().StarCount.ToString();
		} else if(Choose_Diamond != null && Choose_Diamond.activeSelf == true){
			// A diamond spin costs 10 and follows the same steps as the star branch.
			if(UserProperty.getInstance().DiamondCount >= 10) {
				//这边做出相应的减量
				UserProperty.getInstance().useDiamond(10);
			} else {
				if(m_NoEnough != null) {
					m_NoEnough.SetActive(true);
					m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Diamond);
				
					return;
				}
			}
			m_DiamondCount.text = UserProperty.getInstance().DiamondCount.ToString();
		}

		// Once p_IsOnClick is set, an object named Turnplate_Award accepts no further spins.
		if(p_Self_GO.name == "Turnplate_Award" && p_IsOnClick == true){
			return;
		}

		p_IsOnClick = true;

		//通过系统时间来变换Seed，用来随机更换指针转动角度大小
		Turnplate_Result();
 		// The result is already picked above. This reseed uses whole seconds of Time.time, so
 		// clicks within the same second roll the same duration.
 		Random.seed = (int)Time.time;
		// The int overload of Random.Range excludes its max, so a spin lasts 5 to 9 seconds.
		m_TweenRotation.duration = Random.Range(5, 10);			
		m_TweenRotation.to.z = m_Rotation;					//设定指针角度大小		
		m_TweenRotation.enabled = true;
		// ResetToBeginning restarts the tween from its from value, so each spin plays in full
		// toward the new angle.
		m_TweenRotation.ResetToBeginning();
	}
	#endregion

	//抽奖结果
	private void Turnplate_Result(){
		// Draws 0..39 against thresholds 2,3,5,15,35,40. Indices 0-1 give 0, 2 gives 1, 3-4 give
		// 2, 5-14 give 3, 15-34 give 4 and 35-39 give 5, so the weights are 2,1,2,10,20,5 out of
		// 40, cast to ProbabilityTable.
		m_Type = (ProbabilityTable)Calculate_Probability(Random.Range(0, 40), 2, 3, 5, 15, 35, 40);
		// Extra offset of 0 to 19 degrees, subtracted from every angle below.
		int _ReRoad = Random.Range(0, 20);

		switch(m_Type){
			// Each angle is a random spot in that category's range, minus 3600 degrees (ten full
			// turns) and minus the offset. For example, a roll of 90 with offset 5 gives 90 - 3600
			// - 5 = -3515.
			case ProbabilityTable.p_Character: 			m_Rotation = Random.Range(70, 110) - 3600 - _ReRoad; 														break;
			// Categories that cover two ranges choose one of them by a coin flip.
			case ProbabilityTable.p_Character_Clip: 	if(Random.Range(0, 2) == 0) {m_Rotation = Random.Range(-68, -18) - 3600 - _ReRoad;}
														else {m_Rotation = Random.Range(110, 160) - 3600 - _ReRoad;}												break;

			case ProbabilityTable.p_Pet: 				m_Rotation = Random.Range(-108, -68) - 3600 - _ReRoad;														break;
			case ProbabilityTable.p_Pet_Clip: 			if(Random.Range(0, 2) == 0) {m_Rotation = Random.Range(-158, -118) - 3600 - _ReRoad;}
														else {m_Rotation = Random.Range(21, 70) - 3600 - _ReRoad;}													break;

			case ProbabilityTable.p_Star: 				if(Random.Range(0, 2) == 0) {m_Rotation = Random.Range(-180, -158) - 3600 - _ReRoad;}
														else {m_Rotation = Random.Range(168, 180) - 3600 - _ReRoad;}												break;

			case ProbabilityTable.p_Diamond: 			m_Rotation = Random.Range(-18, 21) - 3600 - _ReRoad;														break;
		}
	}

	//两层的概率
	private int Calculate_Probability(int _Random_Num, int _Probability_00, int _Probability_01){
		int _Return = 0;
		// Thresholds are cumulative and must not decrease, because each Get_Radio call only
		// appends to the list.
		List<int> _Probability = new List<int>();

		_Probability = Get_Radio(_Probability, _Probability_00, 0);
		_Probability = Get_Radio(_Probability, _Probability_01, 1);

		// _Random_Num must be below the last threshold, which is the list's final length, or
		// indexing throws ArgumentOutOfRangeException.
		_Return = _Probability[_Random_Num];

		return _Return;
	}
	//三层的概率
	private int Calculate_Probability(int _Random_Num, int _Probability_00, int _Probability_01, int _Probability_02){
		int _Return = 0;
		List<int> _Probability = new List<int>();
		
		// Same build as the two-level overload, with one Get_Radio call per threshold in order.
		_Probability = Get_Radio(_Probability, _Probability_00, 0);
		_Probability = Get_Radio(_Probability, _Probability_01, 1);
		_Probability = Get_Radio(_Probability, _Probability_02, 2);
		
		_Return = _Probability[_Random_Num];
		
		return _Return;
	}
	//五层的概率
	private int Calculate_Probability(int _Random_Num, int _Probability_00, int _Probability_01, int _Probability_02, int _Probability_03, int _Probability_04){
		int _Return = 0;
		List<int> _Probability = new List<int>();
		
		// Five thresholds give five indices, 0 to 4, each filling up to its threshold.
		_Probability = Get_Radio(_Probability, _Probability_00, 0);
		_Probability = Get_Radio(_Probability, _Probability_01, 1);
		_Probability = Get_Radio(_Probability, _Probability_02, 2);
		_Probability = Get_Radio(_Probability, _Probability_03, 3);
		_Probability = Get_Radio(_Probability, _Probability_04, 4);

		_Return = _Probability[_Random_Num];
		
		return _Return;
	}
	//六层的概率
	private int Calculate_Probability(int _Random_Num, int _Probability_00, int _Probability_01, int _Probability_02, int _Probability_03, int _Probability_04, int _Probability_05){
		int _Return = 0;
		List<int> _Probability = new List<int>();
		
		// Six thresholds give indices 0 to 5; Turnplate_Result uses this overload.
		_Probability = Get_Radio(_Probability, _Probability_00, 0);
		_Probability = Get_Radio(_Probability, _Probability_01, 1);
		_Probability = Get_Radio(_Probability, _Probability_02, 2);
		_Probability = Get_Radio(_Probability, _Probability_03, 3);
		_Probability = Get_Radio(_Probability, _Probability_04, 4);
		_Probability = Get_Radio(_Probability, _Probability_05, 5);
		
		_Return = _Probability[_Random_Num];
		
		return _Return;
	}

	//转化为列表数据
	private List<int> Get_Radio(List<int> _Probability, int _Percent, int _Num){
		//通过系统时间来变换Seed
		Random.seed = (int)Time.time;

		// Appends _Num from the current length up to _Percent, so _Percent is a cumulative end
		// index. For example, length 2 and _Percent 5 add three entries. If _Percent is not above
		// the length, nothing is added.
		for(int i = _Probability.Count; i < _Percent; i ++){
			_Probability.Add(_Num);
		}

		return _Probability;
	}

	/// <summary>
	/// 第二次判断
	/// </summary>
	public void Second_Judger(ProbabilityTable _Type){
		// Stores the category, then the matching method picks the exact prize and applies it.
		m_Type = _Type;
		
		switch(m_Type){
			case ProbabilityTable.p_Character: 		Character_Pro();		break;
			case ProbabilityTable.p_Character_Clip:	CharacterClip_Pro();	break;	
			case ProbabilityTable.p_Pet:			Pet_Pro();				break;
			case ProbabilityTable.p_Pet_Clip:		PetClip_Pro();			break;
			case ProbabilityTable.p_Star:			Star_Pro();				break;
			case ProbabilityTable.p_Diamond:		Diamond_Pro();			break;
		}
		
	}
	//角色
	private void Character_Pro(){
		m_Award_UISprite.spriteName = "Player";
		// Draws 0..69 against 30,70, so the first Character_Probability value has 30 in 70 and the
		// second 40 in 70.
		m_Character = (Character_Probability)Calculate_Probability(Random.Range(0, 70), 30, 70);
		//如果是主意多
		if(m_Character == Character_Probability.p_IdeaMore){
			// An owned character is paid as 7000 stars instead of being unlocked again.
			if(UserProperty.getInstance().hasCharacter(EPropCharacter.IdeaMore)){
				m_Award_UISprite.spriteName = "Star";
				m_Award_UILabel.text = "兑换星星 X 7000";

				//这边做出相应的加量
				UserProperty.getInstance().addStar(7000);
			}else{
				m_Award_UILabel.text = "主意多 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().unlockCharacter(EPropCharacter.IdeaMore);
				
				// Besides the UserProperty unlock, the pet manager is told through Role_Purchase
				// with the won character and Dobby.
				m_Player_Pet_Manager_CS.Role_Purchase(EPropCharacter.IdeaMore, EPropPet.Dobby);
			}
		}else if(m_Character == Character_Probability.p_SnowWhite){			//白雪公主
			if(UserProperty.getInstance().hasCharacter(EPropCharacter.SnowWhite)){
				m_Award_UISprite.spriteName = "Diamond";
				m_Award_UILabel.text = "兑换魔钻 X 360";
				
				//这边做出相应的加量
				UserProperty.getInstance().addDiamond(360);
			}else{
				m_Award_UILabel.text = "白雪公主 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().unlockCharacter(EPropCharacter.SnowWhite);

				m_Player_Pet_Manager_CS.Role_Purchase(EPropCharacter.SnowWhite, EPropPet.Dobby);
			}
		}
	}
	//角色碎片
	private void CharacterClip_Pro(){
		m_Award_UISprite.spriteName = "Player_Clip";
		// Same 30 to 40 split as the full character roll.
		m_Cha_Clip = (Cha_Clip_Probability)Calculate_Probability(Random.Range(0, 70), 30, 70);
		//如果是主意多
		if(m_Cha_Clip == Cha_Clip_Probability.p_IdeaMore_Clip){
			if(UserProperty.getInstance().hasCharacter(EPropCharacter.IdeaMore)){
				m_Award_UISprite.spriteName = "Star";
				m_Award_UILabel.text = "兑换星星 X 700";
				
				//这边做出相应的加量
				UserProperty.getInstance().addStar(700);
			}else{
				m_Award_UILabel.text = "主意多碎片 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().addCharacterChip(EPropCharacter.IdeaMore, 1);

				// The chip that brings the count to 10 unlocks the character. After that,
				// hasCharacter is true, so later chips pay out currency instead.
				if(UserProperty.getInstance().characterChipNum(EPropCharacter.IdeaMore) >= 10){
					UserProperty.getInstance().unlockCharacter(EPropCharacter.IdeaMore);
				}
			}
		}else if(m_Cha_Clip == Cha_Clip_Probability.p_SnowWhite_Clip){
			if(UserProperty.getInstance().hasCharacter(EPropCharacter.SnowWhite)){
				m_Award_UISprite.spriteName = "Diamond";
				m_Award_UILabel.text = "兑换魔钻 X 36";
				
				//这边做出相应的加量
				UserProperty.getInstance().addDiamond(36);
			}else{
			m_Award_UILabel.text = "白雪公主碎片 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().addCharacterChip(EPropCharacter.SnowWhite, 1);

				if(UserProperty.getInstance().characterChipNum(EPropCharacter.SnowWhite) >= 10){
					UserProperty.getInstance().unlockCharacter(EPropCharacter.SnowWhite);
				}
			}
		}
	}
	//宠物
	private void Pet_Pro(){
		m_Award_UISprite.spriteName = "Pet";
		// Draws 0..54 against 15,30,55, giving weights of 15, 15 and 25 out of 55.
		m_Pet = (Pet_Probability)Calculate_Probability(Random.Range(0, 55), 15, 30, 55);
		if(m_Pet == Pet_Probability.p_Hercules){
			if(UserProperty.getInstance().hasPet(EPropPet.Hercules)){
				m_Award_UISprite.spriteName = "Star";
				m_Award_UILabel.text = "兑换星星 X 6240";
				
				//这边做出相应的加量
				UserProperty.getInstance().addStar(6240);
			}else{
				m_Award_UILabel.text = "大力士 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().unlockPet(EPropPet.Hercules);


				
				// Each pet unlock in this method passes Susan with the won pet to Role_Purchase.
				m_Player_Pet_Manager_CS.Role_Purchase(EPropCharacter.Susan, EPropPet.Hercules);

			}
		}else if(m_Pet == Pet_Probability.p_GoldenWing){
			if(UserProperty.getInstance().hasPet(EPropPet.GoldenWing)){
				m_Award_UISprite.spriteName = "Diamond";
				m_Award_UILabel.text = "兑换魔钻 X 130";
				
				//这边做出相应的加量
				UserProperty.getInstance().addDiamond(130);
			}else{
			m_Award_UILabel.text = "金翅鸟 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().unlockPet(EPropPet.GoldenWing);
				

				m_Player_Pet_Manager_CS.Role_Purchase(EPropCharacter.Susan, EPropPet.GoldenWing);

			}
		}else if(m_Pet == Pet_Probability.p_GodBird){
			if(UserProperty.getInstance().hasPet(EPropPet.GodBird)){
				m_Award_UISprite.spriteName = "Diamond";
				m_Award_UILabel.text = "兑换魔钻 X 260";
				
				//这边做出相应的加量
				UserProperty.getInstance().addDiamond(260);
			}else{
			m_Award_UILabel.text = "神鸟 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().unlockPet(EPropPet.GodBird);
				
				m_Player_Pet_Manager_CS.Role_Purchase(EPropCharacter.Susan, EPropPet.GodBird);

			}
		}
	}
	//宠物碎片
	private void PetClip_Pro(){
		m_Award_UISprite.spriteName = "Pet_Clip";
		// Same 15/15/25 split. An owned pet pays out currency; otherwise a chip is added, and 10
		// chips unlock the pet.
		m_Pet_Clip = (Pet_Clip_Probability)Calculate_Probability(Random.Range(0, 55), 15, 30, 55);
		//如果是大力士碎片
		if(m_Pet_Clip == Pet_Clip_Probability.p_Hercules_Clip){
			if(UserProperty.getInstance().hasPet(EPropPet.Hercules)){
				m_Award_UISprite.spriteName = "Star";
				m_Award_UILabel.text = "兑换星星 X 624";
				
				//这边做出相应的加量
				UserProperty.getInstance().addStar(624);
			}else{
			m_Award_UILabel.text = "大力士碎片 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().addPetChip(EPropPet.Hercules, 1);

				if(UserProperty.getInstance().petChipNum(EPropPet.Hercules) >= 10){
					UserProperty.getInstance().unlockPet(EPropPet.Hercules);
				}
			}
		}else if(m_Pet_Clip == Pet_Clip_Probability.p_GoldenWing_Clip){
			if(UserProperty.getInstance().hasPet(EPropPet.GoldenWing)){
				m_Award_UISprite.spriteName = "Diamond";
				m_Award_UILabel.text = "兑换魔钻 X 13";
				
				//这边做出相应的加量
				UserProperty.getInstance().addDiamond(13);
			}else{
			m_Award_UILabel.text = "金翅鸟碎片 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().addPetChip(EPropPet.GoldenWing, 1);

				if(UserProperty.getInstance().petChipNum(EPropPet.GoldenWing) >= 10){
					UserProperty.getInstance().unlockPet(EPropPet.GoldenWing);
				}
			}
		}else if(m_Pet_Clip == Pet_Clip_Probability.p_GodBird_Clip){
			if(UserProperty.getInstance().hasPet(EPropPet.GodBird)){
				m_Award_UISprite.spriteName = "Diamond";
				m_Award_UILabel.text = "兑换魔钻 X 26";
				
				//这边做出相应的加量
				UserProperty.getInstance().addDiamond(26);
			}else{
			m_Award_UILabel.text = "神鸟碎片 X 1";

				//这边做出相应的加量
				UserProperty.getInstance().addPetChip(EPropPet.GodBird, 1);

				if(UserProperty.getInstance().petChipNum(EPropPet.GodBird) >= 10){
					UserProperty.getInstance().unlockPet(EPropPet.GodBird);
				}
			}
		}
	}
	//星星
	private void Star_Pro(){
		m_Award_UISprite.spriteName = "Star";
		// Draws 0..49 against 1,5,14,30,50, giving weights 1,4,9,16,20 out of 50 for the five
		// Star_Probability values in order.
		m_Star = (Star_Probability)Calculate_Probability(Random.Range(0, 50), 1, 5, 14, 30, 50);
		if(m_Star == Star_Probability.p_Star_688){
			m_Award_UILabel.text = "星星 X 688";

			//这边做出相应的加量
			UserProperty.getInstance().addStar(688);
		}else if(m_Star == Star_Probability.p_Star_1888){
			m_Award_UILabel.text = "星星 X 1888";

			//这边做出相应的加量
			UserProperty.getInstance().addStar(1888);
		}else if(m_Star == Star_Probability.p_Star_4888){
			m_Award_UILabel.text = "星星 X 4888";

			//这边做出相应的加量
			UserProperty.getInstance().addStar(4888);
		}else if(m_Star == Star_Probability.p_Star_18888){
			m_Award_UILabel.text = "星星 X 18888";

			//这边做出相应的加量
			UserProperty.getInstance().addStar(18888);
		}else if(m_Star == Star_Probability.p_Star_88888){
			m_Award_UILabel.text = "星星 X 88888";

			//这边做出相应的加量
			UserProperty.getInstance().addStar(88888);
		}
	}
	//钻石
	private void Diamond_Pro(){
		m_Award_UISprite.spriteName = "Diamond";
		// Same 1/4/9/16/20 weighting as the star roll.
		m_Diamond = (Diamond_Probability)Calculate_Probability(Random.Range(0, 50), 1, 5, 14, 30, 50);
		if(m_Diamond == Diamond_Probability.p_Diamond_8){
			m_Award_UILabel.text = "魔钻 X 8";

			//这边做出相应的加量
			UserProperty.getInstance().addDiamond(8);
		}else if(m_Diamond == Diamond_Probability.p_Diamond_18){
			m_Award_UILabel.text = "魔钻 X 18";
			
			//这边做出相应的加量
			UserProperty.getInstance().addDiamond(18);
		}else if(m_Diamond == Diamond_Probability.p_Diamond_50){
			m_Award_UILabel.text = "魔钻 X 50";
			
			//这边做出相应的加量
			UserProperty.getInstance().addDiamond(50);
		}else if(m_Diamond == Diamond_Probability.p_Diamond_88){
			m_Award_UILabel.text = "魔钻 X 88";
			
			//这边做出相应的加量
			UserProperty.getInstance().addDiamond(88);
		}else if(m_Diamond == Diamond_Probability.p_Diamond_488){
			m_Award_UILabel.text = "魔钻 X 488";
			
			//这边做出相应的加量
			UserProperty.getInstance().addDiamond(488);
		}
	}

	//展示获得物品
	public void Show_Award(){
		// Only reveals the result panel; its sprite and label were set by the grant methods above.
		m_Gain_GameObject.SetActive(true);
	}
}
