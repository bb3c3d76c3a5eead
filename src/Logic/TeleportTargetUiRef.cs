/*
 * Inspector-assigned references for one teleport list row: its name label, its click button and
 * the image shown while the row is selected.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Teleport.Logic
{
  public class TeleportTargetUiRef : MonoBehaviour
  {
    [SerializeField]
    private TextMeshProUGUI _name;
    
    [SerializeField]
    private Button _button;

    [SerializeField]
    private Image _selectedImage;
    
    public TextMeshProUGUI Name => _name;
    public Button Button => _button;
    public Image SelectedImage => _selectedImage;
  }
}
