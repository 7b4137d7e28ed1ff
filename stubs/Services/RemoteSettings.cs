// Stand-in for Unity Remote Settings (UnityEngine.RemoteSettings): no server here, so a key holds a value
// only if a test put one in `values`; otherwise the default comes back.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return values.TryGetValue(key, out object v) ? (bool)v : defaultValue;
        }

        internal static void Reset()
        {
            values.Clear();
        }
    }
}
