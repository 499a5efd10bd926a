/*
 * Indexes six tables, 0 to 5, whose names match the six *_Probability enums.
 */
using UnityEngine;

public enum ProbabilityTable
{
	p_Character = 0,
	p_Character_Clip,
	p_Pet,
	p_Pet_Clip,
	p_Star,
	p_Diamond,
}
