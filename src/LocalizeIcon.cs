/*
 * Prefixes a non-empty main translation with a TextMeshPro sprite tag that names Icon in the
 * "iconlist" sprite asset.
 */
using I2.Loc;
using UnityEngine;

public class LocalizeIcon : MonoBehaviour
{
    public string Icon;

    public void OnModifyLocalization()
    {
        if (string.IsNullOrEmpty(Localize.MainTranslation))
            return;

        Localize.MainTranslation = "<sprite=\"iconlist\" name=\"" + Icon + "\">  " + Localize.MainTranslation;
    }
}
