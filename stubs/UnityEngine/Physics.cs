// Stand-in for the Unity engine: plain physics with axis-aligned boxes, bodies moved by their velocity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public Vector3 size = new Vector3(1, 1, 1);
    public bool isTrigger;

    internal bool Overlaps(Collider o)
    {
        var d = transform.position - o.transform.position;
        return 2 * Mathf.Abs(d.x) < size.x + o.size.x && 2 * Mathf.Abs(d.y) < size.y + o.size.y && 2 * Mathf.Abs(d.z) < size.z + o.size.z;
    }

    // Sets this box on top of a solid collider without a Rigidbody, when it came from above.
    internal bool StandOn(Collider ground, float fall)
    {
        var top = ground.transform.position.y + ground.size.y / 2;
        if (isTrigger || ground.isTrigger || ground.gameObject == gameObject || ground.GetComponent<Rigidbody>() != null
            || !Overlaps(ground) || transform.position.y + fall < top)
            return false;
        var p = transform.position;
        p.y = top + size.y / 2;
        transform.position = p;
        return true;
    }
}

public class Collision
{
    public GameObject gameObject;
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;
    public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
}

public class CharacterController : Collider
{
    public bool isGrounded { get; private set; }

    public void Move(Vector3 motion)
    {
        // Unlike Unity's CharacterController, the move is never blocked by other colliders; it
        // only lands on a top when the motion goes down or stays level.
        transform.position += motion;
        isGrounded = motion.y <= 0 && Object.FindObjectsOfType<Collider>().Any(c => StandOn(c, -motion.y));
    }
}

internal static class Physics
{
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    internal static void Step()
    {
        foreach (var r in Object.FindObjectsOfType<Rigidbody>())
        {
            if (r.useGravity)
                r.velocity.y -= 9.81f * Time.deltaTime;
            r.transform.position += r.velocity * Time.deltaTime;
        }
        var all = Object.FindObjectsOfType<Collider>();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < all.Length; i++)
            for (int j = i + 1; j < all.Length; j++)
            {
                var (a, b) = (all[i], all[j]);
                var (ra, rb) = (a.GetComponent<Rigidbody>(), b.GetComponent<Rigidbody>());
                if (a.gameObject == b.gameObject || ra == null && rb == null || !a.Overlaps(b))
                    continue;
                now.Add((a, b));
                var first = !touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, first ? "OnTriggerEnter" : "OnTriggerStay", b);
                    Send(b, first ? "OnTriggerEnter" : "OnTriggerStay", a);
                    continue;
                }
                if (first)
                {
                    Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
                // Unlike Unity, solid boxes overlap freely sideways and from below. The only
                // contact resolved is a falling body being set on the other's top.
                if (ra != null && ra.velocity.y <= 0 && a.StandOn(b, -ra.velocity.y * Time.deltaTime))
                    ra.velocity.y = 0;
                if (rb != null && rb.velocity.y <= 0 && b.StandOn(a, -rb.velocity.y * Time.deltaTime))
                    rb.velocity.y = 0;
            }
        foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null && (p.Item1.isTrigger || p.Item2.isTrigger)))
        {
            Send(a, "OnTriggerExit", b);
            Send(b, "OnTriggerExit", a);
        }
        touching = now;
    }

    static void Send(Collider c, string message, object arg)
    {
        foreach (var m in c.gameObject.components.OfType<MonoBehaviour>().ToList())
            m.Send(message, arg);
    }
}
