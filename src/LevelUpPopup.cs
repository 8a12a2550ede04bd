/*
 * Turns each level-up that ScoreManager reports into a credit-reward popup queued for the end of
 * the game. Rewards pile up while the popup is still waiting to be shown. Collecting adds the
 * total to the credits kept in PlayerPrefs, passes the new balance to the database handler and
 * hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPopup : Popup
{
    [SerializeField] private DatabaseHandler databaseHandler;
    [SerializeField] private Text levelText;
    [SerializeField] private Text prizeText;

    private const string PF_CREDITS = "credito";
    private const int REWARD = 300;
    private int currentReward;

    protected override void Awake()
    {
        base.Awake();
        if (ScoreManager.Instance)
            ScoreManager.Instance.OnLevelUpdate += OnLevelUpdate;
    }

    private void OnDestroy()
    {
        if (ScoreManager.Instance)
            ScoreManager.Instance.OnLevelUpdate -= OnLevelUpdate;
    }

    private void OnLevelUpdate(int level)
    {
        // If the popup is still queued from an earlier level-up, it has not been shown yet, so the
        // reward keeps growing; two level-ups before a game ends give 600.
        if (IsRegisteredToShow(PopupManager.TimeToShow.OnGameFinish))
        {
            UnregisterToShow(PopupManager.TimeToShow.OnGameFinish);
        }
        else
        {
            currentReward = 0;
        }

        currentReward += REWARD;
        prizeText.text = currentReward.ToString();
        levelText.text = level.ToString();

        RegisterToShow(PopupManager.TimeToShow.OnGameFinish);
    }

    public void CollectButton()
    {
        int actualCredits = PlayerPrefs.GetInt(PF_CREDITS, 0);
        // For example, a stored 1000 plus a pending 600 saves 1600.
        actualCredits += currentReward;
        PlayerPrefs.SetInt(PF_CREDITS, actualCredits);
        PlayerPrefs.Save();

        databaseHandler.RaiseOnSetCredits(this, actualCredits);

        Hide();
    }
}
