/*
 * Keeps a Text's color in step with a palette entry by applying it on Awake, on inspector edits
 * and whenever SetСolor changes it; ExecuteInEditMode makes Awake run in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[ExecuteInEditMode]
public class TextColor : MonoBehaviour
{
    [SerializeField]
    private Palette.Text _color;

    public void SetСolor(Palette.Text color)
    {
        _color = color;
        ApplyColor();
    }

    private void ApplyColor()
    {
        GetComponent<Text>().color = Palette.GetColor(_color);
    }

    private void Awake()
    {
        ApplyColor();
    }

    private void OnValidate()
    {
        ApplyColor();
    }
}
