// Stand-in of Unity's 2D physics bodies as the scripts set them (Rigidbody2D, ConstantForce2D,
// Collision2D) and the legacy Animation: they keep their values; nothing moves.
namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public sealed class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;
        public RigidbodyConstraints2D constraints { get; set; }
    }

    public sealed class ConstantForce2D : Behaviour
    {
        public Vector2 force { get; set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; set; }
    }

    /// <summary>Stand-in of the legacy Animation component (the cards hold one and call nothing on it).</summary>
    public sealed class Animation : Behaviour { }
}

// Stand-in of the Unity UI Extensions add-on's namespace: RaffleSettings names it and uses none of
// its types; a namespace is only seen through a type in it.
namespace UnityEngine.UI.Extensions { public static class UIExtensionsNamespace { } }
