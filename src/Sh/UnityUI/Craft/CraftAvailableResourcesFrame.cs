using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// What the player holds for crafting: the craft resource and each craft piece shown in the
    /// craft dialog, with its count.
    /// </summary>
    public class CraftAvailableResourcesFrame : MonoBehaviour
    {
        [SerializeField] private PriceView _resource;
        [SerializeField] private RectTransform _piecesContent;
        [SerializeField] private CraftPieceSlot _piecePrefab;

        public void SetData(ResourceType resourceType, int resourceValue, IList<CraftPiece> craftPieces)
        {
            _resource.Init(resourceType, resourceValue, false);

            foreach (Transform child in _piecesContent)
            {
                Destroy(child.gameObject);
            }

            foreach (var piece in craftPieces.Where(p => !p.HasShowInCraftDialog || p.ShowInCraftDialog))
            {
                int owned = Game.Instance.Location.Storage.CraftPieces.Where(p => p.Description.Id == piece.Id).Sum(p => p.Count);
                Instantiate(_piecePrefab, _piecesContent, false).Init(new PiecePack(piece.Id, owned), false);
            }
        }
    }
}
