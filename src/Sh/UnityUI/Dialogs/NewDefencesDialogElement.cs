/*
 * Fills one row of the new defences list with the attacker's name and level, plus a coloured
 * result text.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class NewDefencesDialogElement : MonoBehaviour
    {
        [SerializeField]
        private Text _name;

        [SerializeField]
        private Text _result;

        [SerializeField]
        private Text _level;

        [SerializeField]
        private Palette.Text _winColor;

        [SerializeField]
        private Palette.Text _loseColor;

        public void Init(NewDefendsResponse.Types.Defend defend)
        {
            _name.text = defend.Attacker.Name;
            _level.text = defend.Attacker.Level.ToString();
            // The mapping is inverted: DEFEAT shows the Victory text in the win colour, while WIN
            // and ALL_DEFEAT show the Lose text.
            switch (defend.Result)
            {
                case BattleResultType.DEFEAT:
                    _result.text = Localization.Get("LID.NewDefencesDialog.Victory");
                    _result.color = Palette.GetColor(_winColor);
                    break;

                case BattleResultType.WIN:
                case BattleResultType.ALL_DEFEAT:
                    _result.text = Localization.Get("LID.NewDefencesDialog.Lose");
                    _result.color = Palette.GetColor(_loseColor);
                    break;

                // An unknown result logs an error and clears the text but leaves the previous
                // colour in place.
                default:
                    Sh.Utils.Log.Logger.Error("NewDefencesDialogElement.Init unknown result " + defend.Result);
                    _result.text = string.Empty;
                    break;
            }
        }
    }
}
