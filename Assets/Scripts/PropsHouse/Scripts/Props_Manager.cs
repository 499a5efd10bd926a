/*
 * Configures the consumable-prop slots once at Start. Each Choose_Props entry gets a prop ID, the
 * currency it is paid in and a price, and for each one UserProperty.checkConsumeProp is called
 * with false for the same prop.
 */
using UnityEngine;
using System.Collections.Generic;

public class Props_Manager : MonoBehaviour 
{
	public List<Choose_Props> m_Choose_List;
	// Use this for initialization
	void Start () 
	{
		Set_Choose_ConsumeID();
	}
	
	private void Set_Choose_ConsumeID()
	{
		// The list must hold at least seven entries in this Inspector order. Slot 4 is Life and
		// slot 5 is ChangeCharacter, set out of index order. ChangeCharacter and MoreProp are
		// priced at 0.
		m_Choose_List[0].Set_ConSumeID(EPropConsume.DoubleStar 		, PayFor.Star	, 200);
		UserProperty.getInstance().checkConsumeProp(EPropConsume.DoubleStar, false);
		
		m_Choose_List[1].Set_ConSumeID(EPropConsume.DoubleScore		, PayFor.Star	, 1000);
		UserProperty.getInstance().checkConsumeProp(EPropConsume.DoubleScore, false);
		
		m_Choose_List[2].Set_ConSumeID(EPropConsume.DoubleDiamond	, PayFor.Diamond, 10);
		UserProperty.getInstance().checkConsumeProp(EPropConsume.DoubleDiamond, false);
		
		m_Choose_List[3].Set_ConSumeID(EPropConsume.Sprint 		, PayFor.Star	, 300);
		UserProperty.getInstance().checkConsumeProp(EPropConsume.Sprint, false);
		
		m_Choose_List[5].Set_ConSumeID(EPropConsume.ChangeCharacter , PayFor.Star	, 0);
		UserProperty.getInstance().checkConsumeProp(EPropConsume.ChangeCharacter, false);
		
		m_Choose_List[4].Set_ConSumeID(EPropConsume.Life 			, PayFor.Diamond, 5);
		UserProperty.getInstance().checkConsumeProp(EPropConsume.Life, false);
		
		m_Choose_List[6].Set_ConSumeID(EPropConsume.MoreProp 		, PayFor.Star	, 0);
		UserProperty.getInstance().checkConsumeProp(EPropConsume.MoreProp, false);
	}
}
