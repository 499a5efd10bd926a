/*
 * Indexes three pet entries, Hercules 0, GoldenWing 1 and GodBird 2.
 */
using UnityEngine;

public enum Pet_Probability
{
	p_Hercules = 0,
	p_GoldenWing,
	p_GodBird,
}
