/*
 * Matches quests tagged customize, select, item and leads the player from the throne room into the
 * castle customization UI, then optionally to a category and a specific item. An enum name in the
 * fourth or fifth tag selects the category. An "id_N" tag anywhere in the list selects the item.
 * HasWrongNavigation blocks these quests while the throne room grade is below the minimum set in
 * the castle customization data, and GetWrongNavigationMessage supplies the localized reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.Settings;
using Sh.Tutorial;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;

namespace Sh.Quests
{
    public class QuestNavigationToCustomizeCastle : IQuestNavigationElement
    {
        private const string TagCustomize = "customize";
        private const string TagSelect = "select";
        private const string TagItem = "item";

        private static bool ContainsWinCustomizeTags(IList<string> tags)
        {
            if (tags.Count < 3)
            {
                return false;
            }
            return tags[0] == TagCustomize && tags[1] == TagSelect && tags[2] == TagItem;
        }

        /// <summary>
        /// Only the fourth tag and, if present, the fifth are compared with the enum names, exactly
        /// and case-sensitively. For example, customize, select, item, id_5, X first tries "id_5"
        /// and then "X". Three or fewer tags give null.
        /// </summary>
        private static CustomizeCastleType? GetCustomizeTypeFromTags(IList<string> tags)
        {
            if (tags.Count <= 3)
            {
                return null;
            }
            var buildingNames = Enum.GetNames(typeof(CustomizeCastleType)).ToList();
            var typeIndex = buildingNames.IndexOf(tags[3]);
            if (typeIndex != -1)
            {
                // GetNames and GetValues list the enum members in the same order, so the index
                // found by name selects the matching value.
                return (CustomizeCastleType)(Enum.GetValues(typeof(CustomizeCastleType)).GetValue(typeIndex));
            }
            if (tags.Count == 4)
            {
                return null;
            }
            typeIndex = buildingNames.IndexOf(tags[4]);
            if (typeIndex != -1)
            {
                return (CustomizeCastleType)(Enum.GetValues(typeof(CustomizeCastleType)).GetValue(typeIndex));
            }
            return null;
        }

        private static int? GetCustomizeIdFromTags(IList<string> tags)
        {
            // Takes the first tag starting with "id_": "id_7" gives 7, while "id_" or "id_abc"
            // fail TryParse and give null instead of throwing.
            var idTag = tags.FirstOrDefault(tag => tag.StartsWith("id_"));
            if (idTag == null)
            {
                return null;
            }
            var idString = idTag.Split('_')[1];
            int idInt;
            return int.TryParse(idString, out idInt)
                ? idInt
                : (int?)null;
        }

        #region Navigation
        public override bool HasNavigation(IList<string> tags)
        {
            return ContainsWinCustomizeTags(tags);
        }

        public override bool HasWrongNavigation(Quest quest)
        {
            // Quests without the customize tags are never blocked by the throne room check.
            if (!ContainsWinCustomizeTags(quest.Task.TagsList))
            {
                return false;
            }
            var throneLevelCurrent = Game.Instance.Location.Rooms.GetThroneRoomGrade();
            var throneLevelMin = DataHelper.CastleCustomize.MinThroneRoomGrade;
            if (throneLevelCurrent < throneLevelMin)
            {
                return true;
            }
            return false;
        }

        public override string GetWrongNavigationMessage()
        {
            return Localization.Get("LID.CustomizeCastle.Event.Unavailable");
        }

        public override TutorialStep GetNavigation(IList<string> tags)
        {
            var throneRoom = Game.Instance.Location.Rooms.GetThroneRoom();
            var tutorialBuilder = TutorialStepBuilder.Create()
                                                     .AddActionShowArrowOnRoom(throneRoom.Id)
                                                     .AddSubstep()
                                                     .AddActionShowArrowOnUi("CustomizeCastle", ArrowOrientation.DOWN);
            var typeToCustomize = GetCustomizeTypeFromTags(tags);
            // The background type gets no category arrow; any other parsed type adds a substep
            // that scrolls to its category button and points at it.
            if (typeToCustomize.HasValue && typeToCustomize.Value != CustomizeCastleType.CUSTOMIZE_BACKGROUND)
            {
                var nameToCustomizeCategory = CustomizeCastleCategoryButton.GetTutorialName(typeToCustomize.Value);
                tutorialBuilder.AddSubstep()
                               .AddActionScrollToUiElement(nameToCustomizeCategory)
                               .AddActionShowArrowOnUi(nameToCustomizeCategory, ArrowOrientation.LEFT);
            }
            // The item substep comes after any category substep and can appear without one.
            var idToCustomise = GetCustomizeIdFromTags(tags);
            if (idToCustomise.HasValue)
            {
                var nameToCustomize = CustomizeCastleItemElement.GetTutorialName(idToCustomise.Value);
                tutorialBuilder.AddSubstep()
                               .AddActionScrollToUiElement(nameToCustomize)
                               .AddActionShowArrowOnUi(nameToCustomize, ArrowOrientation.RIGHT);
            }
            return tutorialBuilder.Build();
        }
        #endregion
    }
}
