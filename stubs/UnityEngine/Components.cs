// A plain stand-in for the Unity engine, not the engine: the components that the game's scripts
// use, with no drawing and no sound beyond a printed line.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Falls with 9.81 × gravityScale and moves by its velocity at each physics step.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        public void AddForce(Vector2 force) => velocity += force * (1 / mass * Time.deltaTime);
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal Vector2 Size => new Vector2(size.x * System.Math.Abs(transform.localScale.x), size.y * System.Math.Abs(transform.localScale.y));
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    /// <summary>
    /// Plays no clips: it keeps the current state, and per trigger or state name the script methods
    /// that its clip calls (the animation events).
    /// </summary>
    public class Animator : Component
    {
        public Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        public string state = "";
        public float speed = 1;
        List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name)) triggers.Add(name);
        }

        public void ResetTrigger(string name) => triggers.Remove(name);
        public void Play(string stateName) => state = stateName;

        internal override Component CopyTo(GameObject target)
        {
            var c = (Animator)base.CopyTo(target);
            c.triggers = new List<string>();
            return c;
        }

        /// <summary>Consumes the frame's triggers: each becomes the state and calls its events.</summary>
        internal void Step()
        {
            var set = triggers;
            triggers = new List<string>();
            foreach (var t in set)
            {
                state = t;
                if (events.TryGetValue(t, out var methods))
                    foreach (var m in methods) gameObject.SendMessage(m);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>The loudspeaker prints the clip's name.</summary>
    public class AudioSource : Component
    {
        public bool paused;
        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("[" + clip.name + "]");
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public class ScriptableObject : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
