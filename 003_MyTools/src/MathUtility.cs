using UnityEngine;

public static class MathUtility
{   
    /// <summary>
    /// Maps value from the range min to max onto the output range, with no clamping. Example: 5 in
    /// 0..10 gives 0.5; 15 gives 1.5. If max equals min it divides by zero.
    /// </summary>
    public static float Normalize(float value,float max,float min,float normalizedMax = 1.0f, float normalizedMin = 0.0f)
    {
        float result = (value - min) / (max - min) * (normalizedMax - normalizedMin) + normalizedMin;
        return result;
    }

    /// <summary>
    /// 重みに応じた確率でインデックスを出力
    /// [例]
    /// float[] probs = {1.0f,2.0f,3.0f,4.0f};
    /// int index = ChooseByWeightedLots(probs);
    /// 合計 10.0f に対し、0 が 10%、1 が 20%、2 が 30%、3 が 40% の確率で返る
    /// 
    /// 注、均等な確率でなくとも、またそれぞれの合計が1である必要はありません
    /// </summary>
    /// <param name="probs"></param>
    /// <returns></returns>
    public static int ChooseByWeightedLots(float[] probs)
    {
        float total = 0.0f;
        foreach (float elem in probs) total += elem;
        // Example: with weights {1,2,3,4} the total is 10, and a point of 4.5 passes 1 and 2
        // (leaving 1.5) and stops at index 2.
        float randomPoint = Random.value * total;
        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i]) return i;
            else randomPoint -= probs[i];
        }

        // Reached only if rounding leaves the point at or past the end, or every weight is zero.
        return 0;
    }
   
}
