// Stand-in of Unity's Camera, ParticleSystem and Cursor. Nothing is drawn: a camera maps screen
// points to world points one to one, particles only keep whether they play.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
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
