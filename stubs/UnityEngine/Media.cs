// Stand-in for the Unity engine's animation, sound, particles and the Android bridge. There is
// no renderer, mixer or Java VM here: sounds and Java calls are printed, Java calls return
// default values, or the answer a test put in AndroidJavaObject.answers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : MonoBehaviour
    {
        /// <summary>Length in seconds of the state that plays; time runs unscaled.</summary>
        public float length = 1f;
        public string lastTrigger;
        private float time;

        public void SetTrigger(string name) => lastTrigger = name;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = time / length };
        private void Update() => time += Time.unscaledDeltaTime;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() => Debug.Log("[sound] " + name + ": " + clip);
        public void PlayOneShot(AudioClip c) => Debug.Log("[sound] " + name + ": " + c);
    }

    public class Sprite : Object
    {
        public Vector2 size;
    }

    public class ParticleSystem : Component { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) => Print(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return answers.TryGetValue(methodName, out object answer) ? (T)answer : default(T);
        }

        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);

        private void Print(string methodName, object[] args) =>
            Debug.Log("[java] " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");

        public override string ToString() => className;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
