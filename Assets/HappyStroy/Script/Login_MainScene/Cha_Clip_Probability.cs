/*
 * Indexes two character clip entries, IdeaMore clip as 0 and SnowWhite clip as 1.
 */
using UnityEngine;

public enum Cha_Clip_Probability
{
	p_IdeaMore_Clip = 0,
	p_SnowWhite_Clip,
}
