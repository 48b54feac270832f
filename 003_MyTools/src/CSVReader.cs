/*
 * Reads a TextAsset line by line, turns each line-break marker back into Environment.NewLine, and
 * splits the line on the delimiter. Quotes get no special treatment.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CSVReader
{

	//リソース内のcsvを読み込んでジャグ配列を返す
	public static List<string[]> ParseCSV(TextAsset csvData, string lineBreaker = "@", char delimiter = ',')
	{
        StringReader reader = new StringReader(csvData.text);
        List<string[]> csvList = new List<string[]>();

		while (reader.Peek () != -1)
		{
			//改行を無効かして一行ごとに保存
			string line = reader.ReadLine().Replace(lineBreaker, System.Environment.NewLine) ;
			csvList.Add(line.Split(delimiter));
		}

		return csvList;
	}




}
