using System.Collections.Generic;
using Sh.Trophy;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Trophy
{
    /// <summary>
    /// Opens the new trophies: lists them, claims them from the server, and leads to the trophy
    /// room screen when closed.
    /// </summary>
    public class OpenTrophyDialog : BaseDialog
    {
        [SerializeField] private RectTransform _listContent;
        [SerializeField] private TrophiesCarouselItem _itemPrefab;

        public void Init(List<PlayerTrophy> trophies)
        {
            foreach (var trophy in trophies)
            {
                if (!DataHelper.Trophy.TrophyExists(trophy.Id))
                {
                    continue;
                }

                var item = Instantiate(_itemPrefab, _listContent, false);
                item.InitForProfile(new TrophyData(trophy), data => { });
            }

            Game.Instance.Location.TrophyManager.ClaimNewTrophies();
        }

        public void OnShowTrophiesClick()
        {
            Hide();
            Main.Instance.GuiManager.ShowDialog<TrophiesDialog>().Init();
        }
    }
}
