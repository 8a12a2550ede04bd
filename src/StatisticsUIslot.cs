/*
 * Each frame, displays entrada, saida, their ratio and a difficulty percent, read from PlayerPrefs
 * keys plus the current Credits; a press held for more than three seconds only resets its timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StatisticsUIslot : MonoBehaviour 
{
	[SerializeField] private Text gainText;
	[SerializeField] private Text spentText;
	[SerializeField] private Text rateText;
	[SerializeField] private Text luckModeText;

	private float pressedTime;


	void Update () 
	{
		UpdateTexts();
		
		if (Input.GetMouseButtonDown(0)) 
				pressedTime =	0 ;
	    
		if (Input.GetMouseButton(0))
		{		
			pressedTime += Time.deltaTime;
			if (pressedTime > 3)
			{				
				pressedTime = 0;
			}
		}	
	}
	
	private void UpdateTexts()
    {

        string gain = string.Empty;
        string spent = string.Empty;
        string rate = string.Empty;
        string luckMode = string.Empty;
        try
        {
			// Both stored counters are ints read into floats, and saida also adds
			// GlobalDatabase.Instance.Credits.
			float entrada = PlayerPrefs.GetInt("hallo-entrada", 0);
			float saida = PlayerPrefs.GetInt("hallo-saida", 0)+ GlobalDatabase.Instance.Credits;
			
			gain = entrada.ToString();
			spent = saida.ToString();
			// Rate is saida over entrada as a percent with two decimals, e.g. saida 150 and
			// entrada 200 give 75.00; the difficulty defaults to 40 when its key is unset.
			rate = (100d*(saida/entrada)).ToString("F2") + "%";
			luckMode = PlayerPrefs.GetInt("hallo-dificul",40) + "%";
        }
        catch
        {
			string unknow = "?";
			luckMode = unknow;
			rate = unknow;
			gain = unknow;
			spent = unknow;
        }

		gainText.text = "Entrada: " + gain;
		spentText.text = "Saida: " + spent;
		rateText.text = "Taxa: " + rate;
		luckModeText.text = "Modo: " + luckMode;
    }
}
