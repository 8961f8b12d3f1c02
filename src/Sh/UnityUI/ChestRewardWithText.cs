using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A line of a chest's content told in words (its icon is on the prefab of its reward kind).
    /// </summary>
    public class ChestRewardWithText : MonoBehaviour
    {
        [SerializeField] private Text _text;

        public void Init(string text)
        {
            _text.text = text;
        }
    }
}
