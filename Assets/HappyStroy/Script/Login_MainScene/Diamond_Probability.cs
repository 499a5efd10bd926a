using UnityEngine;

// Calculate_Probability gives value 0 the fewest slots: the biggest prize comes first.
public enum Diamond_Probability
{
	/// <summary>
	/// Diamond_Pro gives these 1, 4, 9, 16 and 20 of 50 slots, in this order.
	/// </summary>
	p_Diamond_488 = 0,
	p_Diamond_88,
	p_Diamond_50,
	p_Diamond_18,
	p_Diamond_8,
}
