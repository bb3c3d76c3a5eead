/*
 * Holds a scene's input switches: layouts disabled through a set, a global input flag, and the UI
 * layout whose ClosePanel action OnEscape performs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Input.Data;

namespace ElleLia.Core.Input.Logic
{
  public interface IInputSceneManager
  {
    UiInputLayout UiInputLayout { get; }
    event Func<bool> EnableUiInput;
    void DisableLayout(InputLayout p_layout);
    void EnableLayout(InputLayout p_layout);
    void DisableInput();
    void EnableInput();
  }

  /// <summary>
  /// Turns input and its layouts on and off; UI input is on while an EnableUiInput handler says so.
  /// </summary>
  public class InputSceneManager : IInputSceneManager
  {
    /// <summary>
    /// A set, so disabling a layout twice still takes only one EnableLayout to restore it.
    /// </summary>
    private HashSet<InputLayout> _disabledLayouts = new();
    private bool _inputEnabled = true;

    public UiInputLayout UiInputLayout { get; } = new();
    public event Func<bool> EnableUiInput;

    public void DisableLayout(InputLayout p_layout) => _disabledLayouts.Add(p_layout);
    public void EnableLayout(InputLayout p_layout) => _disabledLayouts.Remove(p_layout);
    public bool IsLayoutEnabled(InputLayout p_layout) => !_disabledLayouts.Contains(p_layout);
    public void DisableInput() => _inputEnabled = false;
    public void EnableInput() => _inputEnabled = true;

    public void OnEscape()
    {
      // Performs ClosePanel only when input is on and some EnableUiInput handler returns true. Any
      // stops at the first true, and with no handlers the null result is not true.
      if (_inputEnabled && EnableUiInput?.GetInvocationList().Any(p_handler => ((Func<bool>)p_handler)()) == true)
      {
        UiInputLayout.ClosePanel.Perform();
      }
    }
  }
}
