/*
 * Rebuilds one container of requirement cells (piece slots first, then price views) and forwards
 * clicks to a handler set from outside. Until SetFrameClickedHandler is called, clicks do nothing;
 * once it is called, each click shows a new required-resources tooltip and passes it to the
 * handler to fill.
 */
using System;
using System.Collections.Generic;
using Sh.Settings;
using static Sh.Settings.Resources.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// What a craft needs: its pieces (with how many the player holds) and its resources; a click
    /// opens the hint that the dialog fills.
    /// </summary>
    public class CraftResourcesFrame : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private RectTransform _content;
        [SerializeField] private CraftPieceSlot _piecePrefab;
        [SerializeField] private PriceView _pricePrefab;

        private Action<ICraftRequiredResourcesTooltip> _onClick;

        public void SetTile(string title)
        {
            _title.text = title;
        }

        public void SetResources(IList<PiecePack> pieces, IList<ResourceValue> resources)
        {
            // Old cells are destroyed before the new ones are added. Unity's Destroy takes effect
            // at the end of the frame, so the old children stay under _content until then.
            foreach (Transform child in _content)
            {
                Destroy(child.gameObject);
            }

            foreach (var pack in pieces)
            {
                // Passing true makes each slot show owned over required, e.g. "3/5".
                Instantiate(_piecePrefab, _content, false).Init(pack, true);
            }

            foreach (var resource in resources)
            {
                Instantiate(_pricePrefab, _content, false).Init(resource.Type, resource.Value);
            }
        }

        public void SetFrameClickedHandler(Action<ICraftRequiredResourcesTooltip> onClick)
        {
            _onClick = onClick;
        }

        public void OnFrameClicked()
        {
            if (_onClick == null)
            {
                return;
            }

            // The tooltip opens under the enclosing GuiBase at this frame's position.
            var tooltip = Main.Instance.GuiManager.ShowTooltip<CraftRequiredResourcesTooltip>(GetComponentInParent<GuiBase>(), transform.position);
            _onClick(tooltip);
        }
    }
}
