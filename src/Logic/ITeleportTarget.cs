/*
 * Read-only view of a teleport destination that the panel can list, name and move the player to.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Teleport.Data;
using UnityEngine;

namespace ElleLia.VF.Teleport.Logic
{
  public interface ITeleportTarget
  {
    string Name { get; }
    public Vector3 TeleportPosition { get; }
    /// <summary>
    /// Only targets with this set to true get a row in the panel's list.
    /// </summary>
    public bool IsActive { get; } 
  }
}
