using System.Linq;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// A craft piece and how many are needed; asked to, it also shows how many the player holds.
    /// </summary>
    public class CraftPieceSlot : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _count;

        public void Init(PiecePack pack, bool showOwnedCount)
        {
            var piece = DataHelper.Craft.GetCraftPiece(pack.CraftPieceId);
            if (piece != null)
            {
                _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(piece.IconSmall);
            }

            int required = pack.HasCount ? pack.Count : 1;
            if (!showOwnedCount)
            {
                _count.text = required.ToString();
                return;
            }

            int owned = Game.Instance.Location.Storage.CraftPieces.Where(p => p.Description.Id == pack.CraftPieceId).Sum(p => p.Count);
            _count.text = string.Format("{0}/{1}", owned, required);
        }
    }
}
