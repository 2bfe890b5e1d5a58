/*
 * Test buttons that switch every character transformer in the scene to a single character type.
 */
using Assets.Enum;
using UnityEngine;

public class TestController : MonoBehaviour
{
    public void ChangeAllToRagdoll()
    {
        ChangeChars(CharType.Ragdoll);
    }

    public void ChangeAllToSimple()
    {
        ChangeChars(CharType.Simple);
    }

    public void ChangeAllToAnimatedDriver()
    {
        ChangeChars(CharType.AttackDriver);
    }

    public void ChangeAllToAnimatedZombie()
    {
        ChangeChars(CharType.AttackZombie);
    }


    public void ChangeChars(CharType charType)
    {
        // FindObjectsOfType returns only active objects, so inactive characters keep their type.
        CharTransformer[] cts = FindObjectsOfType<CharTransformer>();
        foreach (CharTransformer ct in cts)
        {
            ct.ChangeType(charType);
        }
    }
}
