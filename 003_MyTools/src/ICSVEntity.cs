/*
 * Describes a named table of string rows with row and column counts and cell lookup by ID and
 * label.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ICSVEntity
{
    List<string[]> Data { get; }
    string Name { get; }
    int RowCount { get; }
    int CollumCount { get; }
    string GetCellData(string ID, string label);
}
