/*
 * Holds a set of distinct integers and hands them out one at a time. One constructor draws size
 * random values from min up to but not including max. The other fills 0 to size-1 and shuffles
 * them. Invalid arguments log an error and leave Numbers empty. Peek and Dequeue read whichever
 * element the set enumerates first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UniqueRandomIntegers
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="size"> 最大個数 デフォルトは１個</param>
    /// <param name="min">パラメーター範囲設定の始まり</param>
    /// <param name="max">パラメーター範囲設定の終わり</param>
    public UniqueRandomIntegers(int size = 1, int min = 0, int max = 0)
    {
        //sizeが0あるいはマイナスなら返す。
        if (size < 1)
        {
            Debug.LogError("The Size Must Be Greater Than 0");
            return;
        }

        //最小値が最大値より大きい場合返す。
        if (min > max)
        {
            Debug.LogError("The Range Must Be Greater Than 1");
            return;
        }

        //絶対値が大きい方がsizeより大きいか判定
        if (Mathf.Abs(max - min) < size)
        {
            Debug.LogError("The Range Must Be Greater Than Size");
            return;
        }

        //sizeの個数になるまでランダムな値を追加
        while (Numbers.Count < size)
        {
            // Random.Range with ints excludes max, and the set drops repeats. So size 3 with min 1
            // and max 4 ends as 1, 2 and 3 in some order.
            var index = UnityEngine.Random.Range(min, max);
            Numbers.Add(index);
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="size"> 最大個数 デフォルトは１個</param>
    public UniqueRandomIntegers(int size = 1)
    {
        //sizeが0あるいはマイナスなら返す。
        if (size < 1)
        {
            Debug.LogError("The Size Must Be Greater Than 0");
            return;
        }

        //値を全部書き込む
        Numbers = new HashSet<int>(Enumerable.Range(0,size));
        // Size 4 gives 0, 1, 2 and 3 before the shuffle reorders them.
        Shuffle();
    }
    
    
    //カードのマスターデータリストを作る
    public HashSet<int> Numbers { get; private set; } = new HashSet<int>();

    /// <summary>
    /// からなのでfalse
    /// </summary>
    /// <returns></returns>
    public bool Any()
    {
        return Numbers.Any();
        
    }

    /// <summary>
    /// 先頭の値を見る。
    /// </summary>
    /// <returns></returns>
    public int Peek()
    {
        return Numbers.First();
    }

    /// <summary>
    /// 先頭の値の配列を見る。
    /// </summary>
    /// <returns></returns>
    public int[] Peek(int n)
    {
        return Numbers.Take(n).ToArray();
    }

    /// <summary>
    /// 先頭の値を取り出す。削除する
    /// </summary>
    /// <returns></returns>
    public int Dequeue()
    {
        // First throws InvalidOperationException when the set is empty.
        var value = Numbers.First();
        Numbers.Remove(Numbers.First());
        return value;
    }

    /// <summary>
    /// 先頭の値を取り出しその配列を返す。削除する
    /// </summary>
    /// <param name="n">何件取り出すか</param>
    /// <returns></returns>
    public int[] Dequeue(int n)
    {
        // Takes n values in a row. If fewer than n remain, the call throws partway through, after
        // the values already taken have been removed.
        var values = new int[n];
        for (int i = 0; i < n; i++)
        {
            values[i] = Dequeue();
        }
        return values;
    }

    /// <summary>
    ///  マスターデータのカードランダムシャッフル
    /// </summary>
    public void Shuffle()
    {
        // Orders the values by fresh random GUIDs and rebuilds the set from that order.
        Numbers = new HashSet<int>(Numbers.OrderBy( _ => Guid.NewGuid()));
    }
}
