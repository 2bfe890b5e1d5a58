/*
 * Sets three Animator parameters once, from Inspector values, at start.
 */
using Assets.Enum;
using UnityEngine;

public class TestAnimSet : MonoBehaviour
{
    public WeaponAnimation WeaponType;
    public bool Chrouch;
    public float HeadHorizontal;

    // Use this for initialization
    void Start()
    {
        Animator animator = GetComponent<Animator>();
        // The parameter names must match the Animator controller; the enum is passed as its
        // integer value.
        animator.SetInteger("WeaponType_int", (int)WeaponType);
        animator.SetBool("Crouch_b", Chrouch);
        animator.SetFloat("Head_Horizontal_f", HeadHorizontal);
    }

    void Update()
    {
        
    }
}
