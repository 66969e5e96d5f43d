using UnityEngine;

/// <summary>
/// State the level scripts share. reset clears one run's state before the scene is reloaded;
/// currentLevel (1-based) and levelTime stay, since nextBtnScript raises currentLevel after it.
/// </summary>
public class GlobalVariable
{
    public static bool levelComp;
    public static bool levelFailed;
    public static bool gamePause;
    public static bool isBrake;
    public static bool isHandBrake;
    public static bool inWater;
    public static int cpNo;
    public static GameObject arrowPointer;
    /// <summary>The truck in play; its child 2 is the in-water overlay.</summary>
    public static GameObject fellowCam;
    public static float gameCash;
    /// <summary>The speed the car physics reports.</summary>
    public static float carSpeed;
    public static int currentLevel = 1;
    /// <summary>Seconds for each level.</summary>
    public static float levelTime = 120;

    public static void reset()
    {
        levelComp = false;
        levelFailed = false;
        gamePause = false;
        isBrake = false;
        isHandBrake = false;
        inWater = false;
        cpNo = 0;
        arrowPointer = null;
        gameCash = 0;
        carSpeed = 0;
    }
}
