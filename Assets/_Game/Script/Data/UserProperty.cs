/*
 * Keeps the player's profile as one lazily created instance: score, diamonds, stars, daily login
 * streak, a bag of prop ids, per-character and per-pet LevelStruct records, the current character
 * and pet selection, and the consumables flagged for the next run. Scalar values and both prop
 * arrays are static fields. The dictionaries, flags and selection belong to the instance that
 * getInstance creates and seeds through Awake. Adding stars or diamonds and changing the login
 * state save the profile through GameXmlReader.updateUserProperty; spending does not save.
 * createAllProp turns the current selection into Character, Pet and consumable objects, and
 * AllMoneyProps stays null until it has run.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UserProperty
{
    private static int m_id;                   //玩家id
    private static int m_iMaxScore;            //最高分
    private static string m_strMaxScoreName;   //网络排名中的名字
    private static int m_iMdiamondCount;        //钻石数
    private static int m_iStarCount;           //星星数
    private static int m_iPropsLimitCount = 4; //道具数量上限
    private static int m_iRegisterCount;       //每日登陆次数
    /// <summary>
    /// Starts as DateTime's default value (year 1), so the first IsRegisterToday check sees a gap
    /// of far more than one day and resets the register count.
    /// </summary>
    private static DateTime m_dateLastRegisterDay;
    private static bool m_bVIP;                //是否为VIP
    private static bool m_bNewFish = true;     //是否为新手

    /// <summary>
    /// Holds enum value 0 until Awake calls chooseCharacter; Next/Last stepping and createAllProp
    /// read it.
    /// </summary>
    private EPropCharacter m_eCurCharacter;
    private EPropPet m_eCurPet;

    /// <summary>
    /// Capacity is only a size hint. Awake adds one entry per enum value, so every defined id is
    /// present when the lookups below run.
    /// </summary>
    private Dictionary<EPropCharacter, LevelStruct> m_MapCharacter = new Dictionary<EPropCharacter, LevelStruct>(Character.CHARACTER_NUMBER);
    /// <summary>
    /// One-hot flags for the current character. Its length is the modulus NextCharacter uses to
    /// wrap.
    /// </summary>
    private bool[] m_bArrCharacter = new bool[Character.CHARACTER_NUMBER];

    private Dictionary<EPropPet, LevelStruct> m_MapPet = new Dictionary<EPropPet, LevelStruct>(Pet.PET_NUMBER);
    private bool[] m_bArrPet = new bool[Pet.PET_NUMBER];

    /// <summary>
    /// Indexed by (int)EPropConsume. A true flag means the consumable is picked for the next run,
    /// and createAllProp builds one prop for each true flag.
    /// </summary>
    private bool[] m_bArrConsumeProp = new bool[ConsumeProp.CONSUME_PROP_NUM];

    private IFunctionProp[] m_ArrAllProps;

    private Character m_Character;

    private Pet m_Pet;

    /// <summary>
    /// Each slot holds a (int)PropTypeID, or -1 for empty. Slots are filled from the front and kept
    /// packed by UseProp.
    /// </summary>
    private static int[] m_iarrBagPorps = new int[GameProperty.PLAYER_BAG_PROPS_LIMIT_MAX];

    /// <summary>
    /// After Awake, row i holds {i + 1, 3}.
    /// </summary>
    private static int[,] m_iarrAllProps = new int[GameProperty.GAME_PROPS_COUNT, 2];

    private static UserProperty m_csUserProperty = null;
    /// <summary>
    /// Creates the instance on the first call and runs Awake exactly once. Awake is a plain private
    /// method here, not a Unity message, because the class is not a MonoBehaviour.
    /// </summary>
    public static UserProperty getInstance()
    {
        if (m_csUserProperty == null)
        {
            m_csUserProperty = new UserProperty();
            m_csUserProperty.Awake();
        }
        return m_csUserProperty;
    }


    public int Id
    {
        get { return m_id; }
        set { m_id = value; }
    }

    public int MaxScore
    {
        get { return m_iMaxScore; }
        set { m_iMaxScore = value; }
    }

    public string MaxScoreName
    {
        get { return m_strMaxScoreName; }
        set { m_strMaxScoreName = value; }
    }

    public int PropsLimitCount
    {
        get { return m_iPropsLimitCount; }
        set { m_iPropsLimitCount = value; }
    }

    public int DiamondCount
    {
        get { return m_iMdiamondCount; }
        set { m_iMdiamondCount = value; }
    }

    public int StarCount
    {
        get { return m_iStarCount; }
        set { m_iStarCount = value; }
    }

    public int RegisterCount
    {
        get { return m_iRegisterCount; }
        set { m_iRegisterCount = value; }
    }

    public DateTime LastRegisterDay
    {
        get { return m_dateLastRegisterDay; }
        set { m_dateLastRegisterDay = value; }
    }

    // (.)VIP开关
    public bool IsVIP
    {
        get { return m_bVIP; }
        set { m_bVIP = value; }
    }

    // (.)新手开关
    public bool IsNewFish
    {
        get { return m_bNewFish; }
        set { m_bNewFish = value; }
    }

    public int[] BagPorps
    {
        get { return m_iarrBagPorps; }
        set { m_iarrBagPorps = value; }
    }

    // (.)全项道具
    public int[,] AllProps
    {
        get { return m_iarrAllProps; }
        set { m_iarrAllProps = value; }
    }

    public Dictionary<EPropCharacter, LevelStruct> AllCharacters
    {
        get { return m_MapCharacter; }
    }

    public Dictionary<EPropPet, LevelStruct> AllPets
    {
        get { return m_MapPet; }
    }

    //<><><><><><><><><><><><PROPERTY><><><><><><><><><><><><>

    public bool IsPropBagEmpty()
    {
        // True only when every slot holds -1. It scans PLAYER_BAG_PROPS_LIMIT_MAX slots, not
        // PropsLimitCount.
        for (int i = 0; i < GameProperty.PLAYER_BAG_PROPS_LIMIT_MAX; i++)
        {
            if (m_iarrBagPorps[i] != -1)
            {
                return false;
            }
        }
        return true;
    }

    public bool IsPropBagFull()
    {
        // Returns false at the first -1 slot.
        for (int i = 0; i < GameProperty.PLAYER_BAG_PROPS_LIMIT_MAX; i++)
        {
            if (m_iarrBagPorps[i] == -1)
            {
                return false;
            }
        }
        return true;
    }

    // (.)背包中下一个空位
    public int NextPropBagIndex
    {
        // Returns the lowest empty slot, or -1 when every slot is taken. For bag [5, 2, -1, -1] it
        // returns 2.
        get
        {
            int iReturn = -1;
            for (int i = 0; i < GameProperty.PLAYER_BAG_PROPS_LIMIT_MAX; i++)
            {
                if (m_iarrBagPorps[i] == -1)
                {
                    iReturn = i;
                    break;
                }
            }
            return iReturn;
        }
    }

    // (.)添加道具
    public int AddProp(PropTypeID id)
    {
        // Returns the slot used, or -1 when the bag is full. In that case it logs an error and
        // leaves the bag unchanged.
        int iIndex = NextPropBagIndex;
        if (iIndex != -1)
        {
            m_iarrBagPorps[iIndex] = (int)id;
        }
        else
        {
            Debug.LogError("Full");
        }
        return iIndex;
    }

    // (.)使用道具
    public void UseProp(int index)
    {
        // Removes the prop at index by shifting the later filled slots left by one and clearing
        // the rest. Example: for [7, 8, 9, -1] with index 0, NextPropBagIndex is 3, so iEnd is 2;
        // the shift gives [7→8, 9, 9] and clearing from 2 gives [8, 9, -1, -1].
        int iStart = index + 1;
        int iEnd = this.NextPropBagIndex - 1;
        if (iEnd == -1)
        {
            m_iarrBagPorps[index] = -1;
        }
        else
        {
            // A full bag makes NextPropBagIndex -1, so iEnd starts at -2 and is replaced by 3.
            // Example: [7, 8, 9, 6] with index 1 becomes [7, 9, 6, -1].
            if (iEnd == -2)
            {
                iEnd = 3;
            }
            for (int i = iStart; i <= iEnd; i++)
            {
                m_iarrBagPorps[i - 1] = m_iarrBagPorps[i];
            }
            // Uses != as its stop test, so iEnd must not be past the slot count.
            for (int i = iEnd; i != GameProperty.PLAYER_BAG_PROPS_LIMIT_MAX; i++)
            {
                m_iarrBagPorps[i] = -1;
            }
        }
    }

    public bool useStar(int needStar)
    {
        // Stars are deducted only when the balance covers the cost. This method does not save the
        // profile.
        if (StarCount < needStar)
        {
            return false;
        }
        else
        {
            StarCount -= needStar;
            return true;
        }
    }

    public int addStar(int count)
    {
        // Negative input still adds. For example, addStar(-5) adds 5.
        count = Mathf.Abs(count);
        StarCount += count;
        // Writes the whole profile each time stars are added.
        GameXmlReader.getInstance().updateUserProperty(this);
        return StarCount;
    }

    public bool useDiamond(int needDiamond)
    {
        // Same rule as useStar: deduct only when affordable, without saving.
        if (DiamondCount < needDiamond)
        {
            return false;
        }
        else
        {
            DiamondCount -= needDiamond;
            return true;
        }
    }

    public int addDiamond(int count)
    {
        // Mathf.Abs makes addDiamond(-3) add 3, and the new total is then saved.
        count = Mathf.Abs(count);
        DiamondCount += count;
        GameXmlReader.getInstance().updateUserProperty(this);
        return DiamondCount;
    }

    //宠物
    // (.)宠物
    public bool hasPet(EPropPet id)
    {
        // Every enum value was added in Awake, so any defined id is found. An undefined id throws
        // KeyNotFoundException.
        return m_MapPet[id].IsBelong;
    }

    public int petChipNum(EPropPet id)
    {
        return m_MapPet[id].ChipNum;
    }

    public bool addPetChip(EPropPet id, int num)
    {
        return m_MapPet[id].AddChip(num);
    }

    public bool promotePet(EPropPet id)
    {
        return m_MapPet[id].Promote(true);
    }

    public int promotePet_NeedStar(EPropPet id)
    {
        // Asks for the cost of the next level, which is the current level + 1. The true flag here
        // matches the flag promotePet passes to Promote, while the character versions pass false.
        return m_MapPet[id].Get_NeedStar(true, currentPet_Level(id) + 1);
    }

    public int currentPet_Level(EPropPet id)
    {
        return m_MapPet[id].Level;
    }

    public bool unlockCharacter(EPropCharacter id)
    {
        return m_MapCharacter[id].UnLock();
    }

    public EPropPet choosePet(EPropPet index)
    {
        // Stores the selection, then sets only the matching flag. An index at or beyond
        // m_bArrPet.Length leaves every flag false but still becomes current.
        this.m_eCurPet = index;
        for (int i = 0; i != m_bArrPet.Length; i++)
        {
            if (i == (int)index)
            {
                m_bArrPet[i] = true;
            }
            else
            {
                m_bArrPet[i] = false;
            }
        }

        return index;
    }

    public EPropPet NextPet
    {
        get
        {
            // Wraps with the flag count. With 4 pets, current 3 gives 0.
            return (EPropPet)(((int)m_eCurPet + 1) % (m_bArrPet.Length));
        }
    }

    public EPropPet LastPet
    {
        get
        {
            // Steps back, and a result below zero wraps to the fixed index 3. For example, current
            // 0 gives 3.
            int curIndex = (int)m_eCurPet;
            int lastIndex = curIndex - 1;
            if (lastIndex < 0)
            {
                lastIndex = 3;
            }
            return (EPropPet)lastIndex;
        }
    }

    //角色
    // (.)角色
    public bool hasCharacter(EPropCharacter id)
    {
        return m_MapCharacter[id].IsBelong;
    }

    public int characterChipNum(EPropCharacter id)
    {
        return m_MapCharacter[id].ChipNum;
    }

    public bool addCharacterChip(EPropCharacter id, int num)
    {
        return m_MapCharacter[id].AddChip(num);
    }

    public bool promoteCharacter(EPropCharacter id)
    {
        return m_MapCharacter[id].Promote(false);
    }

    public int promoteCharacter_NeedStar(EPropCharacter id)
    {
        return m_MapCharacter[id].Get_NeedStar(false, currentCharacter_Level(id) + 1);
    }

    public int currentCharacter_Level(EPropCharacter id)
    {
        return m_MapCharacter[id].Level;
    }

    public bool unlockPet(EPropPet id)
    {
        return m_MapPet[id].UnLock();
    }

    public EPropCharacter chooseCharacter(EPropCharacter index)
    {
        // Same one-hot selection as choosePet, over the character flags.
        this.m_eCurCharacter = index;
        for (int i = 0; i != m_bArrCharacter.Length; i++)
        {
            if (i == (int)index)
            {
                m_bArrCharacter[i] = true;
            }
            else
            {
                m_bArrCharacter[i] = false;
            }
        }

        return index;
    }

    public EPropCharacter NextCharacter
    {
        get
        {
            // Wraps forward with the character flag count.
            return (EPropCharacter)(((int)m_eCurCharacter + 1) % (m_bArrCharacter.Length));
        }
    }

    public EPropCharacter LastCharacter
    {
        get
        {
            // Steps back, and a result below zero wraps to the fixed index 2.
            int curIndex = (int)m_eCurCharacter;
            int lastIndex = curIndex - 1;
            if (lastIndex < 0)
            {
                lastIndex = 2;
            }
            return (EPropCharacter)lastIndex;
        }
    }

    //消耗品
    public bool hasConsumeProp(EPropConsume id)
    {
        return m_bArrConsumeProp[(int)id];
    }

    public void checkConsumeProp(EPropConsume index, bool boolean)
    {
        // Sets the flag to the given value, so this one call both picks and unpicks a consumable.
        m_bArrConsumeProp[(int)index] = boolean;
    }

    public void ClearConsumeProps()
    {
        for (int i = 0; i != m_bArrConsumeProp.Length; i++)
        {
            m_bArrConsumeProp[i] = false;
        }
    }

    public bool IsRegisterToday
    {
        get
        {
            // Compares calendar dates only. A gap of 0 days returns true. A gap of 1 day returns
            // false and keeps the count, so the streak continues. A gap above 1 resets the count
            // to 0, saves, and returns false. Example: last login on the 10th, checked on the
            // 12th, gives a gap of 2 and a reset. A negative gap returns false and keeps the
            // count.
            bool isRegister = false;
            DateTime dtNow = System.DateTime.Now;
            int iDelat = (dtNow.Date - m_dateLastRegisterDay.Date).Days;
            if (iDelat > 1)
            {
                //已经断了起码隔一天
                m_iRegisterCount = 0;
                GameXmlReader.getInstance().updateUserProperty(m_csUserProperty);
            }
            else if (iDelat == 0)
            {
                //在相同日期
                isRegister = true;
            }
            return isRegister;
        }
    }
    public bool RegisterToday()
    {
        if (!IsRegisterToday)
        {
            // The streak cycles 0 through 6: a count of 6 becomes 0 on the next new day.
            m_iRegisterCount = (m_iRegisterCount + 1) % 7;
            // Stores the full current time, but IsRegisterToday compares only the Date part.
            m_dateLastRegisterDay = System.DateTime.Now;
            GameXmlReader.getInstance().updateUserProperty(m_csUserProperty);
            return true;
        }
        else
        {
            return false;
        }
    }

    //created
    public IFunctionProp[] AllMoneyProps
    {
        get
        {
            // Null until createAllProp has run.
            return m_ArrAllProps;
        }
    }

    public Character CurCharacter
    {
        get
        {
            return m_Character;
        }
    }

    public EPropCharacter CurCharacterID
    {
        get
        {
            return m_eCurCharacter;
        }
    }

    public Pet CurPet
    {
        get
        {
            return m_Pet;
        }
    }

    public EPropPet CurPetID
    {
        get
        {
            return m_eCurPet;
        }
    }

    /// <summary>
    /// Rebuilds the current character and pet at their stored levels, plus one consumable for each
    /// true flag, in enum order. Call it after choosing character, pet and consumables and before
    /// reading AllMoneyProps.
    /// </summary>
    public void createAllProp()
    {
        List<IFunctionProp> listTemp = new List<IFunctionProp>();
        m_Character = PropFactory.CreateCharacterByID(m_eCurCharacter, m_MapCharacter[m_eCurCharacter].Level);
        m_Pet = PropFactory.CreatePetByID(m_eCurPet, m_MapPet[m_eCurPet].Level);

        for (int i = 0; i != m_bArrConsumeProp.Length; i++)
        {
            if (m_bArrConsumeProp[i])
            {
                listTemp.Add(PropFactory.CreateConsumePropByID((EPropConsume)i));
            }
        }

        this.m_ArrAllProps = listTemp.ToArray();
    }

    //private
    private void Awake()
    {
        // Seeds an empty bag, the AllProps table, one LevelStruct per character and pet, the
        // default selections, and all consumable flags off.
        for (int i = 0; i < GameProperty.PLAYER_BAG_PROPS_LIMIT_MAX; i++)
        {
            m_iarrBagPorps[i] = -1;
        }

        for (int i = 0; i < GameProperty.GAME_PROPS_COUNT; i++)
        {
            m_iarrAllProps[i, 0] = i + 1;
            m_iarrAllProps[i, 1] = 3;
        }

        foreach (EPropCharacter id in Enum.GetValues(typeof(EPropCharacter)))
        {
            if (id == EPropCharacter.Susan)
            {
                // Only Susan gets different LevelStruct arguments here; every other character gets
                // (false, 0, 0).
                m_MapCharacter.Add(id, new LevelStruct(true, 0, 10));
            }
            else
            {
                m_MapCharacter.Add(id, new LevelStruct(false, 0, 0));
            }
        }
        // chooseCharacter returns its argument, so this one call both selects Susan and passes her
        // id to the factory at level 0.
        m_Character = PropFactory.CreateCharacterByID(this.chooseCharacter(EPropCharacter.Susan), 0);

        foreach (EPropPet id in Enum.GetValues(typeof(EPropPet)))
        {
            if (id == EPropPet.Dobby)
            {
                // Only Dobby gets different LevelStruct arguments here; every other pet gets
                // (false, 0, 0).
                m_MapPet.Add(id, new LevelStruct(true, 0, 10));
            }
            else
            {
                m_MapPet.Add(id, new LevelStruct(false, 0, 0));
            }
        }
        m_Pet = PropFactory.CreatePetByID(this.choosePet(EPropPet.Dobby), 0);

        for (int i = 0; i != m_bArrConsumeProp.Length; i++)
        {
            m_bArrConsumeProp[i] = false;
        }
    }

    //for debug
    public override string ToString()
    {
        return string.Format("id:{0}\r\nmaxScore:{1}\r\npropsLimitCount:{2}\r\ndiamondCount:{3}\r\nbagProps:{4}\r\nallProps:{5}",
            m_id, m_iMaxScore, m_iPropsLimitCount, m_iMdiamondCount, m_iarrBagPorps, m_iarrAllProps);
    }
}
