using Sh.Utils.Log;

namespace Sh.Ad
{
    /// <summary>
    /// Statistics of the ad quest: the openings of the quest dialog, where the ad quest is offered.
    /// Only logged: no metric of the game takes them.
    /// </summary>
    public class AdQuestStatistics
    {
        public static readonly AdQuestStatistics Instance = new AdQuestStatistics();

        private int _dialogOpenings;

        public void OnDialogOpened()
        {
            _dialogOpenings++;
            Logger.Log("AdQuestStatistics.OnDialogOpened " + _dialogOpenings);
        }
    }
}
