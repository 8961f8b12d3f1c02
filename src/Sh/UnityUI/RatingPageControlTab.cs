/*
 * Tab for the rating dialog. On top of the base activation it turns an outline on or off and
 * switches the label between the active and inactive palette colors. SetCount drives an optional
 * counter badge.
 */
using Sh.UnityUI.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
public class RatingPageControlTab : PageControlTab {
    [SerializeField]
    private Palette.Text _activeTextColor;
    [SerializeField]
    private Palette.Text _nonActiveTextColor;
    [SerializeField]
    private MainScreenCounter _counter;
    [SerializeField]
    private Image _activeOutline;

    public override void SwitchActive(bool active)
    {
        base.SwitchActive(active);

        _activeOutline.enabled = active;
        text.color = Palette.GetColor(active ? _activeTextColor : _nonActiveTextColor);
    }

    public void SetCount(int count)
    {
        // Tabs without a counter assigned ignore the count.
        if (_counter != null)
        {
            _counter.SetCount(count);
        }
    }
}
}
