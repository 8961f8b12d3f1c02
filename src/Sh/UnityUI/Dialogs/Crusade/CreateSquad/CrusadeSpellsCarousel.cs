/*
 * Two carousel pairs for building the crusade's spell list: one for the chosen spell slots, one
 * for the produced spell stacks. Each item view fills its own SpellFactoryUISlot from its data
 * object and hands the slot that data's drop action, so whoever built the data decides what a drop
 * onto the slot does. The item views keep nothing but Data, so their Clear methods have nothing to
 * release.
 */
using Sh.UnityUI.Dialogs.SpellFactories;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
    /// <summary>
    /// The spells chosen for the crusade, one slot each; a filled slot can be dragged away.
    /// </summary>
    public class CrusadeSpellsCarousel : BaseCarousel<CrusadeSpellsCarouselItemData, CrusadeSpellsCarouselItem>
    {
    }

    public class CrusadeSpellsCarouselItem : CarouselItem<CrusadeSpellsCarouselItemData>
    {
        [SerializeField] private SpellFactoryUISlot _slot;

        public override CrusadeSpellsCarouselItemData Data { get; protected set; }

        public override void Init(CrusadeSpellsCarouselItemData data)
        {
            Data = data;
            // A null Spell marks an empty slot. It is drawn as an empty battle slot that still
            // takes drops through DropAction, but there is nothing in it to drag away.
            if (data.Spell == null)
            {
                _slot.InitAsEmptyBattleSlot(null, 0, data.DropAction);
                _slot.SetDraggable(false);
            }
            else
            {
                // A chosen slot holds exactly one spell, so its count is always shown as 1.
                _slot.InitAsReadySpell(data.Spell, null, 1, false, data.DropAction);
                _slot.SetDraggable(true);
            }
        }

        public override void Clear()
        {
        }
    }

    /// <summary>
    /// The produced spells that can go into the crusade, with how many copies are left to place.
    /// </summary>
    public class CrusadeSpellManagementCarousel : BaseCarousel<CrusadeSpellManagementCarouselItemData, CrusadeSpellManagementCarouselItem>
    {
    }

    public class CrusadeSpellManagementCarouselItem : CarouselItem<CrusadeSpellManagementCarouselItemData>
    {
        [SerializeField] private SpellFactoryUISlot _slot;
        [SerializeField] private GameObject _empty;

        public override CrusadeSpellManagementCarouselItemData Data { get; protected set; }

        public override void Init(CrusadeSpellManagementCarouselItemData data)
        {
            Data = data;
            // A blank filler item, made by the empty data constructor, shows only the placeholder
            // and hides the slot.
            _empty.SetActive(data.Spell == null);
            _slot.gameObject.SetActive(data.Spell != null);
            if (data.Spell != null)
            {
                _slot.InitAsReadySpell(data.Spell, null, data.Count, false, data.DropAction);
                // A stack with nothing left stays visible but can't be dragged. For example,
                // MaxCount 3 with all three placed gives Count 0, so the slot shows 0 and is
                // locked.
                _slot.SetDraggable(data.Count > 0);
            }
        }

        public override void Clear()
        {
        }
    }
}
