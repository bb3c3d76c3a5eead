/*
 * Serializable data for a teleport item that adds nothing to its UsableData base.
 */
using System;
using ElleLia.VF.Items.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Teleport.Data
{
  [Serializable]
  public class TeleportItemData : UsableData
  {
  }
}
