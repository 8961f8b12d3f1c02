/*
 * Identifies a unit's visual by its skeleton visual state plus a left flag. Two ids are equal only
 * when both the state and the flag match, so an id can serve as a dictionary or set key.
 */
using Sh.Animations;

namespace Sh.Units.Photo
{
    public class UnitVisualId
    {
        private readonly SkeletonVisualState _visualState;
        private readonly bool _left;

        public UnitVisualId(SkeletonVisualState visualState, bool left)
        {
            _visualState = visualState;
            _left = left;
        }

        public override bool Equals(object obj)
        {
            var id = obj as UnitVisualId;

            if (id == null)
            {
                return false;
            }

            return _visualState.Equals(id._visualState) && _left == id._left;
        }

        public override int GetHashCode()
        {
            // Subtracting 1 for left ids keeps equal ids hashing equally, and gives the left and
            // right ids of one state different hashes.
            return _visualState.GetHashCode() - (_left == false ? 0 : 1);
        }

        public SkeletonVisualState GetState()
        {
            return _visualState;
        }
    }
}
