using UnityEngine;

/// <summary>
/// Draws with immediate-mode GUI, so call it only from OnGUI.
/// </summary>
public class DrawLine {
    static Texture2D lineTex;
    public static void Create(Rect rect)
    {
        DrawLine.Create(rect, GUI.contentColor, 1);
    }
    public static void Create(Rect rect,Color color)
    {
        DrawLine.Create(rect, color, 1);
    }
    public static void Create(Rect rect, float width)
    {
        DrawLine.Create(rect, GUI.contentColor, width);
    }
    public static void Create(Rect rect, Color color,
                              float width)
    {
        // The rect's origin and far corner are the endpoints, so (0,0,10,5) draws from (0,0) to
        // (10,5).
        Vector2 pointA = new Vector2(rect.x, rect.y),
                pointB = new Vector2(rect.x + rect.width,
                                     rect.y + rect.height);
        DrawLine.Create(pointA, pointB, color, width);
    }
    public static void Create(Vector2 pointA, Vector2 pointB)
    {
        DrawLine.Create(pointA, pointB, GUI.contentColor, 1);
    }
    public static void Create(Vector2 pointA, Vector2 pointB,
                              Color color)
    {
        DrawLine.Create(pointA, pointB, color, 1);
    }
    public static void Create(Vector2 pointA, Vector2 pointB,
                              float width)
    {
        DrawLine.Create(pointA, pointB, GUI.contentColor, width);
    }
    public static void Create(Vector2 pointA, Vector2 pointB,
                              Color color, float width)
    {   // Save the current GUI matrix, since we're going
        // to make changes to it.
        Matrix4x4 matrix = GUI.matrix;
        
        // Generate a single pixel texture if it doesn't
        // exist
        if (!lineTex)
        {
            // One shared texture is created lazily. It is white so that GUI.color can tint it to
            // any line color.
            lineTex = new Texture2D(1, 1);
            lineTex.SetPixel(0, 0, Color.white);
            lineTex.Apply();
        }
        
        // Store current GUI color, so we can switch
        // it back later,
        // and set the GUI color to the color parameter
        Color savedColor = GUI.color;
        GUI.color = color;
        
        // Determine the angle of the line.
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);
        
        // Vector3.Angle always returns a positive number.
        // If pointB is above pointA, then angle needs to be
        // negative.
        if (pointA.y > pointB.y) { angle = -angle; }

        // Scale the GUI in the X, and Y axis
        GUIUtility.ScaleAroundPivot(new Vector2((pointB -
                    pointA).magnitude, width), new Vector2(pointA.x,
                    pointA.y + 0.5f));
        
        // Finally, rotate the GUI about the original pointA
        GUIUtility.RotateAroundPivot(angle, pointA);

        // Scaling and rotation stretch this 1x1 texture into the line, so points (0,0) and (3,4)
        // give a line 5 pixels long.
        GUI.DrawTexture(new Rect(pointA.x, pointA.y,
                               1, 1), lineTex);
        
        // We're done.  Restore the GUI matrix and GUI color
        // to their original values
        GUI.matrix = matrix;
        // GUI color and matrix carry over to later GUI calls, so both must be restored.
        GUI.color = savedColor;

    }
}
