/*
 * Shows one selectable application icon in a list. Init records the icon name and asks the loader
 * to fill the image; when loading completes, the throbber is hidden and the image shown. The owner
 * sets scale, selection frame, check mark and label through write-only properties, and
 * OnClickHandler forwards clicks to the owner's OnClick delegate.
 */
using System;
using Sh.ResourceLoading.Icons;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    public class ApplicationIconItem : MonoBehaviour
    {
        [SerializeField] private Text _text;
        [SerializeField] private Image _applicationIconIos;
        [SerializeField] private RawIconLoader _applicationIconLoader;
        [SerializeField] private GameObject _check;

        [SerializeField] private GameObject _frame;
        [SerializeField] private GameObject _iconContainer;
        [SerializeField] private GameObject _throbber;

        private Texture _iconTexture;
        public Action OnClick;

        public string IconName { get; private set; }

        public float Scale
        {
            set => _iconContainer.transform.localScale = new Vector3(value, value, 1);
        }

        public bool Select
        {
            set => _frame.SetActive(value);
        }

        public bool Check
        {
            set => _check.SetActive(value);
        }

        public string Text
        {
            set => _text.text = value;
        }

        public void Init(string icon)
        {
            IconName = icon;

            _applicationIconLoader.Load(_applicationIconIos, () =>
            {
                _throbber.SetActive(false);
                _applicationIconIos.gameObject.SetActive(true);
            }, String.Empty + (!String.IsNullOrEmpty(icon) ? icon : "icon1"));
        }

        public void OnClickHandler()
        {
            if (OnClick != null)
                OnClick();
        }
    }
}
