// Stand-in for the Unity engine (not Unity itself): the built-in components that src/ and the scene use.
using System;
using System.Linq;

namespace UnityEngine
{
    // Orthographic, looking down z; the screen is 800 x 600.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        float Width => orthographicSize * 2 * Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - 0.5f) * Width, eye.y + (position.y - 0.5f) * orthographicSize * 2, eye.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / Width + 0.5f, (position.y - eye.y) / (orthographicSize * 2) + 0.5f, position.z - eye.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // The audio device is a stand-in too: a sound that starts prints "sound: <clip name>".
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float time;

        public bool isPlaying { get; private set; }

        // Starts the clip from its beginning; a source that already plays restarts without a new sound.
        public void Play()
        {
            if (!isPlaying)
                PlayClipAtPoint(clip, transform.position);
            isPlaying = true;
            time = 0;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);

        internal void Advance()
        {
            if (isPlaying && (time += Time.deltaTime) >= clip.length)
                isPlaying = false;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    // Plays its animation's events: at an event's time it calls that method on its object's behaviours.
    public class Animator : Behaviour
    {
        public AnimationEvent[] events = new AnimationEvent[0];
        float time;

        internal void Advance()
        {
            float before = time;
            time += Time.deltaTime;
            foreach (AnimationEvent e in events.Where(e => e.time > before && e.time <= time))
                Engine.SendAll(gameObject, e.functionName);
        }
    }
}
