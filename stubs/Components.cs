// Stand-in of the Unity engine (not Unity itself): the components the game's scripts use.
// They keep what the scripts set; no physics moves a body, nothing is drawn and no sound is heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyType2D bodyType;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Every collider here has a zero-size box at its transform's position. Unity gives the
        /// bounds of the collider's actual shape.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, new Vector3(0, 0));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds => new Bounds(transform.position, size);
    }

    // What the host reports of a collision: the other object.
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    // An orthographic camera of a fixed aspect.
    public class Camera : Behaviour
    {
        /// <summary>
        /// The aspect is fixed in this stub. In Unity it follows the screen or target texture.
        /// </summary>
        public const float aspect = 16f / 9f;

        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;

        /// <summary>
        /// This stub does not check whether the camera is enabled. Unity's Camera.main returns only
        /// an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (position.y - 0.5f) * 2 * orthographicSize, p.z + position.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public class LineRenderer : Component
    {
        public readonly Vector3[] positions = new Vector3[2];
        public Gradient colorGradient = new Gradient();

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    // Plays no animation: it keeps its state, which starts at the default state the scene gives it.
    public class Animator : Behaviour
    {
        public string state;
        public float speed = 1;
        public readonly List<AnimationClip> clips = new List<AnimationClip>();
        private bool updated;

        public void Play(string stateName)
        {
            state = stateName;
        }

        // The engine updates each active animator after the scripts' Update; until then it has no current clip.
        public void Update(float deltaTime)
        {
            updated = true;
        }

        /// <summary>
        /// The layer index is ignored in this stub. Unity reports the clips of the given layer.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (!updated)
            {
                return new AnimatorClipInfo[0];
            }
            AnimationClip clip = clips.Find(c => c.name == state) ?? new AnimationClip { name = state };
            return new[] { new AnimatorClipInfo { clip = clip } };
        }
    }

    public class AudioClip : Object
    {
    }

    // Makes no sound: it keeps what plays and records the one-shots.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool paused;
        private bool playing;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            oneShots.Add(oneShot);
        }
    }
}
