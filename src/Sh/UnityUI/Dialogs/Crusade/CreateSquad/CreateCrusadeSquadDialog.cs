using System.Collections.Generic;
using System.Linq;
using Sh.UnityUI.BattleInfo;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
    /// <summary>
    /// Choosing the squad a crusade starts with: a units tab and a spells tab. Start asks each page
    /// in turn: too few units stops with a message; a page not filled asks the player first (its
    /// warning retries the start with that page checked); then the crusade starts with what the
    /// pages put in.
    /// </summary>
    public class CreateCrusadeSquadDialog : BaseDialog
    {
        [SerializeField] private CrusadeUnitsPage _unitsPage;
        [SerializeField] private CrusadeSpellsPage _spellsPage;
        [SerializeField] private BattleInfoTab _unitsTab;
        [SerializeField] private BattleInfoTab _spellsTab;

        protected void Awake()
        {
            _unitsTab.OnClick += ChangeBattleTab;
            _spellsTab.OnClick += ChangeBattleTab;
        }

        public void Init()
        {
            ChangeBattleTab(BattleInfoTab.BattleTab.Units);
        }

        public void ChangeBattleTab(BattleInfoTab.BattleTab tab)
        {
            bool units = tab == BattleInfoTab.BattleTab.Units;
            _unitsTab.SetActive(units);
            _spellsTab.SetActive(!units);
            if (units)
            {
                _spellsPage.Hide();
                _unitsPage.Show();
            }
            else
            {
                _unitsPage.Hide();
                _spellsPage.Show();
            }
        }

        public void OnStartClicked()
        {
            TryStartCrusade(new List<CreateCrusadeSquadPage.PageType>());
        }

        private IEnumerable<CreateCrusadeSquadPage> Pages
        {
            get { return new CreateCrusadeSquadPage[] { _unitsPage, _spellsPage }; }
        }

        private void TryStartCrusade(IList<CreateCrusadeSquadPage.PageType> checkedTypes)
        {
            if (!_unitsPage.MinCountPlaced)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Crusade.CreateSquadDialog.MinUnits$1", _unitsPage.MinCountForSquad));
                return;
            }

            var notFilled = Pages.FirstOrDefault(page => !checkedTypes.Contains(page.GetPageType()) && !page.SelectedListFilled());
            if (notFilled != null)
            {
                notFilled.ShowNotFilledWarning(checkedTypes, TryStartCrusade);
                return;
            }

            var builder = new CreateCrusadeSquadBuilder();
            foreach (var page in Pages)
            {
                page.PutDataIntoRequest(builder);
            }
            Hide(false);
            Main.Instance.Session.CrusadeManager.StartCrusade(builder);
        }
    }
}
