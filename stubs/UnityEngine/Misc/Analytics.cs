// Stand-in for the Unity engine (UnityEngine.Analytics): plain; a custom event prints one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0,
        NotInitialized = 1,
        AnalyticsDisabled = 2,
        TooManyItems = 3,
        SizeLimitReached = 4,
        TooManyRequests = 5,
        InvalidData = 6,
        UnsupportedPlatform = 7
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, (IDictionary<string, object>)null);
        }

        // Prints "Analytics: NAME {key=value, ...}".
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            StringBuilder sb = new StringBuilder("Analytics: ").Append(customEventName);
            if (eventData != null)
            {
                sb.Append(" {");
                bool first = true;
                foreach (KeyValuePair<string, object> p in eventData)
                {
                    if (!first) sb.Append(", ");
                    first = false;
                    sb.Append(p.Key).Append('=').Append(Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                }
                sb.Append('}');
            }
            Console.WriteLine(sb.ToString());
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName, Vector3 position)
        {
            return CustomEvent(customEventName, new Dictionary<string, object> { { "position", position } });
        }
    }
}
