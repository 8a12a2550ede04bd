// Stand-in of Unity's 2D physics: Rigidbody2D, the 2D colliders and the collision message. A body
// with gravity falls each frame until it reaches the top of a collider below it; then it stops
// and both objects get OnCollisionEnter2D, so code that waits for a landing goes on.
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        float gravity;
        public Vector2 velocity { get; set; }
        public float gravityScale
        {
            get { return gravity; }
            set { gravity = value; Runtime.AfterLateUpdate -= Physics2D.Step; Runtime.AfterLateUpdate += Physics2D.Step; }
        }
    }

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
