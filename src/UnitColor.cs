/*
 * Tints the sibling Image with a palette unit color on Awake and on inspector edits.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[ExecuteInEditMode]
public class UnitColor : MonoBehaviour
{
    [SerializeField]
    private Palette.Unit _color;

    private Image _image;
    
    private void Awake()
    {
        _image = GetComponent<Image>();
        _image.color = Palette.GetColor(_color);
    }

    private void OnValidate()
    {
        // OnValidate can run before Awake, so the Image is fetched here if it is still missing.
        if (_image == null)
        {
            _image = GetComponent<Image>();
        }
        
        _image.color = Palette.GetColor(_color);
    }
}
