/*
 * Heart keeps the live BigInteger amounts and the seed use count in static fields; HeartEx holds
 * the same values as strings and an int for saving and export.
 */
using UnityEngine;
using SimpleJSON;
using ScottGarland;

public static class Heart
{
    public static BigInteger saveGems = new BigInteger("0");
    public static BigInteger saveHeart = new BigInteger("0");
    public static BigInteger savePiece = new BigInteger("0");

    public static BigInteger TapHeart = new BigInteger("1");
    public static BigInteger SeedValue = new BigInteger("2");

    /// <summary>
    /// 씨앗에 대한 사용 누적량
    /// </summary>
    public static int saveSeedCnt = 0;
}

public class HeartEx
{
    /// <summary>
    /// All string defaults are "0", even TapHeart and SeedVelue, whose live counterparts start at 1
    /// and 2.
    /// </summary>
    public string saveGems = "0";
    public string saveHeart = "0";
    public string savePiece = "0";

    public string TapHeart = "0";
    public string SeedVelue = "0";

    /// <summary>
    /// 씨앗에 대한 사용 누적량
    /// </summary>
    public int saveSeedCnt = 0;
}
