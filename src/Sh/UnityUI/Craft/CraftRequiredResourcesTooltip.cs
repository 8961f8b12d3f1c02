/*
 * Fills a fixed set of prefab rows from an array of row data, index by index. The four serialized
 * arrays are read in parallel: row i uses _titles[i], _icons[i] and _descriptions[i].
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// The hint over a craft's required resources: one row per resource, rows without data hidden.
    /// </summary>
    public class CraftRequiredResourcesTooltip : BaseTooltip, ICraftRequiredResourcesTooltip
    {
        [SerializeField] private GameObject[] _rows;
        [SerializeField] private Text[] _titles;
        [SerializeField] private Image[] _icons;
        [SerializeField] private Text[] _descriptions;

        public void Init(CraftRequiredResourcesData[] data)
        {
            // The loop runs over the rows, not the data, so entries past _rows.Length are dropped.
            // For example, 2 entries with 4 rows fill rows 0 and 1 and hide rows 2 and 3.
            for (int i = 0; i < _rows.Length; i++)
            {
                bool hasData = i < data.Length;
                _rows[i].SetActive(hasData);
                if (!hasData)
                {
                    continue;
                }

                _titles[i].text = data[i].title;
                _icons[i].sprite = data[i].sprite;
                _descriptions[i].text = data[i].description;
            }
        }
    }
}
