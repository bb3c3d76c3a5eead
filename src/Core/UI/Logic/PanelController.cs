using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.UI.Data;
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
  /// <summary>
  /// Base of every panel: runs the matching hook, then shows or hides its root.
  /// </summary>
  public abstract class PanelController
  {
    protected PanelControllerBaseData PanelReferences;

    protected PanelController(ref PanelControllerBaseData p_baseData)
    {
      PanelReferences = p_baseData;
    }

    public bool IsActive => PanelReferences.Root.activeSelf;

    public virtual void OnStart() { }
    public virtual void OnUpdate() { }
    public virtual void PreActivationLogic() { }
    public virtual void PreDeactivationLogic() { }

    // No panel animates, so p_instant changes nothing.
    public virtual void ShowHidePanel(bool p_show, bool p_instant = false)
    {
      if (p_show)
      {
        PreActivationLogic();
      }
      else
      {
        PreDeactivationLogic();
      }
      PanelReferences.Root.SetActive(p_show);
    }

    public static void SetCursorAvailability(bool p_available) => Cursor.visible = p_available;
  }

  public interface IPanelElementGroupUiReference
  {
    Transform Transform { get; }
    T GetReference<T>(string p_name);
    GameObject AddRuntimeElement();
    void DestroyAllRuntimeElements();
  }

  /// <summary>
  /// A panel's element group: named children, and runtime ones made from its prefab.
  /// </summary>
  public class PanelElementGroupUiReference : IPanelElementGroupUiReference
  {
    public Transform Transform { get; set; }
    public GameObject Prefab { get; set; }
    public T GetReference<T>(string p_name) => Transform.Find(p_name).GetComponent<T>();
    public GameObject AddRuntimeElement() => Object.Instantiate(Prefab, Transform);

    public void DestroyAllRuntimeElements()
    {
      for (int i = Transform.childCount - 1; i >= 0; i--)
      {
        Object.Destroy(Transform.GetChild(i).gameObject);
      }
    }
  }

  public interface IUiSceneManager
  {
    T GetPanel<T>(string p_name);
    IEnumerable<PanelController> GetActivePanels();
  }

  /// <summary>
  /// The scene's panels, started once all exist and all updated every frame.
  /// </summary>
  public class UiSceneManager : IUiSceneManager
  {
    public List<PanelController> Panels { get; } = new();

    // Callers pass an empty name: the panel of type T.
    public T GetPanel<T>(string p_name) => Panels.OfType<T>().First();
    public IEnumerable<PanelController> GetActivePanels() => Panels.Where(p_panel => p_panel.IsActive);
    public void Start() => Panels.ForEach(p_panel => p_panel.OnStart());
    public void Update() => Panels.ForEach(p_panel => p_panel.OnUpdate());
  }
}
