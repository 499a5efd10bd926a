/*
 * The currency of a payment: Star is 0 and Diamond is 1.
 */
using UnityEngine;

public enum PayFor
{
	Star = 0,
	Diamond,
}
