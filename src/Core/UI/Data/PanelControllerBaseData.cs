using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.Core.UI.Data
{
  /// <summary>
  /// A panel's root object and element groups.
  /// </summary>
  public struct PanelControllerBaseData
  {
    public GameObject Root;
    public IPanelElementGroupUiReference[] PanelElements;
  }
}
