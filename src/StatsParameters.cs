/*
 * Holds the tuning numbers for prizes, balances and play modes in static properties that are
 * backed by PlayerPrefs. On first access, the static constructor checks a single marker key. If
 * the marker exists, every value is read back from storage. If not, the built-in defaults are
 * loaded and written out at once, so the next run takes the saved path. Each of the five modes is
 * a ModeParameters object, and its name is appended to three key prefixes to make that mode's
 * storage keys. Changing a property only changes memory until Save is called.
 */
using UnityEngine;

public static class StatsParameters
{
    public const string VERSION = "v8";

    /// <summary>
    /// Marker key: only its presence is checked, and Save writes it along with all the values.
    /// </summary>
    private const string PF_STATS_SAVED = "Stats_Saved";
    private const string PF_MAX_RATE = "Stats_MaxRate";
    private const string PF_HIGH_MAX_RATE_OFFSET = "Stats_HighMaxRateOffset";
    private const string PF_SPENT_STEP_REDUCTION = "Stats_SpentStepReduction";
    private const string PF_MIN_EXTRAS_BY_ROUTINE = "Stats_MinExtrasByRoutine";
    private const string PF_MIN_BALANCE_FOR_ACCUMULATED = "Stats_MinBalanceForAccumulated";
    private const string PF_MAX_PRIZES_RANGE = "Stats_MaxPrizesRange";
    private const string PF_MIN_BALANCE_FOR_BINGO_G1 = "Stats_MinBalanceForBingoG1";
    private const string PF_MIN_BALANCE_FOR_BINGO_G2 = "Stats_MinBalanceForBingoG2";
    private const string PF_MIN_BALANCE_FOR_BINGO_G3 = "Stats_MinBalanceForBingoG3";
    private const string PF_MIN_BALANCE_FOR_PACHINKO_LETTER_O = "Stats_MinBalanceForPachinkoLetterO";
    private const string PF_SHOW_BALL_LIMIT_LEVEL2 = "Stats_ShowBallLimitLevel2";
    private const string PF_SHOW_BALL_LIMIT_LEVEL3 = "Stats_ShowBallLimitLevel3";
    private const string PF_SHOW_BALL_LIMIT_LEVEL4 = "Stats_ShowBallLimitLevel4";

    /// <summary>
    /// Per-mode key prefixes: LoadSavedMode and SaveMode append the mode's Name, so the Bad mode's
    /// games count lives under "Stats_ModeGamesAmountBad". The probability prefix has no "Mode"
    /// part, which gives "Stats_PrizesProbabilityBad". Changing any prefix or name constant points
    /// reads at new keys.
    /// </summary>
    private const string PF_MODE_GAMES_AMOUNT = "Stats_ModeGamesAmount";
    private const string PF_MODE_PRIZES_PROBABILITY = "Stats_PrizesProbability";
    private const string PF_MODE_MAX_RATE_CHANGE = "Stats_ModeMaxRateChange";

    public const string BAD_MODE_NAME = "Bad";
    public const string MEDIUM_MODE_NAME = "Medium";
    public const string NEUTRAL_MODE_NAME = "Neutral";
    public const string LUCK_MODE_NAME = "Luck";
    public const string MODERATE_MODE_NAME = "Moderate";

    /// <summary>
    /// Runs once, before the first member access. Without the Save call in the default branch, the
    /// marker would never be written and every run would reload the defaults.
    /// </summary>
    static StatsParameters()
    {
        if (PlayerPrefs.HasKey(PF_STATS_SAVED))
        {
            LoadSaved();
        }
        else
        {
            LoadDefault();
            Save();
        }
    }

    /// <summary>
    /// Setters only change the in-memory value; call Save to persist it.
    /// </summary>
    public static float MaxRate { get; set; }
    public static float HighMaxRateOffset { get; set; }
    public static int SpentStepReduction { get; set; }
    public static int MinExtrasByRoutine { get; set; }
    public static int MinBalanceForAccumulated { get; set; }
    public static int MaxPrizesRange { get; set; }
    public static int MinBalanceForBingoG1 { get; set; }
    public static int MinBalanceForBingoG2 { get; set; }
    public static int MinBalanceForBingoG3 { get; set; }
    public static int MinBalanceForPachinkoLetterO { get; set; }
    public static float ShowBallLimitLevel2 { get; set; }
    public static float ShowBallLimitLevel3 { get; set; }
    public static float ShowBallLimitLevel4 { get; set; }

