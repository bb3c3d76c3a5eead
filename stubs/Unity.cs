// Stand-in for the Unity engine, its UI, TextMeshPro and Localization: plain objects, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class SerializeField : Attribute { }
  public record struct Vector3(float x, float y, float z);

  public record struct Color(float r, float g, float b) { public static Color white = new(1, 1, 1), gray = new(0.5f, 0.5f, 0.5f); }

  public static class Mathf
  {
    public static float Max(float a, float b) => Math.Max(a, b);
    public static int RoundToInt(float f) => (int)Math.Round(f);
  }

  public static class Time { public static float unscaledDeltaTime { get; set; } }
  public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
  public static class Cursor { public static bool visible { get; set; } }

  public class Object
  {
    public string name;

    // References inside the prefab point to their copies.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
      Dictionary<Object, Object> copies = new();
      GameObject Copy(GameObject source)
      {
        GameObject copy = new(source.name);
        copies[source] = copy;
        foreach (Component component in source.components.Skip(1)) copies[component] = copy.AddComponent(component.GetType());
        for (int i = 0; i < source.transform.childCount; i++) Copy(source.transform.GetChild(i).gameObject).transform.SetParent(copy.transform);
        return copy;
      }
      Copy(original).transform.SetParent(parent);
      // Only private SerializeField fields are copied here. Unity also copies public serializable
      // fields and names the copy with a "(Clone)" suffix, which this stub omits.
      foreach ((Object source, Object target) in copies)
        foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.IsDefined(typeof(SerializeField))))
        {
          object value = field.GetValue(source);
          field.SetValue(target, value is Object o && copies.TryGetValue(o, out Object copy) ? copy : value);
        }
      return (GameObject)copies[original];
    }

    /// <summary>
    /// Here destruction is just unparenting, done at once, and the cast rejects components. Unity
    /// accepts components and destroys the object after the current frame's update, so until then
    /// its childCount still includes it.
    /// </summary>
    public static void Destroy(Object obj) => ((GameObject)obj).transform.SetParent(null);
  }

  public class GameObject : Object
  {
    internal List<Component> components = new();
    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
      Component component = (Component)Activator.CreateInstance(type);
      component.gameObject = this;
      components.Add(component);
      return component;
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
  }

  public class MonoBehaviour : Component { }
  public class CanvasGroup : Component { public float alpha { get; set; } = 1; }
  public class Camera : Component { public static Camera main { get; set; } }

  public class Transform : Component
  {
    private List<Transform> _children = new();
    private Transform _parent;
    public Vector3 position { get; set; }
    public int childCount => _children.Count;
    public Transform GetChild(int index) => _children[index];
    public Transform Find(string n) => _children.Find(c => c.gameObject.name == n);

    public void SetParent(Transform p) { _parent?._children.Remove(this); (_parent = p)?._children.Add(this); }
  }
}

namespace UnityEngine.UI
{
  public class Image : Component { }

  public class Button : Component
  {
    public bool interactable { get; set; } = true;
    public ButtonClickedEvent onClick { get; } = new();

    // The player's click.
    public void Press() { if (interactable) onClick.Invoke(); }
    public class ButtonClickedEvent
    {
      private Action _calls;
      public void AddListener(Action call) => _calls += call;
      public void Invoke() => _calls?.Invoke();
    }
  }
}

namespace UnityEngine.Localization
{
  public class LocalizedString(string text) { public string GetLocalizedString() => text; }
}

namespace TMPro
{
  public class TextMeshProUGUI : UnityEngine.Component
  {
    public string text { get; set; }
    public UnityEngine.Color color { get; set; }
    public void SetText(string sourceText) => text = sourceText;
  }
}
