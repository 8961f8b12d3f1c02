/*
 * Colors the required Image with the palette button entry in _color, reapplying it on Awake, on
 * each inspector change through OnValidate, and whenever SetСolor assigns a new entry.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[ExecuteInEditMode]
public class ButtonColor : MonoBehaviour
{
    [SerializeField]
    private Palette.Button _color;

    public void SetСolor(Palette.Button color)
    {
        _color = color;

        ApplyColor();
    }

    private void ApplyColor()
    {
        this.GetComponent<Image>().color = Palette.GetColor(_color);
    }

    private void Awake()
    {
        this.ApplyColor();
    }

    private void OnValidate()
    {
        this.ApplyColor();
    }
}
