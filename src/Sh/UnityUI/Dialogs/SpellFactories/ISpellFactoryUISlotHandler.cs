using System;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
    /// <summary>
    /// What the spell factory dialog does when its slots are tapped or spells are dragged between
    /// them (build, queue, ready spells and battle slots).
    /// </summary>
    public interface ISpellFactoryUISlotHandler
    {
        SpellFactoryUISlot.IDragCallbacks AsSlotDragCallbacks();
        bool TryDropSomethingOnSomething(DragItemBase dragged, DragItemBase target);
        void ClickOnBuildSlot(Spell spell);
        void ClickOnQueueItem(int queueIndex, Spell spell, Transform slot);
        void ClickOnReadySpell(Spell spell, SpellFactoryUISlot slot);
        void ClickOnBattleSlot(int index);
        void ClickOnEmptyBattleSlot(int index);
        void ClickOnLockedBattleSlot();
    }
}
