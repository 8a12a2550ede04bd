// Stand-in of Unity's immediate-mode GUI (OnGUI drawing): its state is kept and nothing is drawn.
// Also UI's SpriteState (a button's sprites per state), kept as set.
namespace UnityEngine
{
    public struct Matrix4x4 { }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; }
        public static void DrawTexture(Rect position, Texture image) { }
    }
}

namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }
}
