using System.Linq;
using Sh.Rooms;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// The workshop's part of its room description: the header of its current craft rules and
    /// what their element groups make.
    /// </summary>
    public class CustomDescriptionWorkshopContent : MonoBehaviour {

        [SerializeField]
        private Text _header;

        [SerializeField]
        private Text _description;

        public void Init(WorkshopRoomStateHolder workshop) {
            var rules = workshop.ActiveCraftRules;
            _header.text = rules != null && rules.HasWorkshopHeader ? Localization.Get(rules.WorkshopHeader) : string.Empty;
            _description.text = rules == null ? string.Empty : string.Join("\n", rules.ElementGroupsList
                .Where(group => group.HasDescription)
                .Select(group => Localization.Get(group.Description)));
        }
    }
}
