/*
 * Lays out tourney participant panels as a pyramid: the k-th serialized row holds at most k
 * panels, filled top to bottom and left to right in place order. Init walks the rows, hides any
 * row with nobody left to show, makes sure each used row has enough child panels from the prefab,
 * and initializes them with the participants at successive places. It then raises RowsChanged with
 * the number of rows it showed.
 */
using System;
using Sh.Tourney;
using Sh.UI;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen.Ui
{
    public class TourneyDialogParticipantsBlock : MonoBehaviour
    {
        [SerializeField] private TourneyParticipantPanel _participantPrefab;
        
        [Header("Horizontal layouts for participants (top to down)")]
        [SerializeField] private RectTransform[] _horizontalLayouts;

        public event Action<int> RowsChanged;

        public void Init(TourneyInfo info, bool tourneyFinished, Action<TourneyParticipantInfo> onParticipantClick)
        {
            var horizontalLayoutsIndex = 0;
            var participantIndex = 0;
            
            var participantsCount = info.ParticipantsCount;

            var usedRowsCount = 0;
            
            // Fullfill lines one by one and left to right
            foreach (var horizontalLayout in _horizontalLayouts)
            {
                // Incremented before use, so the first row allows 1 panel, the second 2, and so
                // on; with n rows at most n(n+1)/2 participants are shown and any beyond that are
                // left out.
                horizontalLayoutsIndex++;
                
                // Current line participants count
                var lineParticipantsCount = Mathf.Min(horizontalLayoutsIndex, participantsCount - participantIndex);

                // Check if not more participants left to show
                if (lineParticipantsCount <= 0)
                {
                    horizontalLayout.gameObject.SetActive(false);
                    continue;
                }
                
                usedRowsCount++;
                
                horizontalLayout.gameObject.SetActive(true);
                horizontalLayout.EnsureChildrenCount(_participantPrefab, lineParticipantsCount);

                // Only the first lineParticipantsCount children are initialized; participantIndex
                // carries on across rows so places continue from the previous row.
                for (var i = 0; i < lineParticipantsCount; i++)
                {
                    var child = horizontalLayout.GetChild(i);
                    var participantPanel = child.GetComponent<TourneyParticipantPanel>();
                    // Places are 1-based, so the zero-based running index is shifted by one.
                    participantPanel.Init(
                        info.GetParticipantAtPlace(participantIndex + 1),
                        onParticipantClick,
                        info,
                        tourneyFinished);
                    participantIndex++;
                }
            }
            
            // Notify for details window to resize
            RowsChanged?.Invoke(usedRowsCount);
        }
    }
}
