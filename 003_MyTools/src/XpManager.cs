using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds named graphs of the EXP needed at each level; EXPTable reads the next level's EXP here.
/// </summary>
public class XpManager : MonoBehaviour
{
    [Serializable]
    public class XPGraph
    {
        public string Name;
        /// <summary>
        /// Values[level] is the EXP needed to go from that level to the next.
        /// </summary>
        public List<float> Values = new List<float>();
    }

    [SerializeField] List<XPGraph> _graphs = new List<XPGraph>();

    public float GetXPValue(string graphName, int level) => _graphs.Find(x => x.Name == graphName).Values[level];
}
