/*
 * Tracks an item's ownership, level and chip count. Ten chips unlock it, Promote spends stars on
 * the next level, and each successful change is saved through GameXmlReader.
 */
using UnityEngine;

public class LevelStruct {

    private bool b_Belong;
    private int i_Level;/*召唤物道具等级*/

    private int i_ChipNum;

    private int m_NeedStar;
    /// <summary>
    /// 构造结构体时，必需提供所属信息
    /// </summary>
    public LevelStruct(bool belong, int level = 0, int chipNum = 0)
    {
        b_Belong = belong;
        i_Level = level;
        i_ChipNum = chipNum;
    }

    /// <summary>
    /// 道具所属
    /// </summary>
    public bool IsBelong { get { return b_Belong; } }

    public int Level { get { return i_Level; } }

    public int ChipNum { get { return i_ChipNum; } }

    public bool Promote(bool isPet)
    {
        if (!b_Belong)
        { return false; }

        //依据策划公式计算升级所需星星数目
        m_NeedStar = Get_NeedStar(isPet,i_Level + 1);

        //花费星星
        UserProperty user = UserProperty.getInstance();
        // useStar decides whether the stars are paid; the level rises only when it returns true.
        if (user.useStar(m_NeedStar))
        {
            i_Level++;
            GameXmlReader.getInstance().updateUserProperty(user);
            user = null;
            return true;
        }
        else
        {
            user = null;
            return false;
        }
    }
    
    public int Get_NeedStar(bool isPet,int _Level)
    {
        // Rounds 100 times level to the power p, plus 100, to the nearest hundred with halves
        // going up; p is 1.2 for pets and 1.5 otherwise. A level 2 pet gives 329, then 300, and a
        // level 2 non-pet gives 382, then 400.
        int __Star = ((int)(100f * Mathf.Pow(_Level, isPet ? 1.2f : 1.5f) + 100f));
        int __Del = __Star % 100;
        if (__Del == 0)
        {
            return __Star;
        }
        else
        {
            if (__Del >= 50)
            {
                __Star = __Star - __Del + 100;
            }
            else
            {
                __Star -= __Del;
            }
            return __Star;
        }
    }

    /// <summary>
    /// 外力改变碎片数量
    /// </summary>
    public bool AddChip(int num)
    {
        // Owned or full items refuse chips, and the sign of num is dropped; 8 chips plus 5 clamp
        // to 10 and grant ownership.
        if (i_ChipNum >= 10 || b_Belong)
        {
            return false;
        }
        num = Mathf.Abs(num);
        i_ChipNum += num;
        i_ChipNum = Mathf.Clamp(i_ChipNum, 0, 10);
        if (i_ChipNum >= 10)
        {
            b_Belong = true;
        }
        GameXmlReader.getInstance().updateUserProperty(UserProperty.getInstance());
        return true;
    }

    public bool UnLock()
    {
        // Returns false if already owned, so the save runs only on a real unlock.
        if (b_Belong)
        {
            return false;
        }
        b_Belong = true;
        GameXmlReader.getInstance().updateUserProperty(UserProperty.getInstance());
        return true;
    }
}
