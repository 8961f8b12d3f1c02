/*
 * Shows the defends recorded since the player last looked. Start copies
 * AttackLogCommand.NewDefends, sorts them newest first, builds one row per defend and shows their
 * summed rating change with an explicit sign. If there are none, it logs an error and hides at
 * once. Both buttons close the dialog, and one opens the attack log first.
 */
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using Sh.UI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class NewDefencesDialog : BaseDialog
    {
        [SerializeField]
        private Image _donaldImage;

        [SerializeField]
        private Text _ratingDeltaText;

        [SerializeField]
        private NewDefencesDialogElement _elementPrefab;

        [SerializeField]
        private Transform _elementsParent;

        [SerializeField]
        private RawIconLoader _iconLoader;

        protected void Awake()
        {
            _iconLoader.Load(_donaldImage, () => _donaldImage.gameObject.SetActive(true), "DonaldSmall");
        }

        public void Start()
        {
            // The defends are copied into a local list so the in-place sort below works on that
            // list.
            var source = new System.Collections.Generic.List<NewDefendsResponse.Types.Defend>(AttackLogCommand.NewDefends.GetNewDefends());
            if (source.Count == 0)
            {
                Sh.Utils.Log.Logger.Error("NewDefencesDialog.Start no new defends");
                Hide(true);
                return;
            }
            // Descending by BattleTime: b minus a puts the latest battle first.
            source.Sort((a, b) => b.BattleTime - a.BattleTime);
            // Any rows already under the parent are cleared before the new ones are added.
            UIUtils.DestroyChildren(_elementsParent);
            var totalRatingDelta = 0;
            foreach (var defend in source)
            {
                totalRatingDelta += defend.RatingDelta;
                var element = Instantiate(_elementPrefab);
                element.Init(defend);
                element.transform.SetParent(_elementsParent, false);
            }
            // Example: deltas +5 and -12 sum to -7 and display as "-7". A sum of 0 shows "0" with
            // no sign.
            _ratingDeltaText.text = (totalRatingDelta > 0 ? "+" : (totalRatingDelta == 0 ? string.Empty : "-")) + StringUtils.FormatInt(System.Math.Abs(totalRatingDelta));
        }

        public void OnOkClick()
        {
            Hide(false);
        }

        public void OnShowHistoryClick()
        {
            Main.Instance.GuiManager.ShowDialog<AttackLogDialog>();
            Hide(false);
        }
    }
}
