/*
 * Drives the teleport panel, which opens when TeleportPlayerManager raises OnRequestTeleport,
 * lists the active targets as buttons and lets the player select and confirm one. Confirming hides
 * the other active panels, disables input, fades a canvas group to opaque, moves the player's feet
 * to the target, fades back, re-enables input, shows the HUD and closes the panel. Each teleport
 * starts a cooldown, counted in unscaled time even while the panel is closed, that disables
 * confirm and shows a minutes:seconds countdown. While open, the panel turns off the menu input
 * layout and stops the player panels from closing.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.UI.Presentation;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization;

namespace ElleLia.VF.Teleport.Logic
{
  /// <summary>
  /// Wwise events posted on the main camera's game object; each is null-checked before posting, so
  /// any of them may be left unset.
  /// </summary>
  [Serializable]
  public class TeleportPanelSFXCollection
  {
    public AK.Wwise.Event TeleportButtonSFX;
    public AK.Wwise.Event CancelButtonSFX;
    public AK.Wwise.Event SelectButtonSFX;
  }

  public class TeleportPanelController : PanelController
  {
    private LocalizedString _localizedCooldownText;
    private float _usageCooldownTime;
    private TeleportPanelSFXCollection _sfxCollection;


    private Camera _currentCamera;
    private IInputSceneManager _inputSceneManager;
    private IUiSceneManager _uiSceneManager;
    private IPanelElementGroupUiReference _listElement;
    private IPanelElementGroupUiReference _popupElement;

    private IPanelElementGroupUiReference _cooldownElement;

    private HUDPanelController _hudPanel;
    private PlayerPanelsUIController _playerPanels;

    /// <summary>
    /// Localized prefix for the countdown, resolved again on each activation.
    /// </summary>
    private string _cooldownText;
    private TextMeshProUGUI _cooldownTimerText;

    private TeleportPlayerManager _teleportPlayerManager;
    private CanvasGroup _fader;

    private Button _confirmButton;
    private TextMeshProUGUI _confirmButtonText;
    private Button _cancelButton;

    private ITeleportTarget _selectedTeleportTarget;
    /// <summary>
    /// The selected row is kept so its highlight can be turned off when another row is picked.
    /// </summary>
    private TeleportTargetUiRef _selectedTargetRef;

    /// <summary>
    /// Seconds left before teleporting is allowed again; zero means ready.
    /// </summary>
    private float _cooldownTimer = 0f;

    /// <summary>
    /// Resolves scene services and subscribes to the close-panel input once, for the panel's whole
    /// lifetime, and registers a predicate with EnableUiInput that reports whether this panel is
    /// active.
    /// </summary>
    public TeleportPanelController(ref PanelControllerBaseData p_baseData, LocalizedString p_localizedCooldownText,
      float p_usageCooldownTime, TeleportPanelSFXCollection p_sfxCollection) : base(ref p_baseData)
    {
      _localizedCooldownText = p_localizedCooldownText;
      _usageCooldownTime = p_usageCooldownTime;
      _sfxCollection = p_sfxCollection;

      _currentCamera = Camera.main;
      _inputSceneManager = SceneContainer.GetElement<IInputSceneManager>(true);
      _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed += EscapeHandler;
      _inputSceneManager.EnableUiInput += () => { return IsActive; };
      _uiSceneManager = SceneContainer.GetElement<IUiSceneManager>(true);
      _hudPanel = _uiSceneManager.GetPanel<HUDPanelController>("");

      _playerPanels = _uiSceneManager.GetPanel<PlayerPanelsUIController>("");
    }

    /// <summary>
    /// Wiring expects PanelElements 1 to 4 to be the list, the popup, the fader holder and the
    /// cooldown display; the popup's confirm and cancel listeners are attached once here.
    /// </summary>
    public override void OnStart()
    {
      _teleportPlayerManager = SceneContainer.Project.Player.GetElement<TeleportPlayerManager>(true);
      _teleportPlayerManager.OnRequestTeleport += RequestTeleportHandler;

      _listElement = PanelReferences.PanelElements[1];
      _popupElement = PanelReferences.PanelElements[2];
      _confirmButtonText = PanelReferences.PanelElements[2].GetReference<TextMeshProUGUI>("button_confirm_text");
      _confirmButton = PanelReferences.PanelElements[2].GetReference<Button>("button_confirm");
      _cancelButton = PanelReferences.PanelElements[2].GetReference<Button>("button_cancel");

      _fader = PanelReferences.PanelElements[3].GetReference<CanvasGroup>("fader");

      _cooldownElement = PanelReferences.PanelElements[4];
      _cooldownTimerText = PanelReferences.PanelElements[4].GetReference<TextMeshProUGUI>("timer_text");

      _confirmButton.onClick.AddListener(ConfirmButtonHandler);
      _cancelButton.onClick.AddListener(CancelButtonHandler);
    }

    /// <summary>
    /// Clears the selection so confirm starts disabled, rebuilds the list from the currently active
    /// targets, makes the fader transparent and shows the popup again, since a teleport hid it.
    /// </summary>
    public override void PreActivationLogic()
    {
      _selectedTeleportTarget = null;
      RefreshTargetsList();
      _fader.alpha = 0;
      _popupElement.Transform.gameObject.SetActive(true);
      _cooldownText = _localizedCooldownText.GetLocalizedString();

      _inputSceneManager.DisableLayout(InputLayout.Menu);

      // Removing before adding keeps the veto from being registered twice when the panel is
      // reopened.
      _playerPanels.OnCanBeClosed -= CanClosePlayerPanels;
      _playerPanels.OnCanBeClosed += CanClosePlayerPanels;

      PanelController.SetCursorAvailability(true);
      RefreshTargetsList();
    }

    /// <summary>
    /// The cursor is hidden only if the player panels are not still open and need it.
    /// </summary>
    public override void PreDeactivationLogic()
    {
      base.PreDeactivationLogic();
      
      _inputSceneManager.EnableLayout(InputLayout.Menu);
      
      _playerPanels.OnCanBeClosed -= CanClosePlayerPanels;

      if (!_playerPanels.IsActive)
      {
        PanelController.SetCursorAvailability(false);
      }
    }

    public override void OnUpdate()
    {
      // Counting down before the IsActive check lets the cooldown elapse while the panel is
      // closed, and unscaled time keeps it running when the time scale is zero.
      if (_cooldownTimer > 0)
      {
        _cooldownTimer -= Time.unscaledDeltaTime;
        _cooldownTimer = Mathf.Max(_cooldownTimer, 0f);
      }
      
      if (!IsActive)
      {
        return;
      }

      if (_cooldownTimer > 0f)
      {
        _cooldownElement.Transform.gameObject.SetActive(true);
        
        // Example: 125.4 s rounds to 125, so 125 / 60 = 2 and 125 % 60 = 5, shown as 02:05.
        int cooldownMinutes = Mathf.RoundToInt(_cooldownTimer) / 60;
        int cooldownSeconds = Mathf.RoundToInt(_cooldownTimer) % 60;
        _cooldownTimerText.SetText($"{_cooldownText} {cooldownMinutes:D2}:{cooldownSeconds:D2}");
      }
      else
      {
        _cooldownElement.Transform.gameObject.SetActive(false);
      }
      
      // Refreshed every frame so the button follows both the timer and the current selection.
      RefreshConfirmButtonAvailability();
    }

    /// <summary>
    /// Destroys the previous rows and adds one row per active target; each click listener captures
    /// its own row and target.
    /// </summary>
    private void RefreshTargetsList()
    {
      _listElement.DestroyAllRuntimeElements();
      foreach (ITeleportTarget target in _teleportPlayerManager.TeleportTargets)
      {
        if (target.IsActive)
        {
          TeleportTargetUiRef uiRef = _listElement.AddRuntimeElement().GetComponent<TeleportTargetUiRef>();
          uiRef.Name.SetText(target.Name);
          uiRef.SelectedImage.gameObject.SetActive(false);
          uiRef.Button.onClick.AddListener(() => TargetSelectedHandler(uiRef, target));
        }
      }
    }

    /// <summary>
    /// Moves the highlight from the previously selected row to this one.
    /// </summary>
    private void TargetSelectedHandler(TeleportTargetUiRef p_uiRef, ITeleportTarget p_target)
    {
      _sfxCollection.SelectButtonSFX?.Post(_currentCamera.gameObject);
      if (_selectedTargetRef != null)
      {
        _selectedTargetRef.SelectedImage.gameObject.SetActive(false);
      }

      _selectedTargetRef = p_uiRef;
      _selectedTeleportTarget = p_target;
      _selectedTargetRef.SelectedImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the cursor, drops the close veto, disables all input and hides every other active
    /// panel, then hides the popup so only the fader shows and fades in over 1.8 s. The cooldown
    /// starts here, not when the move finishes.
    /// </summary>
    private void Teleport()
    {
      PanelController.SetCursorAvailability(false);

      _playerPanels.OnCanBeClosed -= CanClosePlayerPanels;
      _inputSceneManager.DisableInput();
      foreach (PanelController panel in _uiSceneManager.GetActivePanels())
      {
        if (panel != this)
        {
          panel.ShowHidePanel(false, true);
        }
      }

      _popupElement.Transform.gameObject.SetActive(false);
      _sfxCollection.TeleportButtonSFX?.Post(_currentCamera.gameObject);
      _fader.DOFade(1f, 1.8f).OnComplete(TeleportComplete);
      _cooldownTimer = _usageCooldownTime;
      Debug.Log($"Teleporting to {_selectedTeleportTarget.Name}");
    }

    /// <summary>
    /// Runs after the fade-in completes, so the player moves while the screen is hidden; it uses
    /// the target that was selected when confirm was pressed. Input, the HUD and closing wait for
    /// the 1.8 s fade-out to end.
    /// </summary>
    private void TeleportComplete()
    {
      SceneContainer.Project.Player.GetElement<IMovementPlayerManager>(true)
        .SetFootPosition(_selectedTeleportTarget.TeleportPosition);
      _fader.DOFade(0f, 1.8f).OnComplete(() =>
      {
        _inputSceneManager.EnableInput();
        _hudPanel.ShowHidePanel(true);
        ShowHidePanel(false);
      });
    }

    /// <summary>
    /// Closes the panel and keeps the cursor available.
    /// </summary>
    private void CancelButtonHandler()
    {
      _sfxCollection.CancelButtonSFX?.Post(_currentCamera.gameObject);
      PanelController.SetCursorAvailability(true);
      ShowHidePanel(false, false);
    }

    private void ConfirmButtonHandler()
    {
      Teleport();
    }

    /// <summary>
    /// The close-panel input fires even while this panel is closed, so it acts only when the panel
    /// is active.
    /// </summary>
    private void EscapeHandler()
    {
      if (IsActive)
      {
        ShowHidePanel(false, false);
      }
    }

    private void RequestTeleportHandler()
    {
      ShowHidePanel(true);
    }

    /// <summary>
    /// Always vetoes, so the player panels stay open while this panel is open.
    /// </summary>
    private bool CanClosePlayerPanels()
    {
      return false;
    }

    /// <summary>
    /// Confirm works only when a target is selected and the cooldown has run out; otherwise its
    /// label turns grey.
    /// </summary>
    private void RefreshConfirmButtonAvailability()
    {
      _confirmButton.interactable = _selectedTeleportTarget != null && _cooldownTimer <= 0;
      _confirmButtonText.color = _confirmButton.interactable ? Color.white : Color.gray;
    }
  }
}
