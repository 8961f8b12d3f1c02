/*
 * Button for one craft element group. It loads the group icon behind a throbber and shows the
 * localized description with each space turned into a line break, so every word sits on its own
 * line. A click passes the group given to Init back to the delegate stored with it.
 */
using System;
using Sh.ResourceLoading.Icons;
using static Sh.Settings.CraftRules.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
    public class SelectCraftGroupButton : MonoBehaviour
    {
        #region Fields

        [SerializeField] private Image _image;
        [SerializeField] private Text _description;
        [SerializeField] private GameObject _throbber;

        private CraftElementGroup _craftElementGroup;
        private OnClickDelegate _onClickDelegate;
        #endregion

        #region Init

        public void Init(CraftElementGroup craftElementGroup, OnClickDelegate onClickDelegate)
        {
            _craftElementGroup = craftElementGroup;
            _onClickDelegate = onClickDelegate;
            _image.gameObject.SetActive(false);
            _throbber.SetActive(true);
            // The callback reveals the image at its native size and hides the throbber once
            // loading completes.
            RawIconLoader.GetOrCreate(_image.gameObject).Load(_image, () =>
            {
                _image.gameObject.SetActive(true);
                _image.SetNativeSize();
                _throbber.SetActive(false);
            },  craftElementGroup.Icon);

            _description.text = Localization.Get(craftElementGroup.Description).Replace(' ', '\n');
        }
        #endregion

        #region Functions

        public void OnClicked()
        {
            // Without a delegate from Init, a click does nothing.
            if (_onClickDelegate != null)
                _onClickDelegate(_craftElementGroup);
        }
        #endregion
	
        #region Nested Types

        public delegate void OnClickDelegate(CraftElementGroup craftElementGroup);
        #endregion
    }
}
