using System;
using System.Linq;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;

namespace ElleLia.VF.UI.Presentation
{
  /// <summary>
  /// The in-game HUD.
  /// </summary>
  public class HUDPanelController : PanelController
  {
    public HUDPanelController(ref PanelControllerBaseData p_baseData) : base(ref p_baseData) { }
  }

  /// <summary>
  /// The player's panels; other panels can keep them open through OnCanBeClosed.
  /// </summary>
  public class PlayerPanelsUIController : PanelController
  {
    public PlayerPanelsUIController(ref PanelControllerBaseData p_baseData) : base(ref p_baseData) { }

    public event Func<bool> OnCanBeClosed;

    public override void ShowHidePanel(bool p_show, bool p_instant = false)
    {
      if (p_show || OnCanBeClosed?.GetInvocationList().All(p_handler => ((Func<bool>)p_handler)()) != false)
      {
        base.ShowHidePanel(p_show, p_instant);
      }
    }
  }
}
