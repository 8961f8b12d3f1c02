using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// What a battle is computed from: the prepared initial state, the standard slots of each
    /// side by weapon role, and how far from its slot a unit enters the field.
    /// The field is 18 wide (x 0..18) and 10 high (y -5..5): attackers stand left, defenders
    /// right, melee in front. Each role's list holds every slot of its side, its own column first,
    /// so a side of up to 15 units always finds a slot. Units without a weapon (UNKNOWN_ROLE) take
    /// the melee order.
    /// </summary>
    public class BattleSettings
    {
        private static readonly double[] _rowsY = { 0, 2, -2, 4, -4 };

        public BattleInitialState BattleState { get; set; }

        public Dictionary<WeaponRole, List<Vector2d>> AttackerLocationRules { get; set; }
            = CreateLocationRules(7, 5, 3);

        public Dictionary<WeaponRole, List<Vector2d>> DefenderLocationRules { get; set; }
            = CreateLocationRules(11, 13, 15);

        /// <summary>
        /// Attackers enter from the left of their slot, defenders from the right.
        /// </summary>
        public Vector2d StartOffset { get; set; } = new Vector2d(4, 0);

        private static Dictionary<WeaponRole, List<Vector2d>> CreateLocationRules(double meleeX, double middleX, double rangeX)
        {
            return new Dictionary<WeaponRole, List<Vector2d>>
            {
                { WeaponRole.UNKNOWN_ROLE, Column(meleeX, middleX, rangeX) },
                { WeaponRole.MELEE_ROLE, Column(meleeX, middleX, rangeX) },
                { WeaponRole.MIDDLE_ROLE, Column(middleX, meleeX, rangeX) },
                { WeaponRole.RANGE_ROLE, Column(rangeX, middleX, meleeX) }
            };
        }

        private static List<Vector2d> Column(params double[] columnsX)
        {
            var result = new List<Vector2d>();
            foreach (var x in columnsX)
            {
                foreach (var y in _rowsY)
                {
                    result.Add(new Vector2d(x, y));
                }
            }
            return result;
        }
    }
}
