/*
 * Lets the player view and rename an animal. If the animal has no user name and this is not a
 * visited location, the forced naming block replaces the normal one, and the current name is saved
 * as the animal's name. A submitted name is trimmed and filtered, then kept only at 1 to 10
 * characters, else the old name is saved again. Destroying the dialog sets the animal back to
 * roaming.
 */
using System;
using Sh.Animals;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class AnimalInfoDialog : BaseDialog
    {
        [SerializeField] private InputField _nameForced;
        [SerializeField] private InputField _nameNormal;
        [SerializeField] private GameObject _forcedBlock;
        [SerializeField] private GameObject _normalBlock;
        [SerializeField] private GameObject _editIcon;

        private Animal _animal;

        public void Init(Animal animal)
        {
            _animal = animal;
            _nameNormal.characterLimit = 10;
            _nameForced.characterLimit = 10;

            Refresh();
        }

        private void Refresh()
        {
            bool hasName = _animal.HasUserName();
            bool locationToVisit = Game.IsVisitLocation();
            // The forced block appears only at the player's own location, for an animal with no
            // user name yet.
            bool forced = !hasName && !locationToVisit;

            if (!locationToVisit && !hasName)
            {
                _animal.SetName(_animal.GetName());
            }

            _normalBlock.SetActive(!forced);
            _forcedBlock.SetActive(forced);

            _nameNormal.text = _animal.GetName();
            _nameNormal.interactable = !locationToVisit;

            _editIcon.SetActive(!locationToVisit);
        }

        public void OnNormalTextSubmitted()
        {
            NameEntered(_nameNormal.text);
        }

        public void OnForcedTextTextSubmitted()
        {
            NameEntered(_nameForced.text);
        }

        private void NameEntered(string newName)
        {
            // Submits arriving while the dialog is inactive or disabled are ignored.
            if (!isActiveAndEnabled)
            {
                return;
            }

            newName = BadWordsFilter.ReplaceBadWords(newName.Trim());
            // Length is checked after trimming and filtering; e.g. "   " trims to empty, fails,
            // and the old name is written back.
            bool success = newName.Length >= 1 && newName.Length <= 10;
            _animal.SetName(success ? newName : _animal.GetName());
            Refresh();
        }

        private void OnDestroy()
        {
            if (_animal != null)
            {
                _animal.SetRoaming();
            }
        }
    }
}
