// Stand-ins for Unity's animation, sound, effect, mesh and UI components, whose clips and art are
// blank placeholders here, and for the Java side of the Android bridge with its ad service.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        // The root motion that the clips would give this frame: zero unless the host sets it.
        public Vector3 deltaPosition { get; set; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        // Moves toward the value, closing deltaTime / dampTime of the gap.
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            SetFloat(name, dampTime > 0 ? Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime) : value);
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public bool GetBool(string name) { return Get<bool>(name); }
        public int GetInteger(string name) { return Get<int>(name); }

        T Get<T>(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? (T)value : default(T);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("PlayOneShot " + clip.name); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];

        public int vertexCount { get { return vertices.Length; } }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer { }

    // The activity's ad calls are logged: nothing is shown, and nothing calls back on its own.
    public class AndroidJavaObject
    {
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android " + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        // The player's activity is the one static field there is.
        public T GetStatic<T>(string fieldName) where T : class
        {
            return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject() as T : null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour { }
}
