/*
 * Wraps parsed CSV rows as a table addressed by row ID and column label. The constructor copies
 * each row's first cell into _index once, so _index positions match Data rows. GetCellData finds
 * the row by exact ID and the column by a case-insensitive match against the header row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CSVEntity : ICSVEntity
{

    public List<string[]> Data { get; private set; }
    public string Name { get; private set; }
    public int RowCount { get { return Data.Count; } }
    /// <summary>
    /// Reads Data[0], so there must be at least one row.
    /// </summary>
    public int CollumCount { get { return Data[0].Length; } }
    private List<string> _index;

    public CSVEntity(string assetName, List<string[]> entity)
    {
        Name = assetName;
        Data = entity;
        GenerateIndex();
    }

    private List<string> GenerateIndex()
    {
        _index = new List<string>(0);
        Data.ForEach(x =>_index.Add(x[0]));
        return _index;
    }

    private int GetIndexOfHeaderLabel(string label)
    {
        return Data[0].ToList().FindIndex(a => a.ToLower() == label.ToLower());
    }
    
    /// <summary>
    /// An ID or label that is not found gives index -1, and the lookup throws. Duplicate IDs
    /// resolve to the first matching row.
    /// </summary>
    public string GetCellData(string ID, string label)
    {
        int y = _index.FindIndex(x =>  x == ID);
        int x = GetIndexOfHeaderLabel(label);
        return Data[y][x];
    }
}
