/*
 * Shows raffle statistics every frame and opens the settings scene after a long press. UpdateTexts
 * reads gain, spend, rate and luck mode from RaffleManager and shows "?" in every field if any
 * read throws. Holding the primary mouse button for more than three seconds saves the current
 * scene name in RaffleSettings.lastScene and loads the RaffleSettings scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StatisticsUI : MonoBehaviour 
{
	[SerializeField] private Text gainText;
	[SerializeField] private Text spentText;
	[SerializeField] private Text rateText;
	[SerializeField] private Text luckModeText;

	private float pressedTime;

	private void Update()
	{
		UpdateTexts();
		
		
		// The hold timer resets on each new press, so only a single continuous hold counts toward
		// the three seconds.
		if (Input.GetMouseButtonDown(0)) 
			pressedTime = 0;
	    
		if (Input.GetMouseButton(0))
		{
			pressedTime += Time.deltaTime;
			if (pressedTime > 3)
			{
				pressedTime = 0;
				RaffleSettings.lastScene = SceneManager.GetActiveScene().name;
				SceneManager.LoadScene("RaffleSettings");
			}
		}
	}
	
	private void UpdateTexts()
    {
	    if (RaffleManager.Instance == null) return;
	    
        string gain = string.Empty;
        string spent = string.Empty;
        string rate = string.Empty;
        string luckMode = string.Empty;
        
        try
        {
            gain = RaffleManager.Instance.InstantTotalGain.ToString();
            spent = RaffleManager.Instance.TotalSpent.ToString();
            // The rate is a fraction shown as a floored percent, e.g. 0.456 becomes "45%".
            rate = $"{Mathf.FloorToInt(RaffleManager.Instance.InstantGainRate * 100)}%";
            
            luckMode = LuckModeNameToInteger(RaffleManager.Instance.ActualLuckMode.LuckMode.Name) + " / ";
            // The mode shows as its number from LuckModeNameToInteger, which gives 0 for unknown
            // names, followed by the games left, e.g. LastGame 50 and GameCount 40 give "/ 9".
            luckMode += RaffleManager.Instance.ActualLuckMode.LastGame - RaffleManager.Instance.GameCount - 1;
        }
        catch
        {
            string unknow = "?";
            luckMode = unknow;
            rate = unknow;
            gain = unknow;
            spent = unknow;
        }

        gainText.text = "Ganho: " + gain;
        spentText.text = "Gasto: " + spent;
        rateText.text = "Taxa: " + rate;
        luckModeText.text = "Modo: " + luckMode;
    }

    private int LuckModeNameToInteger(string name)
    {
        switch (name)
        {
            case "Bad":
                return 1;
            case "Medium":
                return 2;
            case "Neutral":
                return 3;
            case "Luck":
                return 4;
            case "Moderate":
                return 5;
            default:
                return 0;
        }
    }
}
