/*
 * Indexes three pet clip entries, 0 to 2 in declaration order.
 */
using UnityEngine;

public enum Pet_Clip_Probability
{
	p_Hercules_Clip = 0,
	p_GoldenWing_Clip,
	p_GodBird_Clip,
}
