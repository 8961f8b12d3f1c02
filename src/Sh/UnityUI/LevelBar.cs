using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The level badge of the location's owner at the top of a screen, coloured by where it is
    /// shown; a click on it runs the screen's action (the owner's profile). The new-present mark
    /// is shown while there are presents not yet viewed.
    /// </summary>
    public class LevelBar : MonoBehaviour
    {
        public enum LevelBarType
        {
            Main,
            BattleMap,
            Visit,
            Scout,
        }

        [SerializeField] private Text _level;
        [SerializeField] private Image _back;
        [SerializeField] private Button _button;
        [SerializeField] private GameObject _newPresent;

        private Action _onClick;

        public void Init(Action onClick, LevelBarType type)
        {
            _onClick = onClick;
            _button.onClick.RemoveListener(OnClick);
            _button.onClick.AddListener(OnClick);
            _back.color = GetColor(type);
            _newPresent.SetActive(false);
            // The badge follows the owner's level: it is set up before the level manager gets its
            // level, and shows each level set after.
            LevelManager levelManager = Game.Instance.Location.LevelManager;
            if (levelManager != null)
            {
                levelManager.ChangedEvent.Remove(UpdateLevel);
                levelManager.ChangedEvent.Add(UpdateLevel);
            }
            UpdateLevel();
        }

        protected void OnDestroy()
        {
            if (Game.Instance != null && Game.Instance.Location != null && Game.Instance.Location.LevelManager != null)
            {
                Game.Instance.Location.LevelManager.ChangedEvent.Remove(UpdateLevel);
            }
        }

        public void UpdateLevel()
        {
            LevelManager levelManager = Game.Instance.Location.LevelManager;
            if (levelManager != null && levelManager.CurrentLevel != null)
            {
                _level.text = levelManager.CurrentLevel.Level_.ToString();
            }
        }

        public void TryShowNewPresent()
        {
            _newPresent.SetActive(Main.Instance.Session.Presents.HasAnyNotViewedPresents());
        }

        private void OnClick()
        {
            if (_onClick != null)
            {
                _onClick();
            }
        }

        private static Color GetColor(LevelBarType type)
        {
            switch (type)
            {
                case LevelBarType.Visit:
                    return Palette.LevelBar.VisitFriend;
                case LevelBarType.Scout:
                    return Palette.LevelBar.ScoutEnemy;
                default:
                    return Palette.LevelBar.AtHome;
            }
        }
    }
}
