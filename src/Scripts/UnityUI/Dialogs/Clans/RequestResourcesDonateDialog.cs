namespace Scripts.UnityUI.Dialogs.Clans
{
    using Sh;
    using Sh.Settings;
    using Sh.UnityUI;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Lets a clan member ask the clan mates for one resource: one entry per resource that the clan
    /// hall's grade allows, showing the amount a request brings; a click sends the request.
    /// </summary>
    public class RequestResourcesDonateDialog : BaseDialog
    {
        [SerializeField]
        private RectTransform _itemsHolder;

        [SerializeField]
        private PriceView _itemPrefab;

        protected void Start()
        {
            var grade = Main.Instance.Session.ClanManager.GetClanRoomGrade();
            foreach (var setting in DataHelper.Clans.GetDonateSettingsForGrade(grade))
            {
                var resourceType = setting.ResourceType;
                var item = Instantiate(_itemPrefab, _itemsHolder, false);
                item.Init(resourceType, setting.DonatePieceSize * setting.DonatePiecesCount, false);
                var button = item.GetComponent<Button>();
                if (button == null) button = item.gameObject.AddComponent<Button>();
                button.onClick.AddListener(() => OnResourceClick(resourceType));
            }
        }

        private void OnResourceClick(ResourceType resourceType)
        {
            Hide();
            Main.Instance.Session.ClanManager.GetDonateSystem().RequestDonate(resourceType);
        }
    }
}
