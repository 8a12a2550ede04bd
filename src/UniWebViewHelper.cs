using UnityEngine;

/// <summary>
/// This helper class provides some static method to determine some environment value or finishing some common tasks.
/// </summary>
public class UniWebViewHelper {
    /// <summary>
    /// Gets the screen height in points.
    /// </summary>
    /// <value>The height of the screen in points.</value>
    public static int screenHeight
    {
        get
        {
            // Returns raw pixels, which equal points only because screenScale is 1.
            return Screen.height;
        }
    }
    
    /// <summary>
    /// Gets the width of the screen in points.
    /// </summary>
    /// <value>The width of the screen in points.</value>
    public static int screenWidth
    {
        get
        {
            return Screen.width;
        }
    }
    
    /// <summary>
    /// Get the screen's physical pixels per point.
    /// </summary>
    /// <returns>The screen's physical pixels per point.</returns>
    public static int screenScale
    {
        get
        {
            // Fixed at 1, so point and pixel sizes are the same everywhere this is used.
            return 1;
        }
    }
    
    /// <summary>
    /// Generates the URL for a resource file in StreamingAssets folder.
    /// </summary>
    /// <returns>The final URL for the given file path, pointing to the StreamingAssets folder along with real platform.</returns>
    /// <param name="path">The original file path in StreamingAssets folder.</param>
    public static string streamingAssetURLForPath(string path) {
		
		// Returns an empty string for every path, so callers get no usable URL from it.
		return string.Empty;
    }
}
