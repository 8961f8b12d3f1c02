/*
 * Inspector holder that exposes the CarouselScrollRect assigned to it, for code that reaches the
 * scroll rect through this component.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    [DisallowMultipleComponent]
    public class CarouselScrollRectOwner : MonoBehaviour
    {
        #region Install

        public CarouselScrollRect GetCarouselScrollRect()
        {
            return _scroll;
        }

        #endregion Install

        #region Unity inspector fields

        [SerializeField]
        protected CarouselScrollRect _scroll;

        #endregion Unity inspector fields
    }
}
