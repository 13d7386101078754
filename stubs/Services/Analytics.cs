// Stands in for the outside analytics SDK that AdHelper calls: each event is written to the log.
using UnityEngine;

namespace Services
{
    public static class Analytics
    {
        public static void Event(int id, params string[] values)
        {
            Debug.Log("[Analytics] event " + id + " " + string.Join(",", values));
        }
    }
}
