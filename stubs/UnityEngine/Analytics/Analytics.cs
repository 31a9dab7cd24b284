// Stand-in for UnityEngine.Analytics (Unity's analytics service, not here): each custom event is
// printed to standard output with its values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0 }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string values = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Console.WriteLine("analytics: " + customEventName + (values.Length > 0 ? " {" + values + "}" : ""));
            return AnalyticsResult.Ok;
        }
    }
}
