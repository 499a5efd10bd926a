/*
 * A prop icon in the bag. PropFunction applies the effect and removes the item, but only when its
 * TweenPosition is absent or finished. Removal frees the bag slot and shifts every higher-indexed
 * item down one slot, tweening each to its new position over 0.2 s.
 */
using UnityEngine;

public class PropItem : PropBase
{
    #region Properties
	
	/// <summary>
	/// Stays -1 until the bag assigns a slot.
	/// </summary>
	public int m_i_PropBagIndex = -1;
	public int PropBagIndex
	{
	    get
	    {
	        return m_i_PropBagIndex;
	    }
	    set
	    {
	        m_i_PropBagIndex = value;
	    }
	}
	#endregion

	#region Methods
	
    public override void PropFunction()
    {
		TweenPosition tp = GetComponent<TweenPosition>();
		if (tp)
		{
			if (!tp.enabled)
			{
                PropsManager.PropFunctionByID(m_id);
                deleteFromBag();
			}
		}
		else
		{
            PropsManager.PropFunctionByID(m_id);
            deleteFromBag();
		}
    }
	
	
    
	private void deleteFromBag()
	{
        UserProperty.getInstance().UseProp(m_i_PropBagIndex);
		notifyAll();
		// Unity defers Destroy to the end of the frame. notifyAll runs first, and this item is
		// unaffected because its index is not greater than its own.
		Destroy(this.gameObject);
	}
	public void notifyAll()
	{
		PropItem[] items = FindObjectsOfType<PropItem>();
		// For example, using slot 1 with items in slots 0 to 3 moves slot 2 to 1 and slot 3 to 2.
		// Slot 0 stays put.
		for (int i = 0; i != items.Length; i++)
		{
			if (items[i].PropBagIndex > PropBagIndex)
			{
				items[i].PropBagIndex = items[i].PropBagIndex - 1;
				TweenPosition tp = items[i].gameObject.GetComponent<TweenPosition>();
				PlayerBagProps propBag = FindObjectOfType<PlayerBagProps>();
				if (tp != null)
				{
					// Starting from the old target lets an item that is still moving slide on from
					// its destination.
					Vector3 curPos = tp.to;
					Vector3 nextPos = propBag.getPropBagPos(items[i].PropBagIndex);
					if (!tp.enabled)
					{
						tp.enabled = true;
					}
					tp.from = curPos;
					tp.to = nextPos;
					tp.duration = 0.2f;
					tp.ResetToBeginning();
				}
			}
		}
	}
	
    #endregion
}
