/*
 * Keeps a persistent score and its derived level in one object that survives scene loads. The
 * score is loaded from PlayerPrefs in Awake, grows by a tenth of each bid, and is saved on quit or
 * pause. After each change the level is recomputed from growing thresholds, and events report the
 * new level, score and progress within the level.
 */
using System;
using UnityEngine;

public class ScoreManager : MonoBehaviour {
    private static ScoreManager instance;

    private const float BID_SCORE_FACTOR = 0.1f;

    private const string PF_SCORE = "Score";

    private float score;
    private int level;

    public static ScoreManager Instance {
        get {
            if (!instance)
                instance = FindObjectOfType<ScoreManager>();

            return instance;
        }
    }

    public event Action<int> OnLevelUpdate;
    public event Action<float> OnScoreUpdate;
    public event Action<float> OnLevelProgressUpdate;

    public int Level {
        get { return level + 1; }
    }

    public float Score {
        get { return score; }
    }

    public float LevelProgress {
        get {
            // Fraction of the way from the current level's threshold to the next. For example,
            // score 350 in the level range 300–600 gives 50 / 300 ≈ 0.17.
            float levelRange = GetLevelMinScore(level + 1) - GetLevelMinScore(level);
            float levelScore = score - GetLevelMinScore(level);

            return levelScore / levelRange;
        }
    }

    void Awake() {
        // The first instance found becomes the singleton, and any other copy destroys itself
        // before loading.
        if (Instance != this) {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        Load();
    }

    void OnApplicationQuit() {
        Save();
    }

    void OnApplicationPause(bool paused) {
        if (paused)
            Save();
    }

    private void Load() {
        score = PlayerPrefs.GetFloat(PF_SCORE, 0);

        UpdateLevel();
    }

    private void Save() {
        PlayerPrefs.SetFloat(PF_SCORE, score);
        PlayerPrefs.Save();
    }

    public void AddScore(int bid) {
        score += bid * BID_SCORE_FACTOR;

        UpdateLevel();

        if (OnScoreUpdate != null)
            OnScoreUpdate(score);

        if (OnLevelProgressUpdate != null)
            OnLevelProgressUpdate(LevelProgress);
    }

    private void UpdateLevel() {
        int newLevel = 0;

        // Counts the thresholds at or below the score. Score 350 passes 0, 100 and 300, so
        // newLevel ends at 3 and level becomes 2, which Level reports as 3.
        while (GetLevelMinScore(newLevel) <= score)
            newLevel++;

        UpdateLevel(newLevel - 1);
    }

    private void UpdateLevel(int newLevel) {
        if (level == newLevel)
            return;

        level = newLevel;

        if (OnLevelUpdate != null)
            OnLevelUpdate(Level);
    }

    /// <summary>
    /// Sums 100, 200, 300 and so on up to the given level, giving 0, 100, 300, 600, 1000 for levels
    /// 0 to 4.
    /// </summary>
    private float GetLevelMinScore(int level) {
        if (level == 0)
            return 0;

        float score = 0;

        for (int i = 0; i < level; i++) {
            score += (i + 1) * 100;
        }

        return score;
    }
}
