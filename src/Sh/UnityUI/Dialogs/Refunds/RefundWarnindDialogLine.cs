/*
 * Displays one line of text in the refund warning dialog's list, set through Init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Refunds
{
    public class RefundWarnindDialogLine : MonoBehaviour
    {
        [SerializeField]
        private Text _text;

        public void Init(string text)
        {
            _text.text = text;
        }
    }
}
