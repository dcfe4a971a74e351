// A stand-in for the Unity engine: 2D bodies and box colliders; physics is not simulated, a body moves only when the host sets its position.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // Mass 1: an impulse adds the force to the velocity.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// Overlap is measured from the positions at the call. Unity reports contacts from the last
        /// physics step.
        /// </summary>
        public bool IsTouching(BoxCollider2D other)
        {
            if (!enabled || !other.enabled || !gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
                return false;
            var body = Body();
            if (body != null && body == other.Body())
                return false;
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x + offset.x - b.x - other.offset.x) <= (size.x + other.size.x) / 2
                && Math.Abs(a.y + offset.y - b.y - other.offset.y) <= (size.y + other.size.y) / 2;
        }

        // The nearest Rigidbody2D on the object or its parents.
        Rigidbody2D Body()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                    return body;
            return null;
        }
    }

    public static class Physics2D
    {
        public static bool IsTouchingLayers(BoxCollider2D collider) =>
            collider.gameObject.scene.objects.SelectMany(o => o.components).OfType<BoxCollider2D>().Any(c => c != collider && collider.IsTouching(c));
    }
}
