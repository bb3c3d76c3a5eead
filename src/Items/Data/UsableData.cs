using System;

namespace ElleLia.VF.Items.Data
{
  /// <summary>
  /// Base of usable items' data.
  /// </summary>
  [Serializable]
  public class UsableData
  {
  }
}
