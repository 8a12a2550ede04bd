/*
 * Stretches this object horizontally so content laid out for a 4:3 view fills the camera's current
 * aspect. Awake finds a camera, and Update recomputes each frame, writing localScale only when the
 * value changes.
 */
using UnityEngine;

public class ResolutionAdjuster : MonoBehaviour {
    private float scale = -1;
    private Camera camera;

    void Awake() {
        FindCamera();
        Adjust();
    }

    void Update() {
        Adjust();
    }

    private void Adjust() {
        float realAspect = (float) camera.pixelHeight / (float) camera.pixelWidth;

        // Equals 0.75 × width / height. A 4:3 view gives 1, and 1920×1080 gives 0.5625 / 0.75 =
        // 0.75, so a scale of 1.333.
        float newScale = 1 / (realAspect / 0.75f);

        if (newScale == scale)
            return;
        else
            scale = newScale;

        transform.localScale = new Vector3(scale, 1);
    }

    private void FindCamera() {
        if (camera)
            return;

        camera = Camera.main;

        if (!camera)
            camera = FindObjectOfType<Camera>();
    }
}
