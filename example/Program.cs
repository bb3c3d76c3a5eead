/*
 * Drives one TeleportScene through a scripted session of opening, selecting, confirming, escaping
 * and cancelling. After key steps it prints whether the panel is open and whether the confirm
 * button is interactable.
 */
using System;
using System.Linq;

// Runs the panel's jobs in the example scene and prints what came out.
TeleportScene scene = new();
void Show(string p_step) => Console.WriteLine($"{p_step}: open {scene.Panel.IsActive}, confirm {scene.Confirm.interactable}");

scene.PlayerPanels.ShowHidePanel(true);
scene.Open();
scene.Confirm.Press();
Show("Confirm clicked, listing " + string.Join(", ", scene.Entries.Select(p_entry => p_entry.Name.text)));
// Opens again and presses the second listed entry once the request has run.
scene.Open(1);
scene.PlayerPanels.ShowHidePanel(false);
Show($"Marks {string.Join(", ", scene.Entries.Select(p_entry => p_entry.SelectedImage.gameObject.activeSelf))}, "
  + $"player panels {scene.PlayerPanels.IsActive}");
scene.Confirm.Press();
// Advances about ten 0.1-second frames before escape is pressed.
scene.Run(1f);
scene.Input.OnEscape();
Show("Escape mid-fade");
scene.Run(3f);
Show($"Player at {scene.Player.transform.position}, HUD {scene.Hud.IsActive}");
scene.Open(0);
Show(scene.Timer.text);
scene.Input.OnEscape();
Show("Escape");
scene.Run(90f);
scene.Open(0);
Show("Cooldown over");
scene.Cancel.Press();
Show("Cancel");
