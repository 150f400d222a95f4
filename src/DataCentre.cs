/*
 * Holds the game's shared state as static fields that scripts read and write directly, so every
 * scene sees the same values and they last only for the run. The per-ball arrays line up by index
 * with Balls, so index 0 describes RedBall in each of them. StoreManager sets NoAds, LiveForever,
 * DoubleCoins and LuckyCharm after a paid purchase, and SocialManager sets
 * Login_GameCentre_GooglePlay from the sign-in answer.
 */
using EnumUtil;

/// <summary>
/// The player's data, with a new player's values. Nothing is saved.
/// </summary>
public static class DataCentre
{
    // The balls' tags, their prefabs' names under Resources "Balls/" and their sprite names.
    public static string[] Balls = { "RedBall", "Flash", "Aqua", "Piranha", "Stoney" };
    /// <summary>
    /// Only the first ball starts unlocked, which matches its BallPrice of 0.
    /// </summary>
    public static bool[] unlockBall = { true, false, false, false, false };
    public static int[] SelectedBall = { 0, 1, 2, 3, 4 };
    public static int[] RequiredBalls = { -1 };
    public static int[] BallPrice = { 0, 500, 1000, 1500, 2000 };
    public static float[] ballSpeed = { 0.5f, 0.9f, 0.6f, 0.7f, 0.4f };
    public static float[] ballJumpPower = { 0.5f, 0.6f, 0.8f, 0.9f, 0.3f };
    public static int currentBallID;

    public static string[] EpisodeNames = { "Episode1", "Episode2", "Episode3" };
    /// <summary>
    /// Three entries, one for each name in EpisodeNames.
    /// </summary>
    public static int[] UnlockLevels = { 1, 1, 1 };
    // 20 levels an episode.
    public static int[] StarEarned = new int[60];
    public static int currentEpisode = 1;
    public static int currentLevel;
    public static LevelType LevelType;

    public static int BallHurtLives;
    public static int clearedCheckPoints;
    public static int clearLevelStarEarned;
    public static int LevelCompleteCoins;
    public static int LevelLostCounter;
    public static int ConsecutiveCompleteCount;
    public static bool SpecailPowerPressed;
    public static bool IntroTutorial;

    public static int Coins;
    public static int Gems;
    public static int Lifes = 5;
    public static bool LiveForever;
    public static bool NoAds;
    public static bool DoubleCoins;
    public static bool LuckyCharm;

    public static bool MusicOn = true;
    public static bool SoundOn = true;
    public static bool Login_GameCentre_GooglePlay;
    public static bool DailyGiftisReady;
    public static string LastGiftingTime = "";
    public static bool AcheivmentRewardReady;
}
