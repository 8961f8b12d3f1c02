/*
 * Unity component that creates random-equipment reward views by cloning a prefab set in the
 * inspector, then lets the presenter fill the copy before handing it back.
 */
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Components.Rewards;
using Sh.UI;
using UnityEngine;

namespace Sh.Rewards.AdditionalViews
{
    public class AdditionalRewardViewFactory : MonoBehaviour, IAdditionalRewardViewFactory
    {
        [SerializeField] private RandomEquipmentRewardView _randomEquipmentView;

        public IRandomEquipmentRewardView CreateRandomRewardView(IRandomEquipmentRewardPresenter presenter)
        {
            var obj = Instantiate(_randomEquipmentView);
            presenter.PrepareView(obj);
            return obj;
        }
    }
}
