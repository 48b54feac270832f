/*
 * Wraps a CSV TextAsset. GetEntity parses it with CSVReader on the first call, using the
 * configured marker and delimiter, then caches the CSVEntity named after the asset.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "Scriptable/CSV")]
public class ScriptableCSV : ScriptableObject
{
    [SerializeField] string _lineBreaker = "@";
    [SerializeField] TextAsset _textAsset;
    [SerializeField] private char _delimiter = ',';

    private ICSVEntity _entity;

    public ICSVEntity GetEntity()
    {
        return _entity ?? (_entity = new CSVEntity(this.name, Parse()));
    }

    private List<string[]> Parse()
    {
        return CSVReader.ParseCSV(_textAsset, _lineBreaker, _delimiter);
    }

}
