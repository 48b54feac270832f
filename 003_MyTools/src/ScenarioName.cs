/// <summary>
/// Two enums, one for scenario names and one for tutorial labels, and each starts with None at 0.
/// </summary>
public enum ScenarioName : int
{
    None, Pause, Test, Talk, A, B, C, D, E, F, G, H, OP1, OP2, OP3, OP4, AF, BF, CF, DF, EF, FF, GF, HF, Tutorial, ED, After_First, After_A, After_B, After_C, After_D, After_E, After_F, After_G, After_H, AT, BT, CT, DT, ET, FT, GT, HT, ShortH, LongH, FirstH, TrialEnd
}




public enum TutorialLabel : int
{
    None, Entrance, Command, Boss
}
