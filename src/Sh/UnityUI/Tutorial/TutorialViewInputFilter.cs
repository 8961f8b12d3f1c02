/*
 * Static filter state shared across the tutorial: the Allow and Deny calls change what may be
 * tapped, and IsUiAllowed answers for a tapped object. UI names and location names are kept in
 * separate sets, and IsUiAllowed checks only the UI set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI.Tutorial
{
    /// <summary>
    /// Which UI elements take input while a tutorial runs: all of them, none, or only those whose
    /// object (or a parent object) carries one of the allowed names.
    /// </summary>
    public static class TutorialViewInputFilter
    {
        private static readonly HashSet<string> AllowedUi = new HashSet<string>();
        private static readonly HashSet<string> AllowedLocationElements = new HashSet<string>();
        /// <summary>
        /// Starts permissive, so until the filter is set, every tap passes.
        /// </summary>
        private static bool _allUiAllowed = true;

        public static void AllowAllUiElements()
        {
            _allUiAllowed = true;
            AllowedUi.Clear();
        }

        public static void DenyAllUiElements()
        {
            _allUiAllowed = false;
            AllowedUi.Clear();
            AllowedLocationElements.Clear();
        }

        public static void AllowUiElements(IEnumerable<string> names)
        {
            _allUiAllowed = false;
            // Adds to the names already allowed rather than replacing them; only
            // AllowAllUiElements turns all-allowed back on.
            AllowedUi.UnionWith(names);
        }

        public static void AllowLocationElements(IEnumerable<string> names, bool append)
        {
            if (!append)
            {
                AllowedLocationElements.Clear();
            }
            AllowedLocationElements.UnionWith(names);
        }

        public static bool IsUiAllowed(GameObject ui)
        {
            if (_allUiAllowed)
            {
                return true;
            }

            // Walks up from the tapped object, so allowing a panel's name also allows a button
            // inside that panel.
            for (Transform current = ui.transform; current != null; current = current.parent)
            {
                if (AllowedUi.Contains(current.name))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
