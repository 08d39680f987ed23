// Stands in for the Unity engine: 2D box colliders, bodies, sprites, the camera and touch input.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Holds(Vector2 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) < size.x / 2 && Math.Abs(p.y - c.y) < size.y / 2;
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Setting velocity moves nothing here, whereas Unity moves the body by it each physics
        /// step.
        /// </summary>
        public Vector2 velocity;
        public void MovePosition(Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        // Screen units are world units.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Engine.Colliders().Where(c => c.Holds(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
