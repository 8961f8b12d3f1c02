/*
 * Returns the serialized button whose runtime type equals T exactly; a subclass of T does not
 * match, and null comes back when nothing does.
 */
using Sh.UnityUI.Screens.MainScreenComponents;
using UnityEngine;

namespace Sh.UnityUI
{
    public class ContextButtonsCollection : MonoBehaviour
    {
        [SerializeField] private MainScreenContextButton[] _buttons;

        public T GetButton<T>() where T : MainScreenContextButton
        {
            foreach (MainScreenContextButton b in _buttons)
                if (typeof(T) == b.GetType())
                    return b as T;
            return null;
        }
    }
}
