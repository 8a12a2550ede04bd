/*
 * Keeps the screen width and sets the height to match a given width:height ratio. Also scales
 * vectors by the screen width relative to 800 pixels.
 */
using UnityEngine;

public static class ScreenHelper {
    public static void SetResolution(int width, int height) {
        int newHeigth = Screen.width * height / width;
        Screen.SetResolution(Screen.width, newHeigth, Screen.fullScreen);
    }

    public static Vector3 ScaleVector(Vector3 vector) {
        float scale = Screen.width / 800f;

        return vector * scale;
    }
}
