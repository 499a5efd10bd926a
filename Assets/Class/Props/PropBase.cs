/*
 * Base for props: holds the prop type id. PropFunction does nothing unless a subclass overrides
 * it.
 */
using UnityEngine;

public class PropBase : MonoBehaviour 
{
    public PropTypeID m_id;
    
    public virtual void PropFunction()
    {
        
    }
}
