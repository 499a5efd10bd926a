using UnityEngine;

// Calculate_Probability gives value 0 the fewest slots: the biggest prize comes first.
public enum Star_Probability
{
	/// <summary>
	/// Star_Pro gives these 1, 4, 9, 16 and 20 of 50 slots, in this order.
	/// </summary>
	p_Star_88888 = 0,
	p_Star_18888,
	p_Star_4888,
	p_Star_1888,
	p_Star_688,
}
