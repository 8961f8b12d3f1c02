/*
 * Shows one row of reward previews for a single place or a range of places. A single place gets a
 * place image and a colour for places 1 to 3; a range gets only text.
 */
using System.Collections.Generic;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
    public class TourneyRewardsPreviewPanel : MonoBehaviour
    {
        [SerializeField] private Place _place;
        [SerializeField] private Text _placeText;
        [SerializeField] private TourneyPageNoTourneyRewardsBlock _rewards;

        public void Init(Sh.Settings.IntRange places, IList<Reward> rewards, int maxCount)
        {
            // Example: places 4 to 10 passes -1, so the place image is hidden, the text is not
            // recoloured, and the range text is used. Places 2 to 2 passes 2, so it gets the
            // second image and colour.
            Init(
                places.Min != places.Max ? -1 : places.Min,
                places.Min != places.Max
                ? Localization.Get("LID.TourneyDialog.NoTourneyPage.PlacesRange$1$2", places.Min, places.Max)
                : Localization.Get("LID.TourneyDialog.NoTourneyPage.Place$1", places.Min), rewards, maxCount);
        }

        void ColorText(int place)
        {
            // Places outside 1 to 3, including -1, leave the text colour as it was.
            if (place > 0 && place < 4) {
                switch (place) {
                    case 1:
                        _placeText.color = Palette.TournamentPlace.First;
                        break;
                    case 2:
                        _placeText.color = Palette.TournamentPlace.Second;
                        break;
                    case 3:
                        _placeText.color = Palette.TournamentPlace.Third;
                        break;
                }
            }
        }

        private void Init(int placeForImage, string placesText, IList<Reward> rewards, int maxCount)
        {
            _place.Show(placeForImage);
            _placeText.text = placesText;
            ColorText(placeForImage);

            _rewards.Init(rewards, maxCount);
        }

        [System.Serializable]
        private class Place
        {
            [SerializeField] private GameObject _gameObject;
            [SerializeField] private Image _placeImage;
            [SerializeField] private Sprite[] _placeSprites;

            /// <summary>
            /// Takes a 1-based place. Example: place 1 uses _placeSprites[0]. Any place with no
            /// sprite, such as -1, hides the image object.
            /// </summary>
            public void Show(int place)
            {
                --place;

                if (place < 0 || place >= _placeSprites.Length)
                {
                    _gameObject.SetActive(false);
                    return;
                }

                _placeImage.sprite = _placeSprites[place];
                _gameObject.SetActive(true);
            }
        }
    }
}
