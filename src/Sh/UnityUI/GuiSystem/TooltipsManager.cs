using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// Creates tooltips from their prefabs and keeps the open ones until they hide.
    /// </summary>
    public class TooltipsManager : ITooltipsManager
    {
        private readonly Transform _root;
        private readonly List<BaseTooltip> _tooltips = new List<BaseTooltip>();

        public TooltipsManager(Transform root)
        {
            _root = root;
        }

        public T ShowTooltip<T>(GuiBase owner, Vector3 position) where T : BaseTooltip
        {
            T tooltip = Main.Instance.GuiFactory.CreateGuiInParent<T>(_root);
            _tooltips.Add(tooltip);
            tooltip.BaseInit(this);
            tooltip.Show(owner, position);
            return tooltip;
        }

        /// <summary>
        /// Called by the tooltip itself from Hide.
        /// </summary>
        public void RemoveTooltip(BaseTooltip tooltip)
        {
            if (_tooltips.Remove(tooltip))
            {
                Object.Destroy(tooltip.gameObject);
            }
        }

        /// <summary>
        /// Back closes the newest tooltip; false when none is open.
        /// </summary>
        public bool HandleBack()
        {
            if (_tooltips.Count == 0)
            {
                return false;
            }

            _tooltips[_tooltips.Count - 1].HandleBack();
            return true;
        }

        public void HideAll()
        {
            foreach (BaseTooltip tooltip in _tooltips.ToArray())
            {
                tooltip.Hide();
            }
        }
    }
}
