using System;
using Sh.Settings;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// Over a unit whose training cycle is over: the trained stat and its gain; a tap collects it.
    /// </summary>
    public class TrainingCompleteIcon : MonoBehaviour
    {
        [SerializeField] private Image _statIcon;
        [SerializeField] private Text _value;
        [SerializeField] private Button _button;

        public event Action OnRealizeClickActivity;

        public void Init(Unit unit, UnitStat stat, int delta)
        {
            _statIcon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(stat);
            _value.text = "+" + delta;
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(Click);
        }

        public void SetVisibility(bool visible)
        {
            gameObject.SetActive(visible);
        }

        public void Click()
        {
            if (OnRealizeClickActivity != null)
                OnRealizeClickActivity();
        }
    }
}
