/// <summary>
/// Starts at Tap = 1, so Quest is 2, Seed 3, Skill 4 and Max 5.
/// </summary>
public enum ValueType
{
    Tap = 1,
    Quest,
    Seed,
    Skill,
    Max
}
