// A stand-in for the Unity engine: sound, animation, light and camera as placeholders that print
// or keep what they are told, the application, the log and the inspector's attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder with a name.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"♪ {clip?.name}");
        }

        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Keeps its parameters for a test to read; a trigger also prints.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? (float)value : 0f;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Console.WriteLine($"{gameObject.name}: {name}");
        }
    }

    public class Light : Component
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Camera : Component
    {
        /// <summary>
        /// The camera tagged MainCamera.
        /// </summary>
        public static Camera main => World.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine($"Opening {url}");

        /// <summary>
        /// Ends the command loop.
        /// </summary>
        public static void Quit() => World.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception) => Console.WriteLine($"{exception.GetType().Name}: {exception.Message}");
    }

    public abstract class StateMachineBehaviour : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Stands in for the inspector: the scene's build code sets a private serialized field by name.
    /// </summary>
    public static class Inspector
    {
        public static void Set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var found = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (found != null)
                {
                    found.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// A placeholder: there is no mixer.
    /// </summary>
    public class AudioMixerGroup : Object
    {
    }
}
