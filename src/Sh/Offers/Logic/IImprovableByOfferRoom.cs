/*
 * A room that an offer can raise to a target grade. It applies the improvement and lists each
 * affected content's new level, optional old level, spell-slot flag and icon.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh.Offers.Logic
{
    public interface IImprovableByOfferRoom
    {
        void ImproveContent(int targetRoomGrade);

        IEnumerable<IImprovableByOfferRoomContent> GetContentImproves(int targetRoomGrade);
    }

    public interface IImprovableByOfferRoomContent
    {
        int GetNewLevel();

        bool HasOldLevel();

        int GetOldLevel();

        bool ShouldUseSpellSlot();

        Sprite GetIconSprite();
    }
}
