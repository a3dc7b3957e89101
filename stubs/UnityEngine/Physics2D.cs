// Stand-in for the Unity engine's 2D physics, plain: bodies move by their velocity, box colliders
// overlap when their boxes meet at their world positions, and a pair that starts to overlap (or whose
// trigger state changes) sends OnTriggerEnter2D or OnCollisionEnter2D to both objects' scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        /// <summary>
        /// Mass is ignored and a kinematic body is pushed too in this stub, unlike Unity, where a
        /// force is divided by mass and moves only dynamic bodies.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = velocity + force * Time.deltaTime;
    }

    public class HingeJoint2D : Behaviour { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public ContactPoint2D[] contacts;
    }

    internal static class Physics2D
    {
        internal static readonly Dictionary<(BoxCollider2D, BoxCollider2D), bool> pairs = new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();

        internal static void Step()
        {
            foreach (var body in Engine.live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);

            var boxes = Engine.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            var now = new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector2 pa = a.transform.position, pb = b.transform.position;
                    // Any two overlapping boxes send messages here, with no Rigidbody2D needed,
                    // unlike Unity, where one of them must have one.
                    if (Math.Abs(pa.x - pb.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(pa.y - pb.y) >= (a.size.y + b.size.y) / 2) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    now[(a, b)] = trigger;
                    if (pairs.TryGetValue((a, b), out bool was) && was == trigger) continue;
                    var contact = new[] { new ContactPoint2D { point = (pa + pb) * 0.5f } };
                    foreach (var (self, other) in new[] { (a, b), (b, a) })
                        foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        {
                            if (trigger) Engine.Send(mb, "OnTriggerEnter2D", other);
                            else Engine.Send(mb, "OnCollisionEnter2D", new Collision2D { collider = other, contacts = contact });
                        }
                }
            pairs.Clear();
            foreach (var pair in now) pairs[pair.Key] = pair.Value;
        }
    }
}
