using UnityEngine;

/// <summary>
/// This is a plain class, not a MonoBehaviour, so its state lives on across scene loads until the
/// process ends. Anything a new run needs reset has to be cleared by hand.
/// </summary>
public class GameManager
{
    // This is the instance of the game
    //that will be accessable from the other scripts.
    private static GameManager instance = null;
    // This is an example of a variable that 
    //the script can store to be able to access later.
    public int score;
    public int bottleCount;
    public int maxPlatform = 8;
    public int currentPlatform;
    /// <summary>
    /// This starts at 1 and is also the points earned for each bottle.
    /// </summary>
    public int LevelCount = 1;
    public int bossBottleHitCount;
    public bool isAllowed;
    public bool LevelFinished;
    public bool MeterFilled;
    public bool BlastFired;
    public bool alreadyRun;
    public int previousObstacle;
    public bool obstaclesTriggered;
    public bool fromBlast;
    public int textCount;

    public bool endOnce;

    public bool touchingBottles;

    public bool continuedAlready;

    public int rateCount;
    public bool isRestarting;

    public int prevDifficulty;
    public int prevDifficultyObstacle;
    public int prevColor;
    public int prevPinColor;

    public int stageCount;

    public bool MoveStatus;

    public bool GameStarted;

    public bool secondChance;
    public bool reward;
    public bool rewardedFailed;

    public int levelCompCount, levelFailedCount;

    public int adcount;

    /// <summary>
    /// The constructor is private, so the only instance is the one Instance makes.
    /// </summary>
    private GameManager()
    {
    }

    // This is the game instance accessor.
    //When an instance of the script is not defined,
    //this creates one that other scripts can access.
    public static GameManager Instance
    {
        get
        {
            // The instance is created on first access with no locking, so the Unity main thread
            // must be the only caller.
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
