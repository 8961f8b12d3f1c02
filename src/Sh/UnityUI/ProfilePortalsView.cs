using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Portal section: the best portal level the player reached (the dialog adds it only when
    /// there is one).
    /// </summary>
    public class ProfilePortalsView : ProfileView<IProfilePortalsData>
    {
        [SerializeField] private Text _levelLabel;

        protected override IProfilePortalsData GetData(ProfileData data)
        {
            return data.Portals;
        }

        protected override void Init()
        {
            _levelLabel.text = Data.HasBestLevel ? Data.BestLevel.LevelNameLocalized : string.Empty;
        }
    }
}
