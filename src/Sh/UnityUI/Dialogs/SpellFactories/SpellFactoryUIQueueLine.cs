/*
 * Toggles the end pieces of one row's connector line. Each side shows at most one piece, and
 * Nothing hides every piece on that side.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
    public class SpellFactoryUIQueueLine : MonoBehaviour
    {
        public enum CornerType
        {
            Arrow,
            End,
            Corner,
            Nothing
        };

        [SerializeField] private GameObject _arrow;
        [SerializeField] private GameObject _leftEnd;
        [SerializeField] private GameObject _leftCorner;
        [SerializeField] private GameObject _rightEnd;
        [SerializeField] private GameObject _rightCorner;

        public void Init(CornerType left, CornerType right)
        {
            // Only the left side has an arrow object, so passing Arrow as right leaves that side
            // blank.
            _arrow.SetActive(left == CornerType.Arrow);

            _leftEnd.SetActive(left == CornerType.End);
            _leftCorner.SetActive(left == CornerType.Corner);

            _rightEnd.SetActive(right == CornerType.End);
            _rightCorner.SetActive(right == CornerType.Corner);
        }
    }
}
