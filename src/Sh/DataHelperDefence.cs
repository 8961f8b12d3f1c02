using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    /// <summary>
    /// The arsenal's defences: their types with the grades the arsenal unlocks, and the subtypes
    /// that each type offers.
    /// </summary>
    public class DataHelperDefence : IDataHelperElement
    {
        private readonly IMessageWrapper<DefencesSettings> _data;

        public DataHelperDefence()
        {
            _data = MessagesReaderFactory.CreateForMessage(DefencesSettings.DefaultInstance, 1146u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
        }

        /// <summary>
        /// Null when no type has the id.
        /// </summary>
        public DefenceType GetType(int typeId)
        {
            return _data.GetMessage().TypesList.FirstOrDefault(type => type.Id == typeId);
        }

        /// <summary>
        /// True when the type exists and has the grade.
        /// </summary>
        public bool ContainsType(int typeId, int grade)
        {
            DefenceType type = GetType(typeId);
            return type != null && type.GradesList.Any(typeGrade => typeGrade.Grade == grade);
        }

        /// <summary>
        /// Null when no subtype has the id.
        /// </summary>
        public DefenceSubtype GetSubtype(int subtypeId)
        {
            return _data.GetMessage().SubtypesList.FirstOrDefault(subtype => subtype.Id == subtypeId);
        }

        public bool ContainsSubtype(int subtypeId)
        {
            return GetSubtype(subtypeId) != null;
        }

        /// <summary>
        /// The type that offers the subtype; null, with an error, when none does.
        /// </summary>
        public DefenceType GetTypeForSubtype(int subtypeId)
        {
            DefenceType result = _data.GetMessage().TypesList.FirstOrDefault(type => type.SubtypesList.Contains(subtypeId));
            if (result == null)
            {
                Logger.Error("DataHelperDefence.GetTypeForSubtype no type for subtype " + subtypeId);
            }

            return result;
        }

        /// <summary>
        /// The types whose first grade the arsenal of this grade unlocks.
        /// </summary>
        public IList<DefenceType> GetAvailableTypesForRoom(Room arsenalRoom)
        {
            return _data.GetMessage().TypesList
                .Where(type => type.GradesList.Count > 0 && type.GradesList[0].ArsenalRoomGrade <= arsenalRoom.Grade)
                .ToList();
        }

        /// <summary>
        /// Each subtype of the types available for the arsenal, with the highest grade of its type
        /// that an arsenal of the given grade unlocks.
        /// </summary>
        public Dictionary<int, int> GenerateMaximumSubtypeToGrade(Room arsenalRoom, int arsenalGrade)
        {
            Dictionary<int, int> result = new Dictionary<int, int>();

            foreach (DefenceType type in GetAvailableTypesForRoom(arsenalRoom))
            {
                int maxGrade = type.GradesList.Where(typeGrade => typeGrade.ArsenalRoomGrade <= arsenalGrade)
                    .Select(typeGrade => typeGrade.Grade)
                    .DefaultIfEmpty(0)
                    .Max();
                foreach (int subtypeId in type.SubtypesList)
                {
                    result[subtypeId] = maxGrade;
                }
            }

            return result;
        }
    }
}
