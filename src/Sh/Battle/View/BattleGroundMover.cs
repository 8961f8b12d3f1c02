/*
 * Stores the slot number and camera-follow factor that BattleGroundController assigns to a
 * background part and reads when positioning it.
 */
using UnityEngine;

namespace Sh.Battle.View {
    public class BattleGroundMover : MonoBehaviour {
        public int PartNum { get; private set; }

        public float MoveFactor { get; private set; }

        public void SetMoveFactor(float moveFactor) {
            MoveFactor = moveFactor;
        }

        public void SetPartNum(int partNum) {
            PartNum = partNum;
        }
    }
}