    public static ModeParameters BadMode { get; set; }
    public static ModeParameters MediumMode { get; set; }
    public static ModeParameters NeutralMode { get; set; }
    public static ModeParameters LuckMode { get; set; }
    public static ModeParameters ModerateMode { get; set; }

    /// <summary>
    /// PlayerPrefs.GetFloat and GetInt return 0 when a key is absent. So if the marker exists but
    /// one key was never written, that setting silently becomes 0 rather than its default.
    /// </summary>
    private static void LoadSaved()
    {
        MaxRate = PlayerPrefs.GetFloat(PF_MAX_RATE);
        HighMaxRateOffset = PlayerPrefs.GetFloat(PF_HIGH_MAX_RATE_OFFSET);        
        SpentStepReduction = PlayerPrefs.GetInt(PF_SPENT_STEP_REDUCTION);
        MinExtrasByRoutine = PlayerPrefs.GetInt(PF_MIN_EXTRAS_BY_ROUTINE);
        MinBalanceForAccumulated = PlayerPrefs.GetInt(PF_MIN_BALANCE_FOR_ACCUMULATED);
        MaxPrizesRange = PlayerPrefs.GetInt(PF_MAX_PRIZES_RANGE);
        MinBalanceForBingoG1 = PlayerPrefs.GetInt(PF_MIN_BALANCE_FOR_BINGO_G1);
        MinBalanceForBingoG2 = PlayerPrefs.GetInt(PF_MIN_BALANCE_FOR_BINGO_G2);
        MinBalanceForBingoG3 = PlayerPrefs.GetInt(PF_MIN_BALANCE_FOR_BINGO_G3);
        MinBalanceForPachinkoLetterO = PlayerPrefs.GetInt(PF_MIN_BALANCE_FOR_PACHINKO_LETTER_O);
        ShowBallLimitLevel2 = PlayerPrefs.GetFloat(PF_SHOW_BALL_LIMIT_LEVEL2);
        ShowBallLimitLevel3 = PlayerPrefs.GetFloat(PF_SHOW_BALL_LIMIT_LEVEL3);
        ShowBallLimitLevel4 = PlayerPrefs.GetFloat(PF_SHOW_BALL_LIMIT_LEVEL4);
        // The mode objects are created with only Name set first, because LoadSavedMode builds its
        // keys from that Name.
        BadMode = new ModeParameters { Name = BAD_MODE_NAME };
        MediumMode = new ModeParameters { Name = MEDIUM_MODE_NAME };
        NeutralMode = new ModeParameters { Name = NEUTRAL_MODE_NAME };
        LuckMode = new ModeParameters { Name = LUCK_MODE_NAME };
        ModerateMode = new ModeParameters { Name = MODERATE_MODE_NAME };
        LoadSavedMode(BadMode);
        LoadSavedMode(MediumMode);
        LoadSavedMode(NeutralMode);
        LoadSavedMode(LuckMode);
        LoadSavedMode(ModerateMode);
    }

    private static void LoadSavedMode(ModeParameters modeParameters)
    {
        modeParameters.GamesAmount = PlayerPrefs.GetInt(PF_MODE_GAMES_AMOUNT + modeParameters.Name);
        modeParameters.PrizesProbability = PlayerPrefs.GetFloat(PF_MODE_PRIZES_PROBABILITY + modeParameters.Name);
        modeParameters.MaxRateChange = PlayerPrefs.GetFloat(PF_MODE_MAX_RATE_CHANGE + modeParameters.Name);
    }

