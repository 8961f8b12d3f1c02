/*
 * Portrait slot in the battle statistics that shows a unit's photo, its battle class icon and a
 * boss or plain frame, and opens the mob description dialog when clicked. Init with a BattleObject
 * looks up mob settings through ExtractSettings, and SetBattleClass, UpdateFrameState and OnClick
 * rely on those settings. Init with a UnitViewEntry sets only the photo.
 */
using Scripts.UnityUI.Dialogs;
using Sh.ServerInteraction;
using Sh.Session;
using Sh.Settings;
using Sh.Units;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleStatistic
{
    public class BattleStatisticUnitSlot : MonoBehaviour
    {
        [SerializeField] private RawImage _unitPhoto;
        [SerializeField] private Image _classImage;
        [SerializeField] private Image _classFrame;
        [SerializeField] private Image _simpleFrame;
        [SerializeField] private GameObject _bossFrame;
        [SerializeField] private RectTransform _classIconBack;
        [SerializeField] private Image _backLayer;

        private BattleObject _battleObject;
        private MobSettings _mobSettings;
        private BattleClass _battleClass;

        public void InitColor(Color backgroundColor, Color frameColor)
        {
            _backLayer.color = backgroundColor;
            _simpleFrame.color = frameColor;
            _classFrame.color = frameColor;
        }

        public void Init(UnitViewEntry unit)
        {
            // The UV rect is reset to the full texture before each photo is applied.
            _unitPhoto.uvRect = new Rect(0, 0, 1, 1);
            UnitPhotoComponent.Apply(_unitPhoto, unit);
        }

        public void Init(BattleObject unit)
        {
            _unitPhoto.uvRect = new Rect(0, 0, 1, 1);
            _battleObject = unit;

            // ExtractSettings throws when the object has no battle unit, so this Init needs one;
            // the settings are looked up by the unit's SourceId.
            _mobSettings = ExtractSettings();
            SetBattleClass(_mobSettings.BattleClass);
            UnitPhotoComponent.Apply(_unitPhoto, unit, UnitPhotoSettings.Default.DestroyUnit());
            UpdateFrameState();
        }

        public void SetBattleClass(BattleClassType battleClassType)
        {
            // NONE hides the whole icon backing and leaves _battleClass unchanged; a class with an
            // empty icon name hides both the icon and its backing.
            if (battleClassType == BattleClassType.NONE)
            {
                _classIconBack.gameObject.SetActive(false);
            }
            else
            {
                _battleClass = DataHelper.GetBattleClass(battleClassType);
                if (string.IsNullOrEmpty(_battleClass.Icon))
                {
                    _classImage.gameObject.SetActive(false);
                    _classIconBack.gameObject.SetActive(false);
                }
                else
                {
                    _classIconBack.gameObject.SetActive(true);
                    _classImage.gameObject.SetActive(true);
                    _classImage.sprite = Main.Instance.SpriteStorages.BattleClasses.GetSprite(_battleClass.Icon);
                }
            }
        }

        private void UpdateFrameState()
        {
            // Only MOBBOSS gets the boss frame; every other class gets the plain frame.
            bool bossUnit = _mobSettings.BattleClass == BattleClassType.MOBBOSS;
            _simpleFrame.gameObject.SetActive(!bossUnit);
            _bossFrame.SetActive(bossUnit);
        }

        public void OnClick()
        {
            PveMobDescription petDialog = Main.Instance.GuiManager.ShowDialog<PveMobDescription>();
            // Uses the battle object when there is one, otherwise the stored settings; after the
            // UnitViewEntry Init both are null, and the dialog opens without its Init being
            // called.
            if (_battleObject != null)
            {
                petDialog.Init(_battleObject, _battleClass, _mobSettings.Description);
            }
            else if (_mobSettings != null)
            {
                petDialog.Init(_mobSettings, _battleClass, _mobSettings.Description);
            }
        }
        
        public MobSettings ExtractSettings()
        {
            if (!_battleObject.HasUnit)
            {
                throw new System.Exception("invalid battleObject. Can't find Battle Unit");
            }

            BattleUnit unit = _battleObject.Unit;
            int unitId = unit.SourceId;
            return DataHelper.GetMobSettings(unitId);
        }
    }
}
