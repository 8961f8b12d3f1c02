/*
 * Colors the required Image with the palette background entry in _color, reapplying it on Awake,
 * on each inspector change through OnValidate, and whenever SetСolor assigns a new entry.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[ExecuteInEditMode]
public class BackgroundColor : MonoBehaviour
{
    [SerializeField]
    private Palette.Background _color;

    public void SetСolor(Palette.Background color)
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
