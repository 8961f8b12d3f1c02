/*
 * Describes how to photograph a unit: facing, extra scale, weapon visibility and whether the
 * photographed object is destroyed. Default and ChildBorn differ only in Scale, 1 versus 1.35.
 * TurnRight and DestroyUnit change the struct they are called on and return a copy. On a variable
 * both the variable and the result change; on a temporary such as Default.TurnRight() only the
 * result does.
 */
namespace Sh.Units
{
    public struct UnitPhotoSettings
    {
        public DirectionType Direction { get; private set; }
        public bool DestroyUnitAfterPhoto { get; private set; }
        public bool ShowWeapon { get; private set; }
        public float Scale { get; private set; }

        public static UnitPhotoSettings Default
        {
            get
            {
                return new UnitPhotoSettings
                {
                    Direction = DirectionType.LEFT,
                    DestroyUnitAfterPhoto = false,
                    ShowWeapon = false,
                    Scale = 1f
                };
            }
        }

        public static UnitPhotoSettings ChildBorn
        {
            get
            {
                return new UnitPhotoSettings
                {
                    Direction = DirectionType.LEFT,
                    DestroyUnitAfterPhoto = false,
                    ShowWeapon = false,
                    Scale = 1.35f
                };
            }
        }

        public UnitPhotoSettings TurnRight()
        {
            Direction = DirectionType.RIGHT;
            return this;
        }

        public UnitPhotoSettings DestroyUnit()
        {
            DestroyUnitAfterPhoto = true;
            return this;
        }
    }
}
