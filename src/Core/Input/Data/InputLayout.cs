using System;

namespace ElleLia.Core.Input.Data
{
  public enum InputLayout
  {
    Menu
  }

  /// <summary>
  /// An input action and its handlers.
  /// </summary>
  public class InputAction
  {
    public event Action OnPerformed;
    public void Perform() => OnPerformed?.Invoke();
  }

  /// <summary>
  /// The actions of the UI layout.
  /// </summary>
  public class UiInputLayout
  {
    public InputAction ClosePanel { get; } = new();
  }
}
