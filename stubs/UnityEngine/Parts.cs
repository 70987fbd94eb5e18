// Stand-in for Unity's physics, animation, rendering, audio and art types (UnityEngine), not Unity itself:
// colliders are axis-aligned trigger boxes (Engine runs them); the rest only remember what they are asked,
// sounds are printed, and art is a blank named placeholder. See README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public sealed class BoxCollider : Collider
    {
        internal int id;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 WorldMin()
        {
            return WorldCenter() - Extents();
        }

        internal Vector3 WorldMax()
        {
            return WorldCenter() + Extents();
        }

        private Vector3 WorldCenter()
        {
            return transform.position + Vector3.Scale(transform.lossyScale, center);
        }

        private Vector3 Extents()
        {
            var s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
        }
    }

    /// <summary>Plays nothing: it remembers whether it was asked to play, and the states' lengths and speeds.</summary>
    public sealed class Animation : Component
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // Any name gives a state here: one is made with length and speed 1 and kept for
                // later lookups. Unity returns null for a state name the Animation does not have.
                if (!states.TryGetValue(name, out state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public bool Play(string animation)
        {
            return Play();
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public sealed class AnimationState
    {
        public float length = 1;
        public float speed = 1;
    }

    public sealed class AnimationClip : Object
    {
        public float length = 1;
    }

    public sealed class Animator : Component
    {
        public void SetTrigger(string name)
        {
        }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public sealed class TrailRenderer : Component
    {
        public float time;
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);

        public bool HasProperty(string propertyName)
        {
            // Only "_Color" counts as present in this stub. Unity asks the material's shader, so
            // the answer depends on the shader.
            return propertyName == "_Color";
        }
    }

    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    public sealed class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // Only the clip's name is printed. Unity makes a temporary object with an AudioSource
            // at the position, plays the clip there and destroys the object afterwards.
            Engine.Print("[sound] " + clip.name);
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
    }

    public sealed class GUISkin : ScriptableObject
    {
    }

    public sealed class TextAsset : Object
    {
        public string text;
    }
}
