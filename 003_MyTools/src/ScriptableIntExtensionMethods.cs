/*
 * Tests whether a ScriptableInt sits at or past either end of its range.
 */
using UnityEngine;

public static class ScriptableIntExtensionMethods
{
    public static bool IsMax(this ScriptableInt self)
    {
        return self.GetValue() >= self.GetMaxValue();
    }

    public static bool IsMin(this ScriptableInt self)
    {
        return self.GetValue() <= self.GetMinValue();
    }
}
