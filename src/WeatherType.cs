/// <summary>
/// Numbers states from None = 0 to Aurora = 5, so Max is 6.
/// </summary>
public enum WeatherType
{
    None,
    Clean,
    Rain,
    Snow,
    Rainbow,
    Aurora,
    Max
}
