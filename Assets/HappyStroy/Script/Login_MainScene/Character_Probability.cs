/*
 * Indexes two character entries, IdeaMore as 0 and SnowWhite as 1.
 */
using UnityEngine;

public enum Character_Probability
{
	p_IdeaMore = 0,
	p_SnowWhite,
}
