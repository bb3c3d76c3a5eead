using System;
using System.Collections.Generic;

namespace ElleLia.VF.Teleport.Logic
{
  /// <summary>
  /// The player's teleport targets; using a teleport item requests a teleport.
  /// </summary>
  public class TeleportPlayerManager
  {
    public List<ITeleportTarget> TeleportTargets { get; } = new();
    public event Action OnRequestTeleport;
    public void RequestTeleport() => OnRequestTeleport?.Invoke();
  }
}
