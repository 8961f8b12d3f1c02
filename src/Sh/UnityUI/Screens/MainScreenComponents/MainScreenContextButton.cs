/*
 * Empty base type for main-screen context buttons, letting ContextButtonsCollection look them up
 * by type.
 */
using UnityEngine;

namespace Sh.UnityUI.Screens.MainScreenComponents
{
    public class MainScreenContextButton : MonoBehaviour
    {
    }
}
