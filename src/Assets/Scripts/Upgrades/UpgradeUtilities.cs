/*
 * Appends one line of rich text showing a key followed by a bar of ten "I" characters, where the
 * share drawn at full opacity matches the value's position between min and max.
 */
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Upgrades
{
    public class UpgradeUtilities
    {
        public UpgradeUtilities()
        {

        }

        public static void AddKeyValue(ref StringBuilder sb, string key, float value, float minValue, float maxValue)
        {
            float valueInLerp = Mathf.InverseLerp(minValue, maxValue, value);

            sb.Append(key);
            sb.Append(": <cspace=-3>");

            // InverseLerp clamps to 0..1, so filledCount is 0 to 10; e.g. 0.45 gives ceil(4.5) = 5
            // full bars, then the alpha tag fades bars 6 to 10.
            int filledCount = Mathf.CeilToInt(valueInLerp * 10);
            bool usedTransparent = false;
            for (int i = 1; i <= 10; i++)
            {
                if (i == filledCount + 1)
                {
                    sb.Append("<alpha=#33>");
                    usedTransparent = true;
                }
                sb.Append("I");
            }
            // The alpha tag opens only when filledCount is below 10, so a full bar gets no closing
            // tag.
            if (usedTransparent)
            {
                sb.Append("</color>");
            }
            sb.Append("</cspace>");
            sb.Append("\n");
        }
    }
}
