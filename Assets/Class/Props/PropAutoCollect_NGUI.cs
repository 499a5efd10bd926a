/*
 * Begin spawns a prop prefab under an NGUI root at beginPos and, through init, tweens it to endPos
 * over duration. If the prefab carries PropItem, the prop is also added to the user's bag, the
 * returned slot is stored and PropFunction is called. init reuses an existing TweenPosition or
 * adds one.
 */
using UnityEngine;

public class PropAutoCollect_NGUI : MonoBehaviour 
{
    public static void Begin(GameObject root, GameObject pfbProp, Vector3 beginPos, Vector3 endPos, float duration)
    {
        GameObject	go_Prop = NGUITools.AddChild(root, pfbProp);
		go_Prop.transform.position = beginPos;
		
		PropAutoCollect_NGUI autoCollect = go_Prop.GetComponent<PropAutoCollect_NGUI>();
		if (autoCollect != null)
		{
			autoCollect.init(beginPos, endPos, duration);
		}
		
		PropItem propItem = go_Prop.GetComponent<PropItem>();
		if (propItem != null)
		{
            propItem.PropBagIndex = UserProperty.getInstance().AddProp(propItem.m_id);
			// PropItem.PropFunction only acts once its tween is disabled, so this call does
			// nothing while the icon is still flying in.
			propItem.PropFunction();
		}
    }
    
	public void init(Vector3 beginPos, Vector3 endPos, float duration)
	{
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		if (tp == null)
		{
			tp = gameObject.AddComponent<TweenPosition>();
		}

		if (tp != null)
		{
			tp.from = beginPos;
			tp.to = endPos;
			tp.duration = duration;
		}
	}
}
