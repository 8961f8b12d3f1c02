/*
 * Tints whichever of a Text and an Image sit on the same object with the palette battle color in
 * _color; either may be absent, and a missing one is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class BattleColor : MonoBehaviour
{
    [SerializeField]
    private Palette.Battle _color;

    private Text _text;
    private Image _image;

    private void Awake()
    {
        _text = this.GetComponent<Text>();
        if (_text != null)
        {
            _text.color = Palette.GetColor(_color);
        }

        _image = this.GetComponent<Image>();
        if (_image != null)
        {
            _image.color = Palette.GetColor(_color);
        }
    }

    private void OnValidate()
    {
        // OnValidate can run in the editor before Awake has cached the components, so each one is
        // looked up again while its field is still null.
        if (_text == null)
        {
            _text = this.GetComponent<Text>();
        }
        if (_text != null)
        {
            _text.color = Palette.GetColor(_color);
        }

        if (_image == null)
        {
            _image = this.GetComponent<Image>();
        }
        if (_image != null)
        {
            _image.color = Palette.GetColor(_color);
        }
    }
}
