using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// One tab of a PageControl: a title and/or an icon, an id and an enum value the owner keys
    /// its pages by. A click on it makes the owner open its page.
    /// </summary>
    public class PageControlTab : MonoBehaviour
    {
        [SerializeField] protected Text text;
        [SerializeField] protected Image icon;

        private PageControl _owner;
        private int _id;
        private int _identifierData;

        public bool Active { get; private set; }

        public Image Icon
        {
            get { return icon; }
        }

        internal void Init(PageControl owner, int id, string title, Sprite iconSprite)
        {
            _owner = owner;
            _id = id;
            if (title != null)
            {
                text.text = title;
            }

            if (iconSprite != null)
            {
                icon.sprite = iconSprite;
            }

            Button button = GetComponent<Button>();
            if (button == null) button = gameObject.AddComponent<Button>();
            button.onClick.AddListener(OnClick);
        }

        public int GetId()
        {
            return _id;
        }

        public void SetIdentifierData(Enum data)
        {
            _identifierData = Convert.ToInt32(data);
        }

        internal int IdentifierData
        {
            get { return _identifierData; }
        }

        public virtual void SwitchActive(bool active)
        {
            Active = active;
        }

        private void OnClick()
        {
            if (_owner != null)
            {
                _owner.PressTab(this);
            }
        }
    }

    public static class PageControlTabExtensions
    {
        /// <summary>
        /// The tab's enum value. Before any tab is pressed (an owner's OnEnable runs before the Start
        /// that makes its tabs) there is no tab: the enum's first value.
        /// </summary>
        public static int GetIdentifierData(this PageControlTab tab)
        {
            return tab != null ? tab.IdentifierData : 0;
        }
    }
}
