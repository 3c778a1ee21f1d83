// Stand-in for the Unity engine (UnityEngine.dll): the components, assets, loading, scenes and the
// Android bridge this game calls, written from its calls. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
    /// <summary>Keeps the parameters set and the state last played.</summary>
    public class Animator : Component {
        static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public string lastPlayed;

        public static int StringToHash(string name) {
            int hash = name.GetHashCode();
            hashNames[hash] = name;
            return hash;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetFloat(int id, float value) { floats[hashNames[id]] = value; }
        public void Play(string stateName, int layer, float normalizedTime) { lastPlayed = stateName; }
    }

    public class Renderer : Component { public int sortingOrder; }
    public class TextMesh : Component { public string text; }
    public class AudioSource : Component { public float volume = 1f; public float pitch = 1f; }
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class TextAsset : Object { public string text; }

    /// <summary>Loads the data files copied beside the build under Resources/.</summary>
    public static class Resources {
        public static T Load<T>(string path) where T : Object {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    /// <summary>Public fields to and from JSON, as Unity's serializer keeps them.</summary>
    public static class JsonUtility {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    /// <summary>A Java object: calls go by name to the C# stand-in that plays it.</summary>
    public class AndroidJavaObject {
        protected object target;

        public AndroidJavaObject(object target) { this.target = target; }

        public void Call(string methodName, params object[] args) { target.GetType().GetMethod(methodName).Invoke(target, args); }
    }

    /// <summary>A Java class: the C# type whose full name is the Java class's name.</summary>
    public class AndroidJavaClass : AndroidJavaObject, IDisposable {
        readonly Type type;

        public AndroidJavaClass(string className) : base(null) {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
        }

        public T CallStatic<T>(string methodName, params object[] args) {
            object result = type.GetMethod(methodName).Invoke(null, args);
            if (result != null && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(result);
            return (T)result;
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
        public Color color;
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene { public string name; }

    /// <summary>Names the active scene; the host builds the scene's objects.</summary>
    public static class SceneManager {
        static string activeScene = "";
        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }
        public static void LoadScene(string sceneName) { activeScene = sceneName; }
    }
}
