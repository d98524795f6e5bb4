// Stand-in for Unity: objects, components, frames run by SendMessage, keys.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        /// <summary>
        /// Only a null reference is false here, while in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object obj) => !(obj is null);
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// worldPositionStays is ignored and the old parent keeps the child, unlike Unity, which
        /// moves the child away from its former parent.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays) => parent.children.Add(this);
    }

    public class RectTransform : Transform { public Vector2 anchorMin, anchorMax, anchoredPosition, sizeDelta; }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public class GameObject : Object {
        private readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            transform = component as Transform ?? transform;
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() where T : Component => !activeSelf ? null
            : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c);

        /// <summary>
        /// A component without the method is skipped silently, while Unity's SendMessage reports an
        /// error when no receiver exists.
        /// </summary>
        public void SendMessage(string methodName) => components.ToList().ForEach(c => Call(c, methodName));

        private static void Call(Component component, string methodName) => component.GetType()
            .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
    }

    public static class Time { public static float time; }

    public enum KeyCode { F8 }

    public static class Input {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }
}

namespace UnityEngine.UI {
    public class Graphic : MonoBehaviour { }
}
