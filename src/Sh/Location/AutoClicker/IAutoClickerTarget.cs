/*
 * Something the auto-clicker can hit. It reports its target type, its world position and whether
 * it can be clicked now, and Click returns a success flag.
 */
using Sh.Settings;
using UnityEngine;

namespace Sh.Location.AutoClicker
{
    public interface IAutoClickerTarget
    {
        Sh.Settings.AutoClicker.Types.TargetType GetTargetType();

        Vector3 GetTargetPosition();

        bool CanClick();

        bool Click();
    }
}
