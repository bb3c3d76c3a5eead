using UnityEngine;

namespace ElleLia.VF.Movement.Logic
{
  public interface IMovementPlayerManager
  {
    void SetFootPosition(Vector3 p_position);
  }

  /// <summary>
  /// Moves the player's object, whose pivot stands at its feet.
  /// </summary>
  public class MovementPlayerManager : MonoBehaviour, IMovementPlayerManager
  {
    public void SetFootPosition(Vector3 p_position) => gameObject.transform.position = p_position;
  }
}
