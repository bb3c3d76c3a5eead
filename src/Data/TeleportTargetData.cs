using System;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Teleport.Data
{
  /// <summary>
  /// Serialized data for one teleport target: an identifier, a localized name and the destination
  /// position.
  /// </summary>
  [Serializable]
  public class TeleportTargetData
  {
    [SerializeField]
    public Guid Guid;
    
    [SerializeField]
    public LocalizedString Name;
    
    [SerializeField]
    public Vector3 TeleportPosition;
  }
}
