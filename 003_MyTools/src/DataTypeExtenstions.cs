using System.Globalization;
using UnityEngine;

/// <summary>
/// 型に対する拡張メソッド定義クラス
/// </summary>
public static class DataTypeExtenstions
{    
    //int型数値を見やすい形の文字列に変換するためのメソッド
    public static string ToStringWithSeparator(this int self)
        => self.ToString("N0", CultureInfo.InvariantCulture);
    //float型数値を見やすい形の文字列に変換するためのメソッド
    public static string ToStringWithSeparator(this float self)
        => self.ToString("N0", CultureInfo.InvariantCulture);

}
