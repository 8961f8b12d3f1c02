using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// One row of the craft's required resources hint: what is needed, its icon and how to get it.
    /// </summary>
    public class CraftRequiredResourcesData
    {
        public string title;
        public Sprite sprite;
        public string description;
    }
}
