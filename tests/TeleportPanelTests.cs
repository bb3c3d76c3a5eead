/*
 * Checks the teleport panel through the scene it inherits. xUnit makes a new instance per test, so
 * each fact starts from a freshly built scene. The facts cover listing, selection marks, fades and
 * the move, the cooldown, closing by cancel or escape, what an open panel holds, and container
 * lookups.
 */
using System;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The panel's jobs; one class, as the engine's state is static.
/// </summary>
public class TeleportPanelTests : TeleportScene
{
  [Fact]
  public void RequestOpensPanelListingActiveTargets()
  {
    Open();
    Assert.True(Panel.IsActive);
    Assert.Equal(new[] { "Harbour", "Summit" }, Entries.Select(p_entry => p_entry.Name.text));
  }

  [Fact]
  public void SelectingMarksThatEntryAloneAndConfirmNeedsIt()
  {
    Open();
    Assert.False(Confirm.interactable);
    Open(1);
    // Pressing the first entry after the second should move the mark rather than add one.
    Entries.First().Button.Press();
    Run();
    Assert.Equal(new[] { true, false }, Entries.Select(p_entry => p_entry.SelectedImage.gameObject.activeSelf));
    Assert.True(Confirm.interactable);
  }

  [Fact]
  public void ConfirmMovesPlayerBetweenFadesThenShowsHudAndCloses()
  {
    PlayerPanels.ShowHidePanel(true);
    Open(1);
    Confirm.Press();
    // One second in, the HUD and player panels are expected hidden and the player unmoved. After
    // three more seconds the player should stand at Summit, the second listed target.
    Run(1f);
    Assert.False(Hud.IsActive || PlayerPanels.IsActive);
    Assert.Equal(default, Player.transform.position);
    Run(3f);
    Assert.Equal(new Vector3(0, 80, -12), Player.transform.position);
    Assert.True(Hud.IsActive && !Panel.IsActive);
  }

  [Fact]
  public void CooldownCountsWhileClosedAndHoldsConfirmBack()
  {
    Open(0);
    Confirm.Press();
    Run(33.6f);
    Open(0);
    Assert.Equal("Cooldown 00:56", Timer.text);
    Assert.False(Confirm.interactable);
    Run(57f);
    Assert.True(Confirm.interactable && !Cooldown.activeSelf);
  }

  [Fact]
  public void CancelAndEscapeCloseButEscapeWaitsForInputAfterTheFades()
  {
    Open();
    Cancel.Press();
    Assert.False(Panel.IsActive);
    Open(0);
    Confirm.Press();
    // Escape straight after confirm is expected to be ignored. After four seconds of frames it
    // closes the reopened panel.
    Input.OnEscape();
    Assert.True(Panel.IsActive);
    Run(4f);
    Open();
    Input.OnEscape();
    Assert.False(Panel.IsActive);
  }

  [Fact]
  public void OpenPanelHoldsMenuLayoutPlayerPanelsAndCursorUntilClosed()
  {
    PlayerPanels.ShowHidePanel(true);
    // Opening twice must leave one handler, which closing removes.
    Open();
    Open();
    PlayerPanels.ShowHidePanel(false);
    Assert.True(PlayerPanels.IsActive && Cursor.visible);
    Assert.False(Input.IsLayoutEnabled(InputLayout.Menu));
    Cancel.Press();
    Assert.True(Input.IsLayoutEnabled(InputLayout.Menu) && Cursor.visible);
    PlayerPanels.ShowHidePanel(false);
    Open();
    Cancel.Press();
    Assert.False(PlayerPanels.IsActive || Cursor.visible);
  }

  [Fact]
  public void SceneContainerThrowsOnlyForMissingRequiredElements()
  {
    // Neither container holds a string, so the optional scene lookup yields null and the required
    // Project.Player lookup throws.
    Assert.Null(SceneContainer.GetElement<string>(false));
    Assert.Throws<InvalidOperationException>(() => SceneContainer.Project.Player.GetElement<string>(true));
  }
}
