/*
 * Serializable teleport destination holding an id, a localized name and a world position, exposed
 * to the panel through ITeleportTarget.
 */
using System;
using ElleLia.VF.Teleport.Logic;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Teleport.Data
{
  [Serializable]
  public class TeleportTargetData : ITeleportTarget
  {
    [SerializeField]
    public Guid Guid;
    
    [SerializeField]
    public LocalizedString Name;
    
    [SerializeField]
    public Vector3 TeleportPosition;

    // Set by the game once the player has unlocked this target.
    public bool IsActive { get; set; }

    /// <summary>
    /// The localized string is resolved on every read of the interface property, so the name
    /// follows the current locale.
    /// </summary>
    string ITeleportTarget.Name => Name.GetLocalizedString();
    Vector3 ITeleportTarget.TeleportPosition => TeleportPosition;
  }
}
