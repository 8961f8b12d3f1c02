using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Trophy
{
    /// <summary>
    /// One trophy in a list: its icon, name and rarity colours; a click goes to the trophy's data
    /// and to the list's handler.
    /// </summary>
    public class TrophiesCarouselItem : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;
        [SerializeField] private Image _gradient;
        [SerializeField] private Image _glow;
        [SerializeField] private GameObject _newMark;
        [SerializeField] private Button _button;

        public TrophyData Data { get; private set; }

        public void InitForProfile(TrophyData data, Action<TrophyData> onClick)
        {
            Data = data;
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(data.IconName);
            _name.text = data.Name;
            _gradient.color = data.GradientColor;
            _glow.color = data.GlowColor;
            _newMark.SetActive(data.State == TrophyData.TrophyDataState.New);
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() =>
            {
                Data.ClickHandler(this);
                _newMark.SetActive(false);
                onClick(Data);
            });
        }
    }
}
