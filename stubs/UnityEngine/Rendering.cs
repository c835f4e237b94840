// Stand-in for Unity's camera, screen texture, light, rendering, sound and animation types and the
// script attributes, written for this project: nothing is drawn or heard; sounds are logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5, fieldOfView = 60;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return PlayerLoop.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        float Tan { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ViewportPointToRay(Vector3 position)
        {
            var local = new Vector3((position.x * 2 - 1) * Tan * Aspect, (position.y * 2 - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / local.z / (Tan * Aspect) + 1) * 0.5f * Screen.width, (local.y / local.z / Tan + 1) * 0.5f * Screen.height, local.z);
        }
    }

    /// <summary>A screen rectangle in pixels.</summary>
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public static class RenderSettings
    {
        public static Color fogColor;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a shader for any name, unlike Unity, which returns null when no shader has that
        /// name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(Shader shader) { }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0; }
    }

    public class RenderTexture : Object { }

    public static class Graphics
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which renders the source into the destination through
        /// the material.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void Play() { Debug.Log("Sound: " + name); }
        public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + (clip == null ? name : clip.name)); }
    }

    /// <summary>A clip plays for one second of game time.</summary>
    public class Animation : Behaviour
    {
        public const float ClipLength = 1;
        string playing;
        float until;

        public bool Play(string animation)
        {
            playing = animation;
            until = Time.time + ClipLength;
            // Always true here. Unity returns false when there is no clip of that name.
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public bool IsPlaying(string name) { return playing == name && Time.time < until; }
        public void Stop() { playing = null; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
