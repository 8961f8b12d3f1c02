/*
 * Add keeps each selectable once, at its first position, so adding one again does not move it
 * forward. Removing one that is not in the list does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// The tappable objects of the location; the last one added wins where several are hit.
    /// </summary>
    public class SelectablesManager
    {
        private readonly List<ISelectable> _selectables = new List<ISelectable>();

        public void Add(ISelectable selectable)
        {
            if (!_selectables.Contains(selectable))
                _selectables.Add(selectable);
        }

        public void Remove(ISelectable selectable)
        {
            _selectables.Remove(selectable);
        }

        public ISelectable GetInScreenPosition(Vector2 screenPosition)
        {
            // Walking from the end gives newer entries priority. Entries that are null, have no
            // gameObject or are inactive in the hierarchy are passed over, and null comes back if
            // no entry contains the point.
            for (int i = _selectables.Count - 1; i >= 0; i--)
            {
                ISelectable selectable = _selectables[i];
                if (selectable != null && selectable.gameObject != null && selectable.gameObject.activeInHierarchy &&
                    selectable.ContainsPoint(screenPosition))
                    return selectable;
            }
            return null;
        }
    }
}
