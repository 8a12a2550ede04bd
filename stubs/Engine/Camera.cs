// Stand-in of Unity's Camera, ParticleSystem and Cursor. Nothing is drawn: a camera maps screen
// points to world points one to one, particles only keep whether they play.
namespace UnityEngine
{
    /// <summary>A camera whose world units are screen pixels.</summary>
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { var go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public static class Cursor { public static bool visible { get; set; } = true; }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public bool Contains(Vector3 p)
        {
            return System.Math.Abs(p.x - center.x) <= size.x / 2 && System.Math.Abs(p.y - center.y) <= size.y / 2 && System.Math.Abs(p.z - center.z) <= size.z / 2;
        }
    }
}
