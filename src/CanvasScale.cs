using UnityEngine;
using UnityEngine.UI;
public class CanvasScale : MonoBehaviour
{
    private CanvasScaler canvasScaler;
    // Start is called before the first frame update
    void Start()
    {
    }
    void tb()
    {
        //Define o canvas com uma proporção para que os elemento sejam compativeis com varias proporções de tela
        canvasScaler = GetComponent<CanvasScaler>();

        // The UI scales relative to a 480x800 portrait reference size so layouts fit other screen
        // ratios.
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(480, 800);
    }
}
