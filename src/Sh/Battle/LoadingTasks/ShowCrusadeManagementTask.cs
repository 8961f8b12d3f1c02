/*
 * Hands the battle scene provider to the active crusade, shows the crusade's management UI and
 * finishes at once; CrusadeManager.Active must be set by the time this task runs.
 */
namespace Sh.Battle.LoadingTasks {
    public class ShowCrusadeManagementTask : LoadingBaseTask {

        private readonly IBattleSceneProvider _battleScene;

        public ShowCrusadeManagementTask(IBattleSceneProvider battleScene) {
            _battleScene = battleScene;
        }

        protected override void Perform() {
            Crusade.CrusadeEntityManager crusade = Main.Instance.Session.CrusadeManager.Active;
            
            crusade.SetBattleScene(_battleScene);
            crusade.ShowManagementUi();

            Finished();
        }
    }
}
