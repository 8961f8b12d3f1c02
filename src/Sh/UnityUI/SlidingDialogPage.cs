/*
 * Base for the pages hosted by the sliding page container: each page supplies a caption, decides
 * whether info and back buttons show, and handles their clicks.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    public abstract class SlidingDialogPage : MonoBehaviour
    {
        public abstract string GetCaption();

        public abstract bool HasInfoButton();
        public abstract void HandleInfoButton(GameObject buttonObject);

        public abstract bool HasBackButton();
        public abstract void HandleBackButton();
    }
}
