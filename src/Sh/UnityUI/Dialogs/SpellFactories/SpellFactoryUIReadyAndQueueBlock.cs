/*
 * Coordinates the ready-spells strip and the production queue for a spell factory room. Each
 * refresh first chooses between the combined holder and an empty-state block, based on whether the
 * room is producing or has any ready spells. It then refreshes the matching child and shows or
 * hides it. Init, the animation calls and the troubled setter forward directly to the children.
 */
using System.Linq;
using Sh.Rooms.SpellFactory;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
    public class SpellFactoryUIReadyAndQueueBlock : MonoBehaviour
    {
        [SerializeField] private SpellFactoryUIReadySpells _readySpells;
        [SerializeField] private SpellFactoryUIQueueBlock _queueBlock;
        [SerializeField] private GameObject _readyAndQueueBlocksHolder;
        [SerializeField] private GameObject _noReadyAndNoQueueBlock;

        private SpellFactoryRoom _room;

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void RefreshReady(SpellFactoryRoom room)
        {
            ManageVisibility(room);

            _readySpells.Refresh(room);
            if (room.GetReadySpells().Any())
            {
                _readySpells.Show();
            }
            else
            {
                _readySpells.Hide();
            }
        }

        public void RefreshQueue(SpellFactoryRoom room)
        {
            ManageVisibility(room);

            // The queue is shown during production, or while ready spells exist and the
            // additional-slots feature is absent. Otherwise it is hidden without being refreshed.
            if (room.HasProduction())
            {
                // Refresh runs before Show, so the block has content before it becomes active.
                _queueBlock.Refresh(room);
                _queueBlock.Show();
            }
            else if (room.GetReadySpells().Any() && !Main.Instance.Session.Features.HasFeature(Settings.LocationFeature.Types.FeatureType.ADDITIONAL_SPELL_PRODUCTION_SLOTS))
            {
                _queueBlock.Refresh(room);
                _queueBlock.Show();
            }
            else
            {
                _queueBlock.Hide();
            }
        }

        private void ManageVisibility(SpellFactoryRoom room)
        {
            bool hasProduction = room.HasProduction();
            bool hasReadySpells = room.GetReadySpells().Any();
            // The holder and the empty-state block are always set to opposite states.
            bool haveAnyData = hasProduction || hasReadySpells;
            _readyAndQueueBlocksHolder.SetActive(haveAnyData);
            _noReadyAndNoQueueBlock.SetActive(!haveAnyData);
        }

        public void Init(ISpellFactoryUISlotHandler slotHandler)
        {
            // Must run before RefreshReady, because the ready strip reads the handler while it
            // builds slots.
            _readySpells.Init(slotHandler);
            _queueBlock.Init(slotHandler);
        }

        public void PlayNewItemAnimation(int queueIndex)
        {
            _queueBlock.PlayNewItemAnimation(queueIndex);
        }

        public void PlayTroubledAnimationOnReadySpells()
        {
            _readySpells.PlayTroubledAnimation();
        }

        public void SetReadySpellsTroubled(bool value)
        {
            _readySpells.SetSlotsTroubled(value);
        }

        public void PlaySelectAnimationOnReadySpell(int spellId)
        {
            _readySpells.PlaySelectAnimation(spellId);
        }
    }
}
