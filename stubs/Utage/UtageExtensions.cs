// Stand-in for Utage's UtageExtensions: GetComponentCreateIfMissing.
using UnityEngine;

namespace UtageExtensions
{
    public static class UtageExtensions
    {
        public static T GetComponentCreateIfMissing<T>(this GameObject go) where T : Component
        {
            var c = go.GetComponent<T>();
            if (c == null) c = go.AddComponent<T>();
            return c;
        }
    }
}
