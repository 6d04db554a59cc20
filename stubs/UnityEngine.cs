// Stand-in for Unity 4's UnityEngine, which cannot run here: not Unity, only the members that src/ calls.
// A scene is the list of live GameObjects. The host (example/Scenes.cs) sets Screen, Time, Input and Event,
// and calls the scripts' Awake, Start, Update, FixedUpdate and OnGUI with SendMessage, as Unity does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
    public string name;

    public static Object Instantiate (Object original) {
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.name += "(Clone)";
        copy.components = copy.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        GameObject.scene.Add(copy);
        return copy;
    }

    public static void DestroyObject (Object obj) {
        // Removes the object and everything under it at once, unlike Unity, which destroys at the
        // end of the frame.
        GameObject.scene.RemoveAll(g => g.transform.IsChildOf(((GameObject)obj).transform));
    }
}

public class GameObject : Object {
    public static List<GameObject> scene = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true;

    public GameObject (string name) {
        this.name = name;
        AddComponent<Transform>();
        scene.Add(this);
    }

    public Transform transform { get { return GetComponent<Transform>(); } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }

    public T AddComponent<T> () where T : Component, new() {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T> () where T : Component {
        return components.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// Only sets the flag: unlike Unity, an inactive object here still gets messages and raycast
    /// hits and is still found by GameObject.Find.
    /// </summary>
    public void SetActive (bool value) { activeSelf = value; }

    public void SendMessage (string methodName) {
        foreach (Component c in components.ToArray())
            c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
    }

    // "a/b/c" finds c under b under a
    public static GameObject Find (string name) {
        return scene.FirstOrDefault(g => ("/" + g.transform.Path()).EndsWith("/" + name));
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }
    public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
    public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
}

public class MonoBehaviour : Component { }

public class Transform : Component {
    /// <summary>
    /// Positions and angles are stored apart from the parent here, so moving or turning a parent
    /// moves no child, unlike Unity.
    /// </summary>
    public Vector3 position, localScale = new Vector3(1, 1, 1), eulerAngles;
    public Transform parent;

    public void Rotate (float x, float y, float z) {
        eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
    }

    public bool IsChildOf (Transform ancestor) {
        return this == ancestor || parent != null && parent.IsChildOf(ancestor);
    }

    internal string Path () {
        return (parent == null ? "" : parent.Path() + "/") + gameObject.name;
    }

    public T[] GetComponentsInChildren<T> () where T : Component {
        return GameObject.scene.Where(g => g.transform.IsChildOf(this)).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    }
}

public class Camera : Component {
    public float orthographicSize = 5;

    public Ray ScreenPointToRay (Vector2 point) {
        float unit = 2 * orthographicSize / Screen.height;
        Vector3 p = transform.position;
        return new Ray { origin = new Vector3(p.x + (point.x - Screen.width / 2f) * unit, p.y + (point.y - Screen.height / 2f) * unit, p.z) };
    }
}

public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Collider collider; }
public class Collider : Component { }

public static class Physics {
    // The first live collider whose x/y square holds the ray, skipping layer 2 (Ignore Raycast).
    public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
        // Unlike Unity, which returns the nearest hit, the order here is that of the scene list,
        // and depth and rotation play no part.
        hitInfo = new RaycastHit { collider = GameObject.scene.Where(g => g.layer != 2
            && Math.Abs(ray.origin.x - g.transform.position.x) <= g.transform.localScale.x / 2
            && Math.Abs(ray.origin.y - g.transform.position.y) <= g.transform.localScale.y / 2)
            .Select(g => g.GetComponent<Collider>()).FirstOrDefault(c => c != null) };
        return hitInfo.collider != null;
    }
}

public class Renderer : Component { public Material material = new Material(); }
public class Material : Object { public Texture2D mainTexture; public Vector2 mainTextureOffset; }
public class Texture2D : Object { }
public class Sprite : Object { }
public class SpriteRenderer : Component { public Sprite sprite; }
public class TextMesh : Component { public string text; }
public class AudioClip : Object { }
/// <summary>
/// PlayOneShot plays nothing here, unlike Unity.
/// </summary>
public class AudioSource : Component { public void PlayOneShot (AudioClip clip) { } }

public static class Resources {
    // From the Resources folder beside the program: path.png is a Texture2D, path.wav an AudioClip.
    public static Object Load (string path) {
        string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
        // Only the file's existence is checked; the asset returned is empty apart from its name,
        // unlike Unity, which loads the data.
        Object asset = File.Exists(file + ".png") ? new Texture2D() : File.Exists(file + ".wav") ? new AudioClip() : null;
        if (asset != null) asset.name = System.IO.Path.GetFileName(path);
        return asset;
    }
}

public static class Application { public static string persistentDataPath = "."; }
public static class Time { public static float deltaTime, fixedDeltaTime; }
public static class Screen { public static int width, height; }
public static class Debug { public static void Log (object message) { Console.WriteLine(message); } }

public enum TouchPhase { Began, Moved }
public struct Touch { public Vector2 position, deltaPosition; public TouchPhase phase; }

public static class Input {
    public static Touch[] touches = new Touch[0];
    public static bool mouseButtonDown;
    public static int touchCount { get { return touches.Length; } }
    public static Touch GetTouch (int index) { return touches[index]; }
    public static bool GetMouseButtonDown (int button) { return mouseButtonDown; }
}

public struct Vector2 {
    public float x, y;
    public Vector2 (float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

public struct Color {
    public float r, g, b;
    public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    public static readonly Color white = new Color(1, 1, 1);
}

public struct Rect {
    public float x, y, width, height;
    public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
}

public class Event { public static Event current = new Event(); public Vector2 mousePosition; }
public static class GUI { public static GUISkin skin; }
public class GUISkin : Object { public GUIStyle label = new GUIStyle(), box = new GUIStyle(); }
public class GUIStyle { public int fontSize; public GUIStyleState normal = new GUIStyleState(); }
public class GUIStyleState { public Color textColor; }
public class GUILayoutOption { }

// Stacks each label under the last one in the area, one fontSize high, moved up by the scroll position.
public static class GUILayout {
    static Rect area;
    static float top;
    public static void BeginArea (Rect screenRect, GUIStyle style) { area = screenRect; top = area.y; }
    public static Vector2 BeginScrollView (Vector2 scrollPosition, bool horizontal, bool vertical) { top -= scrollPosition.y; return scrollPosition; }
    public static void BeginVertical () { }
    public static void Label (string text, GUIStyle style, params GUILayoutOption[] options) {
        GUILayoutUtility.lastRect = new Rect(area.x, top, area.width, style.fontSize);
        top += style.fontSize;
    }
    public static GUILayoutOption ExpandWidth (bool expand) { return new GUILayoutOption(); }
    public static void EndVertical () { }
    public static void EndScrollView () { }
    public static void EndArea () { }
}

public static class GUILayoutUtility {
    internal static Rect lastRect;
    public static Rect GetLastRect () { return lastRect; }
}

}
