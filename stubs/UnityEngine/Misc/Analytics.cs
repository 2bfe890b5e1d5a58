// Stand-in for the Unity engine (UnityEngine.Analytics): plain; a custom event prints one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0
    }

    public static class Analytics
    {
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
            // This stub always returns Ok and sends nothing, whereas Unity hands the event to its
            // analytics service and can return error results.
            return AnalyticsResult.Ok;
        }
    }
}
