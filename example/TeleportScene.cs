/*
 * Builds the teleport panel's scene from plain objects: it resets static state, registers the
 * input, UI and player managers, adds three targets, assembles panel roots and element groups,
 * then starts every panel. Open and Run drive it afterwards, with Run standing in for the frame
 * loop.
 */
using System.Linq;
using System.Reflection;
using DG.Tweening;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Teleport.Data;
using ElleLia.VF.Teleport.Logic;
using ElleLia.VF.UI.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

/// <summary>
/// The teleport panel's scene as loading builds it, with the engine's frames.
/// </summary>
public class TeleportScene
{
  public InputSceneManager Input = new();
  public UiSceneManager Ui = new();
  public TeleportPlayerManager Teleport = new();
  public GameObject Player = new("player");
  public Transform List = new GameObject("list").transform;
  public GameObject Cooldown = new("cooldown");
  public HUDPanelController Hud;
  public PlayerPanelsUIController PlayerPanels;
  public TeleportPanelController Panel;
  public Button Confirm;
  public Button Cancel;
  public TextMeshProUGUI Timer;

  public TeleportScene()
  {
    // The container and the tweens are static, so clearing them keeps elements and fades from an
    // earlier scene out of this one.
    SceneContainer.Clear();
    DOTween.KillAll();
    Cursor.visible = false;
    Camera.main = new GameObject("camera").AddComponent<Camera>();
    SceneContainer.AddElement(Input);
    SceneContainer.AddElement(Ui);
    SceneContainer.Project.Player.AddElement(Teleport);
    SceneContainer.Project.Player.AddElement(Player.AddComponent<MovementPlayerManager>());
    // Old Mill is inactive, and the tests expect only Harbour and Summit to be listed.
    Teleport.TeleportTargets.AddRange([Target("Harbour", new(10, 0, 5), true),
      Target("Old Mill", new(-4, 2, 30), false), Target("Summit", new(0, 80, -12), true)]);

    // The HUD root starts shown and the player panels hidden. Reusing data is fine because the
    // base constructor copies the struct into PanelReferences.
    PanelControllerBaseData data = Data(true);
    Ui.Panels.Add(Hud = new HUDPanelController(ref data));
    data = Data(false);
    Ui.Panels.Add(PlayerPanels = new PlayerPanelsUIController(ref data));

    GameObject entry = new("entry");
    TeleportTargetUiRef uiRef = entry.AddComponent<TeleportTargetUiRef>();
    // The engine sets a prefab's private serialized fields when it loads it.
    Serialize(uiRef, "_name", entry.AddComponent<TextMeshProUGUI>());
    Serialize(uiRef, "_button", entry.AddComponent<Button>());
    Serialize(uiRef, "_selectedImage", Child<Image>(entry, "selected"));
    GameObject popup = new("popup");
    // Children get names because groups hand them out through GetReference, which looks up a
    // direct child by name.
    Child<TextMeshProUGUI>(popup, "button_confirm_text");
    Confirm = Child<Button>(popup, "button_confirm");
    Cancel = Child<Button>(popup, "button_cancel");
    GameObject fader = new("fader_group");
    Child<CanvasGroup>(fader, "fader");
    Timer = Child<TextMeshProUGUI>(Cooldown, "timer_text");

    // The panel starts hidden, and its groups come in this order: an empty first slot, the entry
    // list with its prefab, the popup, the fader and the cooldown.
    data = Data(false, null, new PanelElementGroupUiReference { Transform = List, Prefab = entry },
      Group(popup), Group(fader), Group(Cooldown));
    Ui.Panels.Add(Panel = new TeleportPanelController(ref data, new LocalizedString("Cooldown"), 90f, new TeleportPanelSFXCollection()));
    // Started only once every panel is added, so GetPanel, which throws when no panel of that type
    // exists, finds any of them.
    Ui.Start();
  }

  public TeleportTargetUiRef[] Entries =>
    Enumerable.Range(0, List.childCount).Select(p_i => List.GetChild(p_i).GetComponent<TeleportTargetUiRef>()).ToArray();

  /// <summary>
  /// ElementAtOrDefault gives null for -1 or an index past the end, so the default only raises the
  /// request; either way one frame then runs.
  /// </summary>
  public void Open(int p_select = -1)
  {
    Teleport.RequestTeleport();
    Entries.ElementAtOrDefault(p_select)?.Button.Press();
    Run();
  }

  public void Run(float p_seconds = 0.1f)
  {
    // Panels update before tweens advance by the same 0.1 s; with float sums, Run(1f) takes about
    // ten steps.
    for (float time = 0; time < p_seconds; time += 0.1f)
    {
      Time.unscaledDeltaTime = 0.1f;
      Ui.Update();
      DOTween.ManualUpdate(0.1f);
    }
  }

  private static TeleportTargetData Target(string p_name, Vector3 p_position, bool p_active) =>
    new() { Name = new LocalizedString(p_name), TeleportPosition = p_position, IsActive = p_active };

  private static PanelControllerBaseData Data(bool p_active, params IPanelElementGroupUiReference[] p_elements)
  {
    GameObject root = new("panel");
    root.SetActive(p_active);
    return new PanelControllerBaseData { Root = root, PanelElements = p_elements };
  }

  private static IPanelElementGroupUiReference Group(GameObject p_group) => new PanelElementGroupUiReference { Transform = p_group.transform };

  private static T Child<T>(GameObject p_parent, string p_name) where T : Component
  {
    GameObject child = new(p_name);
    child.transform.SetParent(p_parent.transform);
    return child.AddComponent<T>();
  }

  private static void Serialize(object p_target, string p_field, object p_value) =>
    p_target.GetType().GetField(p_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(p_target, p_value);
}
