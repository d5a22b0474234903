// Stand-in for the Unity engine.
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        public static implicit operator bool(Object o) => o is not null;
    }

    public class ScriptableObject : Object { }

    public class MonoBehaviour : Object { }

    public class GameObject : Object {
        public T AddComponent<T>() where T : MonoBehaviour, new() {
            var component = new T();
            // Throws when T lacks a non-public Awake, whereas Unity just skips the call.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
            return component;
        }
    }

    public static class Random {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }
}

namespace UnityEngine.Networking {
    public static class NetworkServer { public static bool active; }

    public struct NetworkInstanceId { }
}
