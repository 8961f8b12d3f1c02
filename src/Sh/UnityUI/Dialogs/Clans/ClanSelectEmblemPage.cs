/*
 * Edits the four emblem ids held in fields, starting from the emblem on the context's ClanInfo.
 * Each click steps one id through its list from the clan settings and redraws the preview from a
 * freshly built emblem. Done writes the emblem back to the ClanInfo and returns the dialog to the
 * back context, opening the first page of its Pages.
 */
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Clans
{
    /// <summary>
    /// Emblem choice for a clan being created or edited: each part (frame, back, icon, icon colour)
    /// steps through the clan settings' list with wraparound. Done returns to the page it came from
    /// with the emblem set on its CreateClanInfo.
    /// </summary>
    public class ClanSelectEmblemPage : AbstractClanPage
    {
        [SerializeField]
        private ClanEmblemView _emblemView;

        private int _frameId;
        private int _backId;
        private int _iconId;
        private int _iconColorId;

        protected override void Init()
        {
            ClanInfo.Types.ClanEmblem emblem = _context.ClanInfo.Emblem;
            _frameId = emblem.FrameId;
            _backId = emblem.BackId;
            _iconId = emblem.IconId;
            _iconColorId = emblem.IconColorId;
            Refresh();
        }

        protected override void ClearPage()
        {
        }

        private ClanInfo.Types.ClanEmblem CreateEmblem()
        {
            return new ClanInfo.Types.ClanEmblem(_frameId: _frameId, _backId: _backId, _iconId: _iconId, _iconColorId: _iconColorId);
        }

        private void Refresh()
        {
            _emblemView.Init(CreateEmblem());
        }

        private static int Step(IList<int> ids, int current, int step)
        {
            // An id that is not in the list restarts at the first entry whatever the step;
            // otherwise the index moves by step and wraps both ways.
            int index = ids.IndexOf(current);
            // Adding Count before the second modulo handles C#'s negative remainder. With 4 ids,
            // index 3 and step 1 gives (4 % 4 + 4) % 4 = 0, and index 0 with step -1 gives (-1 % 4
            // + 4) % 4 = 3.
            return ids[((index < 0 ? 0 : index + step) % ids.Count + ids.Count) % ids.Count];
        }

        public void OnFrameClick(int step)
        {
            _frameId = Step(DataHelper.Clans.GetEmblemFrames().Select(item => item.Id).ToList(), _frameId, step);
            Refresh();
        }

        public void OnBackClick(int step)
        {
            _backId = Step(DataHelper.Clans.GetEmblemBacks().Select(item => item.Id).ToList(), _backId, step);
            Refresh();
        }

        public void OnIconClick(int step)
        {
            _iconId = Step(DataHelper.Clans.GetEmblemIcons().Select(item => item.Id).ToList(), _iconId, step);
            Refresh();
        }

        public void OnIconColorClick(int step)
        {
            _iconColorId = Step(DataHelper.Clans.GetEmblemColors().Select(item => item.Id).ToList(), _iconColorId, step);
            Refresh();
        }

        public void OnDoneClick()
        {
            _context.ClanInfo.SetEmblem(CreateEmblem());
            // The page shown after Done is the first entry of the back context's Pages, whichever
            // page the player came from.
            _context.Dialog.SetPages(_context.BackContext, _context.BackContext.Pages.Values.First());
        }
    }
}
