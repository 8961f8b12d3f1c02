/*
 * Info dialog for the tourney ticket resource, filled once in Awake. It sets the caption and icon,
 * plus one source row each for invasions, chests and quests. Each row is shown only when the
 * tourney settings allow that source. The frame color comes from the current style.
 */
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Inventory
{
    public class TourneyTicketInfoDialog : BaseDialog
    {
        [SerializeField] private Image _frame;
        [SerializeField] private Text _caption;
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _fromInvasions;
        [SerializeField] private GameObject _fromChests;
        [SerializeField] private GameObject _fromQuests;
        
        private void Awake()
        {
            _caption.text = Localization.Get(DataHelper.GetResourceDescription(ResourceType.TOURNEY_TICKET).Name);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get("tourneyTicket");
            _icon.preserveAspect = true;

            _fromInvasions.SetActive(DataHelper.Tourney.CanGetFromInvasions());
            _fromChests.SetActive(DataHelper.Tourney.CanGetFromChests());
            _fromQuests.SetActive(DataHelper.Tourney.CanGetFromQuests());
            
            // The frame tint follows the GUI style active when the dialog wakes, not any later
            // style change.
            _frame.color = Palette.TaggedFrameColor(Main.Instance.GuiManager.Styles.GetCurrentStyle());
        }
    }
}
