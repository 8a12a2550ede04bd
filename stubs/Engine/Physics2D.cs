// Stand-in of Unity's 2D physics: Rigidbody2D, ConstantForce2D, the 2D colliders and the collision
// message. A body with gravity falls each frame until it reaches the top of a collider below it;
// then it stops and both objects get OnCollisionEnter2D, so code that waits for a landing goes on.
// Other bodies and forces only keep their values. Also the legacy Animation, which keeps nothing.
using System.Linq;

namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public sealed class Rigidbody2D : Component
    {
        float gravity;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1;
        public RigidbodyConstraints2D constraints { get; set; }
        public Vector2 velocity { get; set; }
        public float gravityScale
        {
            get { return gravity; }
            set { gravity = value; Runtime.AfterLateUpdate -= Physics2D.Step; Runtime.AfterLateUpdate += Physics2D.Step; }
        }
    }

    public sealed class ConstantForce2D : Behaviour { public Vector2 force { get; set; } }

    /// <summary>The legacy Animation component (the cards hold one and call nothing on it).</summary>
    public sealed class Animation : Behaviour { }

    public class Collider2D : Behaviour { }
    public sealed class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }

    public sealed class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Runtime.FindObjects(typeof(Rigidbody2D)).ToList())
            {
                if (body.gravityScale == 0) continue;
                var t = body.transform;
                var below = Runtime.FindObjects(typeof(Collider2D)).Cast<Collider2D>()
                    .Where(c => c.gameObject != body.gameObject && c.enabled && Top(c) <= t.position.y)
                    .OrderByDescending(Top).FirstOrDefault();
                body.velocity = body.velocity + gravity * body.gravityScale * dt;
                var next = t.position + (Vector3)(body.velocity * dt);
                if (below == null || next.y > Top(below)) { t.position = next; continue; }
                t.position = new Vector3(next.x, Top(below), t.position.z);
                body.velocity = Vector2.zero;
                body.gravityScale = 0;
                Runtime.Message(body.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = below.gameObject, collider = below });
                Runtime.Message(below.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject, collider = body.GetComponent<Collider2D>() });
            }
        }

        static float Top(Collider2D c) { return c.transform.position.y + (c is BoxCollider2D b ? b.size.y / 2 : 0); }
    }
}

// Stand-in of the Unity UI Extensions add-on's namespace: RaffleSettings names it and uses none of
// its types; a namespace is only seen through a type in it.
namespace UnityEngine.UI.Extensions { public static class UIExtensionsNamespace { } }
