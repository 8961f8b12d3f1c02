/*
 * Builds the GUI hierarchy in Awake and wires the dialog, tooltip, tutorial and queue managers
 * over it. Most public members forward to those managers or to the ScreenManager and GuiFactory on
 * Main.Instance. The chat panel is created once on request and tracked until it reports its own
 * destruction.
 */
using System;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;
using Object = UnityEngine.Object;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// The game's GUI: builds the GUI root ("GuiHolder": the screen at the bottom, then dialogs, the
    /// tutorial view and tooltips) and answers for dialogs, messages, tooltips and the chat.
    /// </summary>
    public class GuiManager : MonoBehaviour, IGuiManager
    {
        private const float MessageLifetime = 3.0f;

        private Transform _messagesHolder;
        private DialogsManager _dialogs;
        private TooltipsManager _tooltips;
        private IChatLifeCycle _chat;

        public IDialogsQueue DialogsQueue { get; private set; }
        public ITutorialGuiManager TutorialGui { get; private set; }
        public IBlurredBackgroundDisplay BlurredBackground { get; private set; }
        public IDisconnectDisplay DisconnectDisplay { get; private set; }
        public IStyleController Styles { get; private set; }
        public IDialogBackground DialogBackground { get; private set; }

        /// <summary>
        /// Both events forward to _dialogs, which Awake creates, so subscribing before Awake throws
        /// a NullReferenceException.
        /// </summary>
        public event Action<BaseDialog> OnShowDialog
        {
            add { _dialogs.OnShowDialog += value; }
            remove { _dialogs.OnShowDialog -= value; }
        }

        public event Action<BaseDialog> OnHideDialog
        {
            add { _dialogs.OnHideDialog += value; }
            remove { _dialogs.OnHideDialog -= value; }
        }

        /// <summary>
        /// Unity UI draws later siblings over earlier ones, so the creation order puts Messages
        /// over Tooltips, Tooltips over Tutorial, and Tutorial over Dialogs.
        /// </summary>
        protected void Awake()
        {
            Transform root = CreateHolder("GuiHolder", transform);
            Transform dialogs = CreateHolder("Dialogs", root);
            Transform tutorial = CreateHolder("Tutorial", root);
            Transform tooltips = CreateHolder("Tooltips", root);
            _messagesHolder = CreateHolder("Messages", root);

            var blurredBackground = root.gameObject.AddComponent<BlurredBackgroundDisplay>();
            // The blur image and the dialog background are created first under Dialogs; the pool's
            // holders call SetAsLastSibling, so every dialog holder comes after them.
            var blurImage = CreateHolder("BlurredBackground", dialogs).gameObject.AddComponent<RawImage>();
            blurredBackground.Init(ref blurImage);
            var dialogBackground = CreateHolder("DialogBackground", dialogs).gameObject.AddComponent<DialogBackground>();

            var tutorialGui = new TutorialGuiManager(tutorial);
            // The holders pool is rooted at the Dialogs holder, so each open dialog gets its own
            // child of it.
            _dialogs = new DialogsManager(new DialogManagerSetup
            {
                dialogBackground = dialogBackground,
                tutorialGuiManager = tutorialGui,
                guiHoldersPool = new GuiHoldersPool(dialogs),
                blurredBackgroundDisplay = blurredBackground,
            });
            _tooltips = new TooltipsManager(tooltips);

            // The queue subscribes to _dialogs' hide event in its constructor, so it needs
            // _dialogs to exist first.
            DialogsQueue = new DialogsQueue(_dialogs);
            TutorialGui = tutorialGui;
            BlurredBackground = blurredBackground;
            DialogBackground = dialogBackground;
            DisconnectDisplay = root.gameObject.AddComponent<DisconnectDisplay>();
            Styles = root.gameObject.AddComponent<StyleController>();
        }

        private static Transform CreateHolder(string name, Transform parent)
        {
            // RectTransform makes the holder usable in UI layout; passing false to SetParent keeps
            // its local position and scale rather than its world position.
            Transform holder = new GameObject(name, typeof(RectTransform)).transform;
            holder.SetParent(parent, false);
            return holder;
        }

        public T ShowDialog<T>() where T : BaseDialog
        {
            return _dialogs.ShowDialog<T>();
        }

        public bool HasDialog<T>() where T : BaseDialog
        {
            return _dialogs.HasDialog<T>();
        }

        public bool HasActiveDialogs()
        {
            return _dialogs.HasActiveDialogs();
        }

        public bool TryPerformActionOnActiveDialog<T>(Action<T> action) where T : BaseDialog
        {
            return _dialogs.TryPerformActionOnActiveDialog(action);
        }

        public void CloseActiveDialogs()
        {
            _dialogs.CloseActiveDialogs();
        }

        /// <summary>
        /// Unused resources are unloaded only after tooltips and dialogs have been closed.
        /// </summary>
        public void CloseAndUnloadAll()
        {
            _tooltips.HideAll();
            _dialogs.CloseActiveDialogs();
            Main.Instance.GuiFactory.UnloadUnusedResources();
        }

        /// <summary>
        /// The back button: the newest tooltip, else the top dialog, else the current screen takes
        /// it.
        /// </summary>
        public void HandleBack()
        {
            // The checks short-circuit: dialogs are asked only if no tooltip took the back press,
            // and the screen only if neither returned true.
            if (!_tooltips.HandleBack() && !_dialogs.HandleBack())
            {
                Main.Instance.ScreenManager.HandleBack();
            }
        }

        public void HandleBackAsExitGame()
        {
            _dialogs.HandleBackAsExitGame();
        }

        public LoadingScreen ShowLoadingScreen()
        {
            return Main.Instance.ScreenManager.ShowScreen<LoadingScreen>();
        }

        public void ShowMessage(string message)
        {
            ShowMessage(message, Color.white);
        }

        /// <summary>
        /// The message stays on screen for a few seconds, newest on top.
        /// </summary>
        public void ShowMessage(string message, Color color)
        {
            Logger.Log("GuiManager.ShowMessage " + message);
            // Each message is a new Text under Messages; being the last child, the newest draws on
            // top.
            Text text = CreateHolder("ScreenMessage", _messagesHolder).gameObject.AddComponent<Text>();
            text.text = message;
            text.color = color;
            // Destroy with a delay removes the message after MessageLifetime, 3 seconds.
            Object.Destroy(text.gameObject, MessageLifetime);
        }

        public T ShowTooltip<T>(GuiBase owner, Vector3 position) where T : BaseTooltip
        {
            return _tooltips.ShowTooltip<T>(owner, position);
        }

        public void AddChatTo(Transform parent)
        {
            // While a chat exists, later calls are ignored even with a different parent.
            if (_chat != null)
            {
                return;
            }

            _chat = ChatPanel.InstantiateChatPanel(parent);
            // _chat is cleared only if the destroyed panel is still the current one; after that,
            // AddChatTo can create a new panel.
            _chat.OnDestroy += chat =>
            {
                if (_chat == chat)
                {
                    _chat = null;
                }
            };
        }

        public void ShowChat()
        {
            if (_chat != null)
            {
                _chat.Show();
            }
        }

        public void HideChat()
        {
            if (_chat != null)
            {
                _chat.Hide();
            }
        }

        public bool IsChatShowNow()
        {
            return _chat != null && _chat.IsShowNow();
        }

        public MainScreen.ContextButton CreateChatContextButton()
        {
            // Without a chat, this returns the default ContextButton value.
            return _chat != null ? _chat.CreateContextButton() : default(MainScreen.ContextButton);
        }

        public void SetChatCounter(int value)
        {
            if (_chat != null)
            {
                _chat.SetCounter(value);
            }
        }
    }
}
