/*
 * A single shared popup that shows a message, a button and a progress bar. Callers toggle it with
 * ShowPopup and feed it fractions through SetProgress.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownloadPopup : UC_Singleton<DownloadPopup>
{
    public GameObject container;

    public Text message;

    public Button buttom;
    public Text buttonText;

    public Image progressFill;
    public Text progress;

    public void SetProgress(float progress)
    {
        progressFill.fillAmount = progress;
        // Expects a fraction from 0 to 1, so 0.456 shows as 45% because the cast cuts off the
        // fraction.
        this.progress.text = (int)(progress * 100) + "%";
    }

    public void ShowPopup(bool show)
    {
        container.SetActive(show);
    }

}
