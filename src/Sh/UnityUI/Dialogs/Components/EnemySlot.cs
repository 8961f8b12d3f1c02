using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Components
{
    /// <summary>
    /// One enemy of a travel point: a mob from the settings or a battle object sent by the server,
    /// shown with its description and level.
    /// </summary>
    public class EnemySlot : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _level;

        /// <summary>
        /// Portal mobs are described with the portal's skin.
        /// </summary>
        public bool UsePortalSkinInDescription { get; set; }

        public void SetEnemy(MobSettings mob)
        {
            _name.text = Localization.Get(mob.Description);
            _level.text = string.Empty;
        }

        public void SetEnemy(BattleObject enemy)
        {
            MobSettings mob = DataHelper.GetMobSettings(enemy.Unit.SourceId);
            _name.text = mob != null ? Localization.Get(mob.Description) : string.Empty;
            _level.text = enemy.Unit.MobLevel.ToString();
        }
    }
}
