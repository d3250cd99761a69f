/*
 * Stand-in for the game engine's drawing parts (not a renderer): nothing is drawn; each keeps the
 * state that src/ sets and reads. Covers Animator, SpriteRenderer, Material, ParticleSystem,
 * AnimationCurve and the 2D light.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class SpriteRenderer : Component
    {
        public string sortingLayerName = "Default";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Material
    {
        private readonly HashSet<string> keywords = new HashSet<string>();

        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            keywords.Remove(keyword);
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return keywords.Contains(keyword);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// Only the ease-in-out curve: flat at both keys, held at the end values outside them.
    /// </summary>
    public class AnimationCurve
    {
        private float startTime;
        private float startValue;
        private float endTime;
        private float endValue;

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { startTime = timeStart, startValue = valueStart, endTime = timeEnd, endValue = valueEnd };
        }

        public float Evaluate(float time)
        {
            float t = Mathf.Clamp01((time - startTime) / (endTime - startTime));
            return startValue + (endValue - startValue) * t * t * (3f - 2f * t);
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Component
    {
        public float intensity = 1f;
    }
}
