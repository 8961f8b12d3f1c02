using Sh.Location;
using Sh.UnityUI.Dialogs;

namespace Sh.Animals
{
    /// <summary>
    /// A pet roaming the location (an animal reward or purchase), described by its settings. A tap
    /// stops it and opens its info dialog, where the player may name it.
    /// </summary>
    public class Animal : SelectableByColliderObject
    {
        public Settings.Animal Proto { get; private set; }

        private string _userName;
        private bool _roaming = true;

        public void Init(Settings.Animal proto)
        {
            Proto = proto;
            name = "Animal_" + proto.Id;
        }

        public override void Select()
        {
            _roaming = false;
            Main.Instance.GuiManager.ShowDialog<AnimalInfoDialog>().Init(this);
        }

        public void SetRoaming()
        {
            _roaming = true;
        }

        public bool HasUserName()
        {
            return !string.IsNullOrEmpty(_userName);
        }

        public string GetName()
        {
            return HasUserName() ? _userName : Localization.Get(Proto.DefaultNameLID);
        }

        public void SetName(string newName)
        {
            _userName = newName;
        }

        public void SetEditorState(bool editorEnabled)
        {
            // Like units, animals are hidden while the location editor is open.
            gameObject.SetActive(!editorEnabled);
        }
    }
}
