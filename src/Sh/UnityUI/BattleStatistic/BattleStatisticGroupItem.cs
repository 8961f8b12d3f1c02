/*
 * Fills the four labels of a wave header row from the same values a group-start
 * BattleStatisticData carries: wave number, player level, player name and rating, with the numbers
 * written via ToString.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleStatistic
{
    public class BattleStatisticGroupItem : MonoBehaviour
    {
        [SerializeField] private Text _wave;
        [SerializeField] private Text _level;
        [SerializeField] private Text _name;
        [SerializeField] private Text _rating;

        public void Init(int wave, int level, string playerName, int rating)
        {
            _wave.text = wave.ToString();
            _level.text = level.ToString();
            _name.text = playerName;
            _rating.text = rating.ToString();
        }
    }
}