    /// <summary>
    /// Defaults for the first run; they are persisted immediately by the static constructor's Save
    /// call.
    /// </summary>
    private static void LoadDefault()
    {
        MaxRate = 0.55f;
        HighMaxRateOffset = 0.03f;
        SpentStepReduction = 10000;
        MinExtrasByRoutine = 50;
        MinBalanceForAccumulated = 100000;
        MaxPrizesRange = 3;
        MinBalanceForBingoG1 = 350000;
        MinBalanceForBingoG2 = 500000;
        MinBalanceForBingoG3 = 1000000;
        MinBalanceForPachinkoLetterO = 20000;
        ShowBallLimitLevel2 = 0.4f;
        ShowBallLimitLevel3 = 0.2f;
        ShowBallLimitLevel4 = 0.2f;
        BadMode = new ModeParameters { Name = BAD_MODE_NAME, GamesAmount = 8, PrizesProbability = 0.25f, MaxRateChange = 0f };
        MediumMode = new ModeParameters { Name = MEDIUM_MODE_NAME, GamesAmount = 4, PrizesProbability = 0.5f, MaxRateChange = 0.03f };
        NeutralMode = new ModeParameters { Name = NEUTRAL_MODE_NAME, GamesAmount = 3, PrizesProbability = 0.25f, MaxRateChange = 0f };
        LuckMode = new ModeParameters { Name = LUCK_MODE_NAME, GamesAmount = 5, PrizesProbability = 0.5f, MaxRateChange = 0.04f };
        ModerateMode = new ModeParameters { Name = MODERATE_MODE_NAME, GamesAmount = 8, PrizesProbability = 0.5f, MaxRateChange = 0.01f };
    }

    /// <summary>
    /// Writes the marker plus every global and per-mode value.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetInt(PF_STATS_SAVED, 1);
        PlayerPrefs.SetFloat(PF_MAX_RATE, MaxRate);
        PlayerPrefs.SetFloat(PF_HIGH_MAX_RATE_OFFSET, HighMaxRateOffset);
        PlayerPrefs.SetInt(PF_SPENT_STEP_REDUCTION, SpentStepReduction);
        PlayerPrefs.SetInt(PF_MIN_EXTRAS_BY_ROUTINE, MinExtrasByRoutine);
        PlayerPrefs.SetInt(PF_MIN_BALANCE_FOR_ACCUMULATED, MinBalanceForAccumulated);
        PlayerPrefs.SetInt(PF_MAX_PRIZES_RANGE, MaxPrizesRange);
        PlayerPrefs.SetInt(PF_MIN_BALANCE_FOR_BINGO_G1, MinBalanceForBingoG1);
        PlayerPrefs.SetInt(PF_MIN_BALANCE_FOR_BINGO_G2, MinBalanceForBingoG2);
        PlayerPrefs.SetInt(PF_MIN_BALANCE_FOR_BINGO_G3, MinBalanceForBingoG3);
        PlayerPrefs.SetInt(PF_MIN_BALANCE_FOR_PACHINKO_LETTER_O, MinBalanceForPachinkoLetterO);
        PlayerPrefs.SetFloat(PF_SHOW_BALL_LIMIT_LEVEL2, ShowBallLimitLevel2);
        PlayerPrefs.SetFloat(PF_SHOW_BALL_LIMIT_LEVEL3, ShowBallLimitLevel3);
        PlayerPrefs.SetFloat(PF_SHOW_BALL_LIMIT_LEVEL4, ShowBallLimitLevel4);
        SaveMode(BadMode);
        SaveMode(MediumMode);
        SaveMode(NeutralMode);
        SaveMode(LuckMode);
        SaveMode(ModerateMode);
        // Flushes the PlayerPrefs writes to disk in one go.
        PlayerPrefs.Save();
    }

    private static void SaveMode(ModeParameters modeParameters)
    {
        PlayerPrefs.SetInt(PF_MODE_GAMES_AMOUNT + modeParameters.Name, modeParameters.GamesAmount);
        PlayerPrefs.SetFloat(PF_MODE_PRIZES_PROBABILITY + modeParameters.Name, modeParameters.PrizesProbability);
        PlayerPrefs.SetFloat(PF_MODE_MAX_RATE_CHANGE + modeParameters.Name, modeParameters.MaxRateChange);
    }

    /// <summary>
    /// Plain value holder. Name also serves as the storage-key suffix, so two modes with the same
    /// Name would overwrite each other's saved values.
    /// </summary>
    public class ModeParameters
    {
        public string Name { get; set; }
        public int GamesAmount { get; set; }
        public float PrizesProbability { get; set; }
        public float MaxRateChange { get; set; }
    }
}
