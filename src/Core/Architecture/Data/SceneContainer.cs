using System;
using System.Collections.Generic;
using System.Linq;

namespace ElleLia.Core.Architecture.Data
{
  /// <summary>
  /// Objects that code looks up by type.
  /// </summary>
  public class ElementContainer
  {
    private List<object> _elements = new();

    public void AddElement(object p_element) => _elements.Add(p_element);

    public T GetElement<T>(bool p_required)
    {
      T element = _elements.OfType<T>().FirstOrDefault();
      if (element == null && p_required)
      {
        throw new InvalidOperationException($"Missing required element {typeof(T).Name}");
      }
      return element;
    }
  }

  /// <summary>
  /// The scene's elements and, under Project, the project's; a new scene clears both.
  /// </summary>
  public static class SceneContainer
  {
    private static ElementContainer _scene = new();

    public static void Clear()
    {
      _scene = new();
      Project.Player = new();
    }

    public static void AddElement(object p_element) => _scene.AddElement(p_element);
    public static T GetElement<T>(bool p_required) => _scene.GetElement<T>(p_required);

    /// <summary>
    /// The project's elements.
    /// </summary>
    public static class Project
    {
      public static ElementContainer Player { get; internal set; } = new();
    }
  }
}
