using UnityEngine;

public class PlayerBagProps : MonoBehaviour 
{

	// 
	// 联动 参考 - class : Props ; GameObject 
	//
	public UISprite[] bagProps;	

	/// <summary>
	/// index must lie within bagProps, or this throws.
	/// </summary>
	public Vector3 getPropBagPos(int index)
	{
		return bagProps[index].transform.position;
	}
}
