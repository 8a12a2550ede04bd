/*
 * Backs a raffle settings screen. On Awake every InputField is filled from the static
 * StatsParameters values, the credit count and one PlayerPrefs string. SaveAndPlayButton parses
 * the fields back, persists them and returns to the scene named by lastScene. Rates are kept
 * normalized and shown as percentages through NormalizedToPercent and PercentToNormalized. Each
 * Mode groups three fields, and LoadMode and SaveMode map them onto one
 * StatsParameters.ModeParameters entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class RaffleSettings : MonoBehaviour {
    [SerializeField]
    private InputField maxRate;

    [SerializeField]
    private InputField highMaxRateOffset;

    [SerializeField]
    private InputField spentStepReduction;

    [SerializeField]
    private InputField minExtrasByRoutine;

    [SerializeField]
    private InputField minBalanceForAccumulated;

    [SerializeField]
    private InputField credits;

    [SerializeField]
    private InputField accumulatedReward;

    [SerializeField]
    private InputField maxPrizesRange;

    [SerializeField]
    private InputField minBalanceForPachinkoLetterO;

    [SerializeField]
    private InputField minBalanceForBingoG1;

    [SerializeField]
    private InputField minBalanceForBingoG2;

    [SerializeField]
    private InputField minBalanceForBingoG3;

    /// <summary>
    /// Five mode panels, each bound in Load and Save to the StatsParameters mode of the same name.
    /// </summary>
    [SerializeField]
    private Mode badMode;

    [SerializeField]
    private Mode mediumMode;

    [SerializeField]
    private Mode neutralMode;

    [SerializeField]
    private Mode luckMode;

    [SerializeField]
    private Mode moderateMode;

    [SerializeField]
    private InputField showBallLimitLevel2;

    [SerializeField]
    private InputField showBallLimitLevel3;

    [SerializeField]
    private InputField showBallLimitLevel4;

    /// <summary>
    /// Static, so it survives the load of this scene. It must hold a valid scene name before
    /// SaveAndPlayButton or ReturnButton runs, because LoadGameScene passes it straight to
    /// SceneManager.LoadScene.
    /// </summary>
    public static string lastScene;

    void Awake() {
        Load();
    }

    private void Load() {
        maxRate.text = NormalizedToPercent(StatsParameters.MaxRate);
        highMaxRateOffset.text = NormalizedToPercent(StatsParameters.HighMaxRateOffset);
        spentStepReduction.text = StatsParameters.SpentStepReduction.ToString();
        minExtrasByRoutine.text = StatsParameters.MinExtrasByRoutine.ToString();
        minBalanceForAccumulated.text = StatsParameters.MinBalanceForAccumulated.ToString();
        // Credits are read from GlobalDatabase.Instance, while Save stores the edited value under
        // the PlayerPrefs key "credito" rather than back into GlobalDatabase.
        credits.text = GlobalDatabase.Instance.Credits.ToString();
        // Read as raw text with a default of "400000" and written back as text in Save. It is the
        // only field never passed through int.Parse or float.Parse.
        accumulatedReward.text = PlayerPrefs.GetString("hallo-Acum1Ini", "400000");
        maxPrizesRange.text = StatsParameters.MaxPrizesRange.ToString();
        minBalanceForPachinkoLetterO.text = StatsParameters.MinBalanceForPachinkoLetterO.ToString();
        minBalanceForBingoG1.text = StatsParameters.MinBalanceForBingoG1.ToString();
        minBalanceForBingoG2.text = StatsParameters.MinBalanceForBingoG2.ToString();
        minBalanceForBingoG3.text = StatsParameters.MinBalanceForBingoG3.ToString();
        showBallLimitLevel2.text = NormalizedToPercent(StatsParameters.ShowBallLimitLevel2);
        showBallLimitLevel3.text = NormalizedToPercent(StatsParameters.ShowBallLimitLevel3);
        showBallLimitLevel4.text = NormalizedToPercent(StatsParameters.ShowBallLimitLevel4);
        LoadMode(badMode, StatsParameters.BadMode);
        LoadMode(mediumMode, StatsParameters.MediumMode);
        LoadMode(neutralMode, StatsParameters.NeutralMode);
        LoadMode(luckMode, StatsParameters.LuckMode);
        LoadMode(moderateMode, StatsParameters.ModerateMode);
    }

    /// <summary>
    /// The games count is shown as an integer, and both rates are shown as percentages, so 0.25
    /// appears as "25".
    /// </summary>
    private void LoadMode(Mode mode, StatsParameters.ModeParameters modeParameters) {
        mode.gamesAmount.text = modeParameters.GamesAmount.ToString();
        mode.prizesProbability.text = NormalizedToPercent(modeParameters.PrizesProbability);
        mode.maxRateChange.text = NormalizedToPercent(modeParameters.MaxRateChange);
    }

    /// <summary>
    /// Parses every field back. int.Parse and float.Parse throw on empty or non-numeric text, which
    /// stops Save at that field: values assigned above it stay in StatsParameters in memory, but
    /// neither StatsParameters.Save nor PlayerPrefs.Save runs.
    /// </summary>
    private void Save() {
        StatsParameters.MaxRate = PercentToNormalized(maxRate.text);
        StatsParameters.HighMaxRateOffset = PercentToNormalized(highMaxRateOffset.text);
        StatsParameters.SpentStepReduction = int.Parse(spentStepReduction.text);
        StatsParameters.MinExtrasByRoutine = int.Parse(minExtrasByRoutine.text);
        StatsParameters.MinBalanceForAccumulated = int.Parse(minBalanceForAccumulated.text);
        PlayerPrefs.SetInt("credito", int.Parse(credits.text));
        PlayerPrefs.SetString("hallo-Acum1Ini", accumulatedReward.text);
        StatsParameters.MaxPrizesRange = int.Parse(maxPrizesRange.text);
        StatsParameters.MinBalanceForPachinkoLetterO = int.Parse(minBalanceForPachinkoLetterO.text);
        StatsParameters.MinBalanceForBingoG1 = int.Parse(minBalanceForBingoG1.text);
        StatsParameters.MinBalanceForBingoG2 = int.Parse(minBalanceForBingoG2.text);
        StatsParameters.MinBalanceForBingoG3 = int.Parse(minBalanceForBingoG3.text);
        StatsParameters.ShowBallLimitLevel2 = PercentToNormalized(showBallLimitLevel2.text);
        StatsParameters.ShowBallLimitLevel3 = PercentToNormalized(showBallLimitLevel3.text);
        StatsParameters.ShowBallLimitLevel4 = PercentToNormalized(showBallLimitLevel4.text);
        SaveMode(badMode, StatsParameters.BadMode);
        SaveMode(mediumMode, StatsParameters.MediumMode);
        SaveMode(neutralMode, StatsParameters.NeutralMode);
        SaveMode(luckMode, StatsParameters.LuckMode);
        SaveMode(moderateMode, StatsParameters.ModerateMode);

        // Reached only after every field has been parsed and assigned, so it sees the complete set
        // of edited values. PlayerPrefs.Save then flushes the two keys set directly above.
        StatsParameters.Save();
        PlayerPrefs.Save();
    }

    private void SaveMode(Mode mode, StatsParameters.ModeParameters modeParameters) {
        modeParameters.GamesAmount = int.Parse(mode.gamesAmount.text);
        modeParameters.PrizesProbability = PercentToNormalized(mode.prizesProbability.text);
        modeParameters.MaxRateChange = PercentToNormalized(mode.maxRateChange.text);
    }

    /// <summary>
    /// Save runs before the scene change. If parsing throws, LoadGameScene is not reached and the
    /// screen stays open.
    /// </summary>
    public void SaveAndPlayButton() {
        Save();
        LoadGameScene();
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, not only the ones edited here. The fields keep showing the
    /// old values, because Load is not called again.
    /// </summary>
    public void ClearDataButton() {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Leaves without saving, so any edits in the fields are dropped.
    /// </summary>
    public void ReturnButton() {
        LoadGameScene();
    }

    private void LoadGameScene() {
        SceneManager.LoadScene(lastScene);
    }

    /// <summary>
    /// Multiplies by 100 and formats with ToString, so 0.75f becomes "75".
    /// </summary>
    private string NormalizedToPercent(float value) {
        return (value * 100).ToString();
    }

    /// <summary>
    /// Inverse of NormalizedToPercent: "75" becomes 0.75f. Throws a FormatException on text that
    /// float.Parse can't read.
    /// </summary>
    private float PercentToNormalized(string value) {
        return float.Parse(value) / 100;
    }

    /// <summary>
    /// Serializable, so the three InputField references of each mode can be assigned in the
    /// Inspector as one nested group.
    /// </summary>
    [System.Serializable]
    public class Mode {
        public InputField gamesAmount;
        public InputField prizesProbability;
        public InputField maxRateChange;
    }
}
