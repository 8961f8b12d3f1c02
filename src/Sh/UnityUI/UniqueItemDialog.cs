using Sh.Lottery;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Showcase of a unique item prize: its name.
    /// </summary>
    public class UniqueItemDialog : BaseDialog
    {
        [SerializeField] private Text _titleText;

        public void Init(ILotteryPrize prize)
        {
            _titleText.text = prize.GetName();
        }
    }
}
