/*
 * Holds only an Inspector-assigned Armor reference, with no behaviour.
 */
using UnityEngine;

public class StaticCarController : MonoBehaviour {

    public GameObject Armor;
    
}
