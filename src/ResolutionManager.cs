/*
 * On Awake, resizes the window to a 4:3 height for the current width and rescales each listed
 * transform's x by the old height divided by that new height.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResolutionManager : MonoBehaviour {
    [SerializeField]
    private List<Transform> objectsToMaintain;

    private static int NEW_HEIGHT = -1;
    private static float INVERSE_PROPORTION = -1;

    void Awake() {
        if (NEW_HEIGHT == -1) {
            // Computed only once per run, so later scenes reuse the first ratio. For example,
            // 1920×1080 gives NEW_HEIGHT 1440 and INVERSE_PROPORTION 0.75.
            NEW_HEIGHT = (Screen.width * 600 / 800);
            INVERSE_PROPORTION = (float) Screen.height / (float) NEW_HEIGHT;
        }

        foreach (var transform in objectsToMaintain) {
            Vector3 scale = transform.localScale;
            scale.x *= INVERSE_PROPORTION;
            transform.localScale = scale;
        }

        Screen.SetResolution(Screen.width, NEW_HEIGHT, Screen.fullScreen);
    }
}
