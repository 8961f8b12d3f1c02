/*
 * Places a chat under a parent Transform and controls its display, its visibility check, its
 * context button and its counter.
 */
using Sh.Chat;
using static Sh.UnityUI.Screens.MainScreen;
using UnityEngine;

namespace Sh.UnityUI
{
    public interface IChatManager
    {
        void AddChatTo(Transform parent);
        void ShowChat();
        void HideChat();
        bool IsChatShowNow();
        ContextButton CreateChatContextButton();
        
        void SetChatCounter(int value);
    }
}
