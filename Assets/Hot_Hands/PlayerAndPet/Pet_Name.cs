/*
 * Pet selector label. It cycles through EPropPet values from Hercules to GodBird with wraparound,
 * shows the matching name and reports each choice to the Player_Pet_Manager found in the parent
 * hierarchy. It starts on Dobby.
 */
using UnityEngine;

public class Pet_Name : MonoBehaviour {

    public UILabel m_Pet_Name;
    private EPropPet m_Pet;
           string m_Hercules;
           string m_GoldenWing;
           string m_Dobby;
           string m_GodBird;
           Player_Pet_Manager p_Player_Pet_Manager;

    void Start()
    {
        m_Hercules   = "大力士";
        m_GoldenWing = "金翅鸟";
        m_Dobby      = "罗巴";
        m_GodBird    = "神鸟";
        m_Pet        = EPropPet.Dobby;
        m_Pet_Name.text = m_Dobby;
        // GetComponentInParent also checks this object itself, and the manager is told about the
        // starting pet right away.
        p_Player_Pet_Manager = gameObject.GetComponentInParent<Player_Pet_Manager>();
        p_Player_Pet_Manager.Change_Pet(m_Pet);
    }

    public void m_Name_Change(bool _Is_Left)
    {
        // Left steps up in enum order and wraps from GodBird to Hercules; right steps down and
        // wraps from Hercules to GodBird. The arithmetic relies on the values from Hercules to
        // GodBird being consecutive integers, and a value outside that range is left as it is.
        if (_Is_Left)
        {
            if (m_Pet == EPropPet.GodBird)
            {
                m_Pet = EPropPet.Hercules;
            }
            else if(m_Pet >= EPropPet.Hercules && m_Pet < EPropPet.GodBird)
            {
                m_Pet = (EPropPet)((int)m_Pet + 1);
            }
        }
        if (!_Is_Left)
        {
            if (m_Pet > EPropPet.Hercules && m_Pet <= EPropPet.GodBird)
            {
                m_Pet = (EPropPet)((int)m_Pet - 1);
            }
            else if (m_Pet == EPropPet.Hercules)
            {
                m_Pet = EPropPet.GodBird;
            }
        }
        if (m_Pet == EPropPet.Hercules)
        {
            m_Pet_Name.text = m_Hercules;
        }
        if (m_Pet == EPropPet.GoldenWing)
        {
            m_Pet_Name.text = m_GoldenWing;
        }
        if (m_Pet == EPropPet.Dobby)
        {
            m_Pet_Name.text = m_Dobby;
        }
        if (m_Pet == EPropPet.GodBird)
        {
            m_Pet_Name.text = m_GodBird;
        }

        // Every click reports the pet to the manager, even if the value did not change.
        p_Player_Pet_Manager.Change_Pet(m_Pet);
    }
}
