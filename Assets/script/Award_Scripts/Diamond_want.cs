/*
 * Component with no behaviour of its own, carrying one integer set in the inspector.
 */
using UnityEngine;

public class Diamond_want : MonoBehaviour {

    public int Diamonds_want;   
}
