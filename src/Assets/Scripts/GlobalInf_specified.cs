/// <summary>
/// Quality levels spaced by 100, from Worst at 0 to High at 300.
/// </summary>
public enum GlobalInf_Quality
{
    Worst = 0,
    Low = 100,
    Medium = 200,
    High = 300
}
