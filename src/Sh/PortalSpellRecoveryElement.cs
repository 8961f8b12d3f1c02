/*
 * Returns portal spells after a loss. The dialog shows each spell whose prototype is known, with
 * its count. Apply adds every listed spell to the session's travel-map portal, but only while in
 * our normal location; without a portal it logs an error.
 */
using System.Collections.Generic;

using Sh.Portal;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;

using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public class PortalSpellRecoveryElement : ILossRecoveryElement
    {
        private readonly IList<RecoveredSpell> _spells;

        public PortalSpellRecoveryElement(IList<RecoveredSpell> spells)
        {
            _spells = spells;
        }

        public void ShowInDialog(ILossRecoveryNotificationView dialog)
        {
            foreach (RecoveredSpell spell in _spells)
            {
                PortalSpell prototype = DataHelper.Portal.GetSpell(spell.Id);
                if (prototype == null)
                {
                    // An unknown id is left out of the dialog, but Apply still passes it to the
                    // portal.
                    continue;
                }
                
                dialog.AddSpell(prototype.Icon, spell.Count);
            }
        }

        public void Apply()
        {
            if (Game.IsNotOurNormalLocation())
            {
                // Outside our normal location nothing is added and nothing is logged.
                return;
            }
            
            PortalController portal = Main.Instance.Session.TravelMap.Portal;
            if (portal == null)
            {
                Logger.Error("PortalSpellRecoveryElement.Apply: portal == null");
                return;
            }

            foreach (RecoveredSpell spell in _spells)
            {
                portal.AddPortalSpell(spell.Id, spell.Count);
            }
        }
    }
}
