// Stand-in for the Unity engine: the components that src/ uses; nothing is drawn or heard.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void Pause() { }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class MovieTexture : Texture
    {
        private readonly float duration;
        private float startedAt = float.NegativeInfinity;

        internal MovieTexture(float duration) { this.duration = duration; }

        public bool isPlaying { get { return Engine.Now - startedAt < duration - 1e-4f; } }
        public void Play() { startedAt = Engine.Now; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public string sortingLayerName = "Default";
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;

        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        private string state;
        private float startedAt;

        public void Play(string stateName)
        {
            if (state == stateName) return;
            state = stateName;
            startedAt = Engine.Now;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = Engine.Now - startedAt };
        }
    }

    public class Animation : Behaviour
    {
        private float startedAt = float.NegativeInfinity;

        public bool isPlaying { get { return Engine.Now - startedAt < 1 - 1e-4f; } }
        public bool Play() { startedAt = Engine.Now; return true; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        internal Vector2 force;

        public void AddForce(Vector2 add) { force = force + add; }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal Vector3 Center { get { Vector3 s = transform.Scale; return transform.position + new Vector3(offset.x * s.x, offset.y * s.y); } }
        internal abstract Vector2 Half { get; }
        internal virtual float Radius { get { return -1; } }

        public bool IsTouching(Collider2D other) { return Overlaps(this, other); }

        internal static bool Overlaps(Collider2D a, Collider2D b)
        {
            if (a.Radius < 0 && b.Radius >= 0) return Overlaps(b, a);
            Vector3 d = b.Center - a.Center;
            if (a.Radius >= 0 && b.Radius >= 0) return d.magnitude < a.Radius + b.Radius;
            Vector2 h = b.Half;
            if (a.Radius >= 0) return new Vector3(d.x - Math.Clamp(d.x, -h.x, h.x), d.y - Math.Clamp(d.y, -h.y, h.y)).magnitude < a.Radius;
            return Math.Abs(d.x) < a.Half.x + h.x && Math.Abs(d.y) < a.Half.y + h.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Half { get { Vector3 s = transform.Scale; return new Vector2(size.x * s.x / 2, size.y * s.y / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Half { get { return new Vector2(Radius, Radius); } }
        internal override float Radius { get { Vector3 s = transform.Scale; return radius * Math.Max(s.x, s.y); } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
