/*
 * Builds, from throne room restriction records, a table keyed by article and throne level that
 * holds how many of an article may exist and its maximum grade, then answers queries on it. Init
 * must run before any query, because every query reads this static table. Each article gets an
 * entry for every level from 1 to its highest recorded level. Gaps take the values of the level
 * below, or zeros. Queries return 0 for unknown articles or levels, and the first-valid-level
 * searches return int.MaxValue when no level qualifies.
 */
using System.Collections.Generic;
using Sh.Settings;
using UnityEngine;

namespace Sh.Rooms
{
    /// <summary>
    /// Count and grade limits for one article at one throne level. The parameterless constructor
    /// leaves both at 0.
    /// </summary>
    internal class CountGrade
    {
        internal int count;
        internal int grade;

        internal CountGrade(int count, int grade)
        {
            this.count = count;
            this.grade = grade;
        }

        internal CountGrade()
        {
        }
    }
    
    public static class ThroneRoomSettings
    {
        /// <summary>
        /// Maps article id to throne level to limits. SortedDictionary keeps levels ascending,
        /// which both first-valid searches rely on.
        /// </summary>
        private static Dictionary<int, SortedDictionary<int, CountGrade>> _articlesCountRestrictions;
        
        public static void Init(IList<ThroneRoomRestriction> data)
        {
            _articlesCountRestrictions = new Dictionary<int, SortedDictionary<int, CountGrade>>();

            foreach (var record in data)
            {
                var level = record.Level;
                foreach (var limit in record.LimitsList)
                {
                    SortedDictionary<int, CountGrade> restrictionsForArticle;
                    _articlesCountRestrictions.TryGetValue(limit.ArticleId, out restrictionsForArticle);
                    if (restrictionsForArticle == null)
                    {
                        restrictionsForArticle = new SortedDictionary<int, CountGrade>();
                        _articlesCountRestrictions.Add(limit.ArticleId, restrictionsForArticle);
                    }


                    // Fills levels 1 through the record's level and keeps keys set by earlier
                    // records, so the first record to reach a level wins. E.g. a level 3 limit on
                    // an empty article gives levels 1 and 2 zero limits and level 3 its own. A
                    // later level 5 record then gives level 4 the level 3 entry.
                    for (int i = 1; i <= level; i++)
                    {
                        if (restrictionsForArticle.ContainsKey(i))
                        {
                            continue;
                        }

                        if (i == level)
                        {
                            restrictionsForArticle.Add(i, new CountGrade(limit.Count, limit.MaxGrade));
                        }
                        else
                        {
                            // Gap levels reuse the entry of the level below, as the same object,
                            // or a zero entry when there is none.
                            CountGrade lastItems = new CountGrade();
                            if (restrictionsForArticle.ContainsKey(i - 1))
                            {
                                lastItems = restrictionsForArticle[i - 1];
                            }

                            restrictionsForArticle.Add(i, lastItems);
                        }
                    }
                }
            }
        }

        public static int GetCountForArticle(int articleId, int throneLevel)
        {
            SortedDictionary<int, CountGrade> gradesDictionary;
            _articlesCountRestrictions.TryGetValue(articleId, out gradesDictionary);
            if (gradesDictionary == null)
            {
                return 0;
            }
            CountGrade result;
            gradesDictionary.TryGetValue(throneLevel, out result);
            return result != null ? result.count : 0;
        }

        /// <summary>
        /// Returns the lowest throne level whose count limit reaches nextCount; e.g. counts 0, 1, 2
        /// at levels 1 to 3 with nextCount 2 give 3.
        /// </summary>
        public static int GetFirstValidThroneLevelForRoom(int articleId, int nextCount)
        {
            SortedDictionary<int, CountGrade> gradesDictionary;
            _articlesCountRestrictions.TryGetValue(articleId, out gradesDictionary);
            if (gradesDictionary == null)
            {
                return 0;
            }

            int i = 0;
            foreach (var s in gradesDictionary.Keys)
            {
                i = gradesDictionary[s].count;
                if (i >= nextCount)
                {
                    return s;
                }
            }

            return int.MaxValue;
        }


        public static int GetMaxGradeForArticle(int articleId, int throneLevel)
        {
            SortedDictionary<int, CountGrade >gradesDictionary;
            _articlesCountRestrictions.TryGetValue(articleId, out gradesDictionary);
            if (gradesDictionary == null)
            {
                return 0;
            }

            CountGrade result;
            gradesDictionary.TryGetValue(throneLevel, out result);
            return result != null ? result.grade : 0;
        }

        /// <summary>
        /// Same ascending search on the grade limit; e.g. grades 1, 1, 3 with currentGrade 2 give
        /// level 3.
        /// </summary>
        public static int GetFirstValidThroneLevelForUpgradeRoom(int articleId, int currentGrade)
        {
            SortedDictionary<int, CountGrade> gradesDictionary;
            _articlesCountRestrictions.TryGetValue(articleId, out gradesDictionary);
            if (gradesDictionary == null)
            {
                return 0;
            }

            int i = 0;
            foreach (var s in gradesDictionary.Keys)
            {
                i = gradesDictionary[s].grade;
                if (i >= currentGrade)
                {
                    return s;
                }
            }

            return int.MaxValue;
        }

        /// <summary>
        /// Lists an article whose count limit grows from current to current + 1. A level past the
        /// table reads as 0, so the last level adds nothing. Each room is fetched with the fixed
        /// arguments 1 and 1.
        /// </summary>
        public static IList<Room> GetNewRoomsForNextLevel(int current)
        {
            IList<Room> rooms = new List<Room>();
            foreach (var articleId in _articlesCountRestrictions.Keys)
            {
                var current1 = GetCountForArticle(articleId, current);
                var next = GetCountForArticle(articleId, current + 1);
                if (current1 < next)
                {
                    rooms.Add(DataHelper.GetRoom(articleId, 1, 1));
                }
            }
            return rooms;
        }

        /// <summary>
        /// Same comparison on the maximum grade limit, so an article can appear in both lists.
        /// </summary>
        public static IList<Room> GetNewGradesForNextLevel(int current)
        {
            IList<Room> rooms = new List<Room>();
            foreach (var articleId in _articlesCountRestrictions.Keys)
            {
                var current1 = GetMaxGradeForArticle(articleId, current);
                var next = GetMaxGradeForArticle(articleId, current + 1);
                if (current1 < next)
                {
                    rooms.Add(DataHelper.GetRoom(articleId, 1, 1));
                }
            }
            return rooms;
        }
    }
}
