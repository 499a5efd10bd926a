/*
 * Static entry points that forward to each prop family's own factory; levels default to 0 and an
 * unknown id gives null.
 */
using UnityEngine;

public class PropFactory {

    public PropFactory()
    { 
    
    }

    /// <summary>
    /// 消耗道具
    /// </summary>
    public static ConsumeProp CreateConsumePropByID(EPropConsume id)
    {
        return ConsumeProp.CreateConsumePropByID(id);
    }
    /// <summary>
    /// 召唤兽
    /// </summary>
    public static Pet CreatePetByID(EPropPet id, int level = 0)
    {
        return Pet.CreatePetByID(id, level);
    }
    /// <summary>
    /// 角色
    /// </summary>
    public static Character CreateCharacterByID(EPropCharacter id, int level = 0)
    {
        return Character.CreateCharacterByID(id,level);
    }
}
