/*
 * Runs the HUD shown while visiting another player's location: a level bar, the owner's rating,
 * and chat attached to the screen. Awake creates the level bar, and Init fills in the visited
 * owner's data once the location is known. Both back and go-home reload the scene with
 * ReloadReason.ReturnFromVisit, but back first closes the chat if it is open.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
   public class VisitScreen : BaseScreen
   {
      [SerializeField]
      private LevelBar _levelBarPrefab;

      [SerializeField]
      private RectTransform _levelBarContainer;

      [SerializeField]
      private Text _rating;

      private LevelBar _level;

      private void Awake()
      {
         _level = Instantiate(_levelBarPrefab);
         _level.Init(OnProfileClicked, LevelBar.LevelBarType.Visit);
         // worldPositionStays false keeps the prefab's local layout under the container.
         _level.transform.SetParent(_levelBarContainer, false);
      }

      public void Init()
      {
         Main.Instance.GuiManager.AddChatTo(transform);
         // Read with an 'as' cast and dereferenced directly, so Init expects the current location
         // to be a VisitedLocation.
         VisitedLocation loc = Game.Instance.Location as VisitedLocation;
         _rating.text = StringUtils.FormatInt(loc.Owner.Rating);
         _level.UpdateLevel();
      }

      public override void HandleBack()
      {
         // The first back press closes an open chat; only a later press leaves the visit.
         if (Main.Instance.GuiManager.IsChatShowNow())
         {
            Main.Instance.GuiManager.HideChat();
         }
         else
         {
            Main.Instance.SceneController.Reload(ReloadReason.ReturnFromVisit);
         }
      }

      public override bool ShouldBeCached()
      {
         return false;
      }

      public void HandleGoHome()
      {
         Main.Instance.SceneController.Reload(ReloadReason.ReturnFromVisit);
      }

      public void OnRatingClicked()
      {
         Main.Instance.GuiManager.ShowDialog<RatingAndFriendsDialog>();
      }

      public void OnProfileClicked()
      {
         VisitedLocation loc = Game.Instance.Location as VisitedLocation;
         ProfileDialog dialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
         // Location changes are passed only when the location is a VisitedLocation that has them;
         // otherwise the profile opens with just the owner id.
         if (loc != null && loc.LocationChanges != null)
         {
            dialog.Init(Game.Instance.Location.Owner.Id, loc.LocationChanges);
         }
         else
         {
            dialog.Init(Game.Instance.Location.Owner.Id);
         }
      }
   }
}
