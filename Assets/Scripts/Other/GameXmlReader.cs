/*
 * Stores the player's data as XML in store.xml under the persistent data path, through one lazily
 * created instance. Construction loads the file, first writing defaults from the UserProperty
 * singleton when the file is absent, so the in-memory document matches a file on disk.
 * readUserProperty walks the stored userProperty element and fills the singleton field by field,
 * with helpers for the bag, prop table, characters and pets. updateUserProperty writes the
 * singleton's values back into the existing elements and saves. Reading and writing share the
 * element-name constants, so they stay in step only while both use them.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System;
using System.Collections.Generic;  

/// <summary>
/// 游戏XML文件读写类
/// </summary>

public class GameXmlReader
{
	/// <summary>
	/// Only getInstance calls this. Clearing the resolver stops loading from fetching external
	/// entities or DTDs. xmldoc must exist before createXML, which builds and saves the default
	/// tree into it; Load then reads the file back and replaces the in-memory content.
	/// </summary>
	private GameXmlReader()
	{
		xmldoc = new XmlDocument();  
		xmldoc.XmlResolver = null;
		if(!File.Exists(Application.persistentDataPath + XML_SAVE_PATH))
		{
			createXML();
		}
		xmldoc.Load(Application.persistentDataPath + XML_SAVE_PATH);
	}
	
	private XmlDocument xmldoc;

	// 游戏数据文件路径  
	public const string XML_SAVE_PATH = "/store.xml";
	// 当前玩家最高分
	private const string m_strMaxScore = "maxScore";
    // 当前玩家最高分人物姓名
    private const string m_strMaxScoreName = "maxScoreName";
	// 玩家剩余道具栏数
	private const string m_strPropsLimitCount = "propsLimitCount";
	// 玩家钻石数
	private const string m_strMdiamondCount = "diamondCount";
	// 玩家星星数
	private const string m_strStarCount = "starCount";
	// 玩家注册成功次数
	private const string m_strRegisterCount = "registerCount";
	// 最近一次注册天数
	private const string m_strLastRegisterDay = "lastRegisterDay";
	// 是否是VIP玩家
	private const string m_strIsVIP = "isVIP";
	// 是否是新手
	private const string m_strIsNewFish = "isNewFish";
	// 玩家包包里放置的道具
	private const string m_strBagProps = "bagProps";
	// 玩家所有拥有的道具
	private const string m_strAllProps = "allProps";
	// 玩家已有的所有人物
	private const string m_strAllCharacters = "allCharacters";
	// 玩家已有的所有宠物
	private const string m_strAllPets = "allPets";
	
	private static Dictionary<string, int> m_dicKeyIndex = null;
	private static GameXmlReader m_csGameXmlReader = null;
	/// <summary>
	/// The first call creates the reader, which reads or creates the save file; later calls return
	/// the same object.
	/// </summary>
	public static GameXmlReader getInstance()
	{
		if (m_csGameXmlReader == null)
		{
			m_csGameXmlReader = new GameXmlReader();
		}
		return m_csGameXmlReader;
	}
	
	/// <summary>
	/// 更新当前玩家信息到XML里
	/// <param name="userProperty">User property.</param>
	/// </summary>
	public bool updateUserProperty(UserProperty userProperty)
	{
		// Finds the userProperty element whose id attribute equals the given Id; each child is
		// then located by its constant name and its text overwritten.
		XmlElement element = (XmlElement)xmldoc.SelectSingleNode("//userProperty[@id='" + userProperty.Id + "']");      
		
		XmlElement maxScore =  (XmlElement)element.SelectSingleNode(m_strMaxScore);
		maxScore.InnerText = System.Convert.ToString(userProperty.MaxScore);

        XmlElement maxScoreName = (XmlElement)element.SelectSingleNode(m_strMaxScoreName);
        maxScoreName.InnerText = System.Convert.ToString(userProperty.MaxScoreName);

		XmlElement propsLimitCount = (XmlElement)element.SelectSingleNode(m_strPropsLimitCount);
		propsLimitCount.InnerText = System.Convert.ToString(userProperty.PropsLimitCount);
		
		XmlElement diamondCount = (XmlElement)element.SelectSingleNode(m_strMdiamondCount);
		diamondCount.InnerText = System.Convert.ToString(userProperty.DiamondCount);
		
		XmlElement starCount = (XmlElement)element.SelectSingleNode(m_strStarCount);
		PlayerProperty pObj = PlayerManager.m_csPlayerProperty;
		// Saved stars are the given total plus the current player's StarCount when a player
		// exists. For example, 10 saved plus 3 gathered in the run writes 13.
		starCount.InnerText = System.Convert.ToString(userProperty.StarCount + (pObj!=null? PlayerManager.m_csPlayerProperty.StarCount:0));
		
		XmlElement registerCount = (XmlElement)element.SelectSingleNode(m_strRegisterCount);
		registerCount.InnerText = System.Convert.ToString(userProperty.RegisterCount);
		
		XmlElement lastRegisterDay = (XmlElement)element.SelectSingleNode(m_strLastRegisterDay);
		lastRegisterDay.InnerText = System.Convert.ToString(userProperty.LastRegisterDay);
		
		XmlElement isVIP = (XmlElement)element.SelectSingleNode(m_strIsVIP);
		isVIP.InnerText = System.Convert.ToString(System.Convert.ToString(userProperty.IsVIP));
		
		XmlElement isNewFish = (XmlElement)element.SelectSingleNode(m_strIsNewFish);
		isNewFish.InnerText = System.Convert.ToString(userProperty.IsNewFish);
		
		XmlElement bagProps = (XmlElement)element.SelectSingleNode(m_strBagProps);
		int bagPropIndex = 0;
		// Bag slots are matched by position: the number of bagProp elements in the file sets how
		// many BagPorps entries are copied, so the array needs at least that many.
		foreach(XmlElement child in bagProps.ChildNodes)
		{
			child.InnerText = System.Convert.ToString(userProperty.BagPorps[bagPropIndex]);
			bagPropIndex++;
		}
		
		XmlElement allProps = (XmlElement)element.SelectSingleNode(m_strAllProps);
		int allPropsIndex = 0;
		// Each allProp row takes its id from column 0 and its count from column 1 at the same
		// index of AllProps.
		foreach(XmlElement child in allProps.ChildNodes)
		{
			child.SetAttribute("id", System.Convert.ToString(userProperty.AllProps[allPropsIndex, 0]));
			child.InnerText = System.Convert.ToString(userProperty.AllProps[allPropsIndex, 1]);
			allPropsIndex++;
		}

		XmlElement allCharacters = (XmlElement)element.SelectSingleNode(m_strAllCharacters);
		// For each dictionary entry, the child whose name attribute equals the enum name gets new
		// belong, level and chip attributes. An entry with no matching element adds nothing, and
		// an element with no entry keeps its values.
		foreach (KeyValuePair<EPropCharacter, LevelStruct> kvp in userProperty.AllCharacters)
		{
			foreach(XmlElement child in allCharacters.ChildNodes)
			{
                if (child.GetAttribute("name").Equals(kvp.Key.ToString()))
                {
                    child.SetAttribute("belong", System.Convert.ToString(userProperty.AllCharacters[kvp.Key].IsBelong));
                    child.SetAttribute("level", System.Convert.ToString(userProperty.AllCharacters[kvp.Key].Level));
                    child.SetAttribute("chip", System.Convert.ToString(userProperty.AllCharacters[kvp.Key].ChipNum));
                }
			}
		}

        XmlElement allPets = (XmlElement)element.SelectSingleNode(m_strAllPets);
        foreach (KeyValuePair<EPropPet, LevelStruct> kvp in userProperty.AllPets)
        {
            foreach (XmlElement child in allPets.ChildNodes)
            {
                if (child.GetAttribute("name").Equals(kvp.Key.ToString()))
                {
                    child.SetAttribute("belong", System.Convert.ToString(userProperty.AllPets[kvp.Key].IsBelong));
                    child.SetAttribute("level", System.Convert.ToString(userProperty.AllPets[kvp.Key].Level));
                    child.SetAttribute("chip", System.Convert.ToString(userProperty.AllPets[kvp.Key].ChipNum));
                }
            }
        }

		// Nothing reaches disk until here, and the method has no path that returns false.
		saveUTF8(Application.persistentDataPath + XML_SAVE_PATH);
		
		return true;
	}
	
	//当XML不存在的时候创建XML
	private void createXML()
	{
		// Called only from the constructor when the save file is absent, so the document is still
		// empty here.
		writeUserProperty(UserProperty.getInstance());
	}
	
	/// <summary>
	/// 将玩家信息写入xml文件中 
	/// </summary>
	/// <param name="userProperty">User property.</param>
	private bool writeUserProperty(UserProperty userProperty)
	{
		// With a null source nothing is created or saved.
		if(userProperty == null)
		{
			return false;
		}
		
		// On the empty document from createXML there is no game root yet, so one is created.
		XmlElement game = (XmlElement)xmldoc.SelectSingleNode("game");
		if(game == null)
		{
			game = xmldoc.CreateElement("game");
		}

		// Children are written in a fixed order, but readUserProperty dispatches on element names,
		// so the order does not matter when reading.
		XmlElement element = xmldoc.CreateElement("userProperty");
		element.SetAttribute("id", System.Convert.ToString(userProperty.Id));
		
		element.AppendChild(createSingleChild(m_strMaxScore, userProperty.MaxScore));
        element.AppendChild(createSingleChild(m_strMaxScoreName, userProperty.MaxScoreName));
		element.AppendChild(createSingleChild(m_strPropsLimitCount, userProperty.PropsLimitCount));
		element.AppendChild(createSingleChild(m_strMdiamondCount, userProperty.DiamondCount));
		element.AppendChild(createSingleChild(m_strStarCount, userProperty.StarCount));
		element.AppendChild(createSingleChild(m_strRegisterCount, userProperty.RegisterCount));
		// Dates and booleans are stored as their ToString text and read back with DateTime.Parse
		// and Boolean.Parse. Boolean.Parse accepts the True and False that bool.ToString produces.
		element.AppendChild(createSingleChild(m_strLastRegisterDay, userProperty.LastRegisterDay.ToString()));
		element.AppendChild(createSingleChild(m_strIsVIP, userProperty.IsVIP.ToString()));
		element.AppendChild(createSingleChild(m_strIsNewFish, userProperty.IsNewFish.ToString()));

		XmlElement bagProps = xmldoc.CreateElement(m_strBagProps);
		// One bagProp element per array entry, so the file holds as many slots as BagPorps has.
		foreach(int bagProp in userProperty.BagPorps)
		{
			XmlElement bagPropChild = xmldoc.CreateElement("bagProp");
			bagPropChild.AppendChild(xmldoc.CreateTextNode(System.Convert.ToString(bagProp)));
			bagProps.AppendChild(bagPropChild);
		}
		element.AppendChild(bagProps);
		
		XmlElement allProps = xmldoc.CreateElement(m_strAllProps);
		// One allProp per row of the two-column table, with the id in the attribute and the count
		// as text.
		for(int i = 0; i < userProperty.AllProps.GetLength(0); i ++)
		{
			XmlElement allPropChild = xmldoc.CreateElement("allProp");
			allPropChild.SetAttribute("id", System.Convert.ToString(userProperty.AllProps[i, 0]));
			allPropChild.AppendChild(xmldoc.CreateTextNode(System.Convert.ToString(userProperty.AllProps[i, 1])));
			allProps.AppendChild(allPropChild);
		}
		element.AppendChild(allProps);

		XmlElement allCharacters = xmldoc.CreateElement(m_strAllCharacters);
		// Characters and pets are saved as attributes keyed by the enum name, which
		// setAllCharacters and setAllPets parse back with Enum.Parse.
		foreach (KeyValuePair<EPropCharacter, LevelStruct> kvp in userProperty.AllCharacters)
		{
			XmlElement allCharacterChild = xmldoc.CreateElement("character");
			allCharacterChild.SetAttribute("name", kvp.Key.ToString());
			allCharacterChild.SetAttribute("belong", kvp.Value.IsBelong.ToString());
			allCharacterChild.SetAttribute("level", kvp.Value.Level.ToString());
            allCharacterChild.SetAttribute("chip", kvp.Value.ChipNum.ToString());
			allCharacters.AppendChild(allCharacterChild);
		}
		element.AppendChild(allCharacters);

        XmlElement allPets = xmldoc.CreateElement(m_strAllPets);
        foreach (KeyValuePair<EPropPet, LevelStruct> kvp in userProperty.AllPets)
        {
            XmlElement allPetChild = xmldoc.CreateElement("pet");
            allPetChild.SetAttribute("name", kvp.Key.ToString());
            allPetChild.SetAttribute("belong", kvp.Value.IsBelong.ToString());
            allPetChild.SetAttribute("level", kvp.Value.Level.ToString());
            allPetChild.SetAttribute("chip", kvp.Value.ChipNum.ToString());
            allPets.AppendChild(allPetChild);
        }
        element.AppendChild(allPets);

        game.AppendChild(element);
		// Attaching game to the document makes it the root; the whole tree is then saved.
		xmldoc.AppendChild(game);

		saveUTF8(Application.persistentDataPath + XML_SAVE_PATH);
		
		return true;
	}
	
	private void saveUTF8(string savePath)  
	{			
		// Writes the whole document, overwriting the file at savePath.
		xmldoc.Save(savePath);
	}
	
	public UserProperty readUserProperty()
	{
		// Fills the existing singleton in place rather than a new object, so code holding it sees
		// the loaded values. Fields whose element is absent keep their current values.
		UserProperty userProperty = UserProperty.getInstance();
		
		XmlNode element = xmldoc.SelectSingleNode("game");
		// Only the first userProperty under game is read, whatever its id.
		XmlElement childElement =(XmlElement)element.SelectSingleNode("userProperty");
		userProperty.Id = System.Convert.ToInt32(childElement.GetAttribute("id"));
		
		foreach(XmlElement childs in childElement.ChildNodes)
		{
			// Each child is routed by its element name; unknown names fall to default and are
			// ignored.
			switch(childs.Name)
			{
			
			case m_strMaxScore:
				userProperty.MaxScore = System.Convert.ToInt32(childs.InnerText);
				break;

            case m_strMaxScoreName:
                userProperty.MaxScoreName = System.Convert.ToString(childs.InnerText);
                break;

			case m_strPropsLimitCount:
				userProperty.PropsLimitCount = System.Convert.ToInt32(childs.InnerText);
				break;

			case m_strMdiamondCount:
				userProperty.DiamondCount = System.Convert.ToInt32(childs.InnerText);
				break;

			case m_strStarCount:
				userProperty.StarCount = System.Convert.ToInt32(childs.InnerText);
				break;

			case m_strRegisterCount:
				userProperty.RegisterCount = System.Convert.ToInt32(childs.InnerText);
				break;

			case m_strLastRegisterDay:
				userProperty.LastRegisterDay = System.DateTime.Parse(childs.InnerText);
				break;

			case m_strIsVIP:
				userProperty.IsVIP = System.Boolean.Parse(childs.InnerText);
				break;

			case m_strIsNewFish:
				userProperty.IsNewFish = System.Boolean.Parse(childs.InnerText);
				break;

			case m_strBagProps:
				setBagProps(childs, userProperty); 
				break;

			case m_strAllProps:
				setAllProps(childs, userProperty);
				break;

			case m_strAllCharacters:
				setAllCharacters(childs, userProperty);
				break;

            case m_strAllPets:
                setAllPets(childs, userProperty);
                break;

			default:
				break;
			}
		}
		
		return userProperty;
	}

	// 设置包包里已有的道具类型
	void setBagProps(XmlElement childs, UserProperty userProperty)
	{
		// Copies texts into BagPorps by position and stops after PLAYER_BAG_PROPS_LIMIT_MAX (4)
		// slots. Extra elements are ignored, and if there are fewer, the later slots stay
		// unchanged.
		int bagPropsIndex = 0;
		foreach(XmlElement child in childs.ChildNodes)
		{
			userProperty.BagPorps[bagPropsIndex] = System.Convert.ToInt32(child.InnerText);
			bagPropsIndex ++;
			if(bagPropsIndex == GameProperty.PLAYER_BAG_PROPS_LIMIT_MAX)
			{
				break;
			}
		}
	}

	void setAllProps(XmlElement childs, UserProperty userProperty)
	{
		// Fills at most GAME_PROPS_COUNT (9) rows: the id attribute goes to column 0 and the text
		// count to column 1.
		int allPropsIndex = 0;
		foreach(XmlElement child in childs.ChildNodes)
		{   
			userProperty.AllProps[allPropsIndex, 0] = System.Convert.ToInt32(child.GetAttribute("id"));
			userProperty.AllProps[allPropsIndex, 1] = System.Convert.ToInt32(child.InnerText);
			allPropsIndex ++;
			if(allPropsIndex == GameProperty.GAME_PROPS_COUNT)
			{
				break;
			}
		}
	}

	void setAllCharacters(XmlElement childs, UserProperty userProperty)
	{
		int allCharactersIndex = 0;
		foreach(XmlElement child in childs.ChildNodes)
		{
			string str = System.Convert.ToString(child.GetAttribute("name"));
			// Enum.Parse throws if a stored name no longer matches an EPropCharacter member.
			EPropCharacter name = (EPropCharacter)System.Enum.Parse(typeof(EPropCharacter), str);
			bool isBelong = System.Convert.ToBoolean(child.GetAttribute("belong"));
			int level = System.Convert.ToInt32(child.GetAttribute("level"));
            int chipNum = System.Convert.ToInt32(child.GetAttribute("chip"));

			// Replaces the entry for this character; reading stops once Character.CHARACTER_NUMBER
			// elements have been processed.
			userProperty.AllCharacters[name] = new LevelStruct(isBelong, level, chipNum);
			allCharactersIndex ++;
			if(allCharactersIndex == Character.CHARACTER_NUMBER)
			{
				break;
			}
		}
	}

	void setAllPets(XmlElement childs, UserProperty userProperty)
    {
        int allPetsIndex = 0;
        foreach (XmlElement child in childs.ChildNodes)
        {
            string str = System.Convert.ToString(child.GetAttribute("name"));
            // Same scheme as characters, keyed by EPropPet and capped at Pet.PET_NUMBER elements.
            EPropPet name = (EPropPet)System.Enum.Parse(typeof(EPropPet), str);
            bool isBelong = System.Convert.ToBoolean(child.GetAttribute("belong"));
            int level = System.Convert.ToInt32(child.GetAttribute("level"));
            int chipNum = System.Convert.ToInt32(child.GetAttribute("chip"));

            userProperty.AllPets[name] = new LevelStruct(isBelong, level, chipNum);

            allPetsIndex++;
            if (allPetsIndex == Pet.PET_NUMBER)
            {
                break;
            }
        }
    }

	// create new single child element.
	private XmlElement createSingleChild(string str, int arg)
	{
		// Builds an element named str that holds the number as its text node; the string and bool
		// overloads below do the same for their types.
		XmlElement element = xmldoc.CreateElement(str);
		element.AppendChild(xmldoc.CreateTextNode(System.Convert.ToString(arg)));
		return element;
	}

	private XmlElement createSingleChild(string str, string arg)
	{
		XmlElement element = xmldoc.CreateElement(str);
		element.AppendChild(xmldoc.CreateTextNode(arg));
		return element;
	}

	private XmlElement createSingleChild(string str, bool arg)
	{
		XmlElement element = xmldoc.CreateElement(str);
		element.AppendChild(xmldoc.CreateTextNode(System.Convert.ToString(arg)));
		return element;
	}
}
