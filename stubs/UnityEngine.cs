// Stand-in for the Unity engine: only the members that the scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Ignores position and rotation, unlike Unity, which places the copy there. The copy's
        /// components also get no Awake here, whereas Unity runs Awake on an active clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original,Vector3 position,Quaternion rotation,Transform parent) {
            GameObject copy=original.Copy();
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy(GameObject owner) {
            Component copy=(Component)MemberwiseClone();
            copy.gameObject=owner;
            return copy;
        }
        internal void Call(string method) => GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)?.Invoke(this,null);
    }

    public class MonoBehaviour : Component {}

    public class GameObject : Object
    {
        List<Component> components=new();
        public Transform transform;
        public bool activeSelf=true;
        public GameObject(string name) {
            this.name=name;
            transform=AddComponent<RectTransform>();
        }
        public T AddComponent<T>() where T : Component, new() {
            T component=new T{gameObject=this,name=name};
            components.Add(component);
            component.Call("Awake");
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf=value;
        public void SendMessage(string method) => components.ToList().ForEach(c=>c.Call(method));
        internal GameObject Copy() {
            GameObject copy=new GameObject(name){activeSelf=activeSelf};
            copy.components.AddRange(components.Where(c=>!(c is Transform)).Select(c=>c.Copy(copy)));
            for(int i=0;i<transform.childCount;i++){
                transform.GetChild(i).gameObject.Copy().transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field, so moving a parent leaves its children where they are, unlike
        /// Unity.
        /// </summary>
        public Vector3 position;
        List<Transform> children=new();
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only appends to the new parent's list, so the old parent keeps the child and a null
        /// parent throws. Unity moves the child and treats null as the scene root.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    public class RectTransform : Transform { public Vector2 anchoredPosition; }

    public struct Vector2
    {
        public float x,y;
        public Vector2(float x,float y) { this.x=x; this.y=y; }
        public static float Distance(Vector2 a,Vector2 b) => MathF.Sqrt((a.x-b.x)*(a.x-b.x)+(a.y-b.y)*(a.y-b.y));
        public static Vector2 Lerp(Vector2 a,Vector2 b,float t) => new Vector2(a.x+(b.x-a.x)*Math.Clamp(t,0,1),a.y+(b.y-a.y)*Math.Clamp(t,0,1));
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x,v.y);
    }

    public struct Vector3
    {
        public float x,y,z;
        public static readonly Vector3 zero;
        public Vector3(float x,float y,float z) { this.x=x; this.y=y; this.z=z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion { public static readonly Quaternion identity; }

    public struct Color { public float r,g,b,a; public static readonly Color green=new Color{g=1,a=1}; }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static float Abs(float f) => MathF.Abs(f);
    }

    // Set by whatever plays the player's hand.
    public static class Input
    {
        public static bool mouseDown,mouseUp;
        public static Vector3 mousePosition;
        /// <summary>
        /// Ignores which button is asked for.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => mouseDown;
        public static bool GetMouseButtonUp(int button) => mouseUp;
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static Dictionary<string,int> ints=new();
        public static int GetInt(string key,int defaultValue=0) => ints.GetValueOrDefault(key,defaultValue);
        public static void SetInt(string key,int value) => ints[key]=value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public class Sprite : Object {}
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class AudioClip : Object {}
    public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Console.WriteLine("plays "+clip.name); }
    public class SerializeField : Attribute {}
    public class Tooltip : Attribute { public Tooltip(string tooltip) {} }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Image : Component { public Sprite sprite; public Color color; }
    public class Button : Component { public ButtonClickedEvent onClick; }

    // A struct, so that a copied Button keeps click listeners of its own.
    public struct ButtonClickedEvent
    {
        Action calls;
        public void AddListener(Action call) => calls+=call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { public static void LoadScene(string sceneName) => Console.WriteLine("loads scene "+sceneName); }
}
