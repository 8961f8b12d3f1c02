using System;
using Sh.Battle.View;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens;
using Sh.Utils;

namespace Sh.Battle.DisplayController
{
    /// <summary>
    /// What happens once a battle has been played: the result is settled, the units play the
    /// outcome and the battle end screen shows it.
    /// </summary>
    public abstract class BattleFinalizer
    {
        /// <summary>
        /// What the battle controller hands over to the finalizer.
        /// </summary>
        public class Context
        {
            public Context(BattleData data, BattleScene scene, IMutableScreenManager screenManager, BattleObjects objects,
                BattleObject.Types.Side friendlySide, Action replay, ResourcesCollection travelPrice)
            {
                Data = data;
                Scene = scene;
                ScreenManager = screenManager;
                Objects = objects;
                FriendlySide = friendlySide;
                Replay = replay;
                TravelPrice = travelPrice;
            }

            public BattleData Data { get; private set; }
            public BattleScene Scene { get; private set; }
            public IMutableScreenManager ScreenManager { get; private set; }
            public BattleObjects Objects { get; private set; }
            public BattleObject.Types.Side FriendlySide { get; private set; }
            public Action Replay { get; private set; }
            public ResourcesCollection TravelPrice { get; private set; }
        }

        public BattleResult Result { get; protected set; }

        public abstract void OnEnter(Context context);

        public virtual void Update(float dt)
        {
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Plays the outcome on the scene and opens the end screen.
        /// </summary>
        protected void ShowResult(Context context)
        {
            if (context.Data.ShouldSetAsLastBattleResult)
            {
                Main.Instance.Session.LastBattleResult.Set(Result);
            }

            var friendlyWin = (Result.Result == BattleResultType.WIN) == (context.FriendlySide == BattleObject.Types.Side.ATTACKER);
            context.Objects.PlayResult(friendlyWin);
            context.Scene.OnBattleFinished(friendlyWin);

            var screen = context.ScreenManager.ShowScreen<BattleEndScreen>();
            screen.Init(Result, context.Objects.GetUnits(), context.FriendlySide, context.Replay, context.Data.IsReplay);
        }

        /// <summary>
        /// A battle computed here: its result is built from the client's result, which goes to the
        /// server; the travel price is taken, and the end screen shows the result with the server's
        /// changes once it answers.
        /// </summary>
        public class WithClientResult : BattleFinalizer
        {
            protected readonly ClientBattleResult _clientResult;

            public WithClientResult(ClientBattleResult clientResult)
            {
                _clientResult = clientResult;
            }

            public override void OnEnter(Context context)
            {
                Result = BattleEmulation.BattleHelper.BuildBattleResult(context.Data.InitialState, _clientResult);
                Game.Instance.Location.OurResources.DeltaResources(context.TravelPrice.Invert());
                var request = new ExtendedGameRequest<BattleResultRequest>(BaseRequest.Types.Type.BATTLE_RESULT,
                    BattleResultRequest.Cmd, new BattleResultRequest(_clientResult));
                request.SetCustomCompleteDelegate(BattleResultResponse.Cmd, response =>
                    {
                        Result = new BattleResult(Result.InitialState, Result.Result, Result.TurnsList, response.AttackerChanges, null,
                            Result.Stats, Result.UnitsHealthList);
                        ShowResult(context);
                    },
                    error => ShowResult(context), response => ShowResult(context));
                ServerConnector.Instance.Send(request);
            }
        }

        /// <summary>
        /// A battle whose result was known before it was played.
        /// </summary>
        public class WithBattleResult : BattleFinalizer
        {
            public WithBattleResult(BattleResult result)
            {
                Result = result;
            }

            public override void OnEnter(Context context)
            {
                ShowResult(context);
            }
        }

        /// <summary>
        /// A crusade fight, once the server's result has moved the crusade on: the last win opens the
        /// crusade's win dialog; another win walks the squad on to the next zone of the same battle
        /// scene under the management dialog; a loss shows the management dialog with it.
        /// </summary>
        public class CrusadeBattleFinalizer : WithClientResult
        {
            private readonly RealtimeCalculatingBattleDisplayer _displayer;

            public CrusadeBattleFinalizer(ClientBattleResult clientResult, RealtimeCalculatingBattleDisplayer displayer)
                : base(clientResult)
            {
                _displayer = displayer;
            }

            public override void OnEnter(Context context)
            {
                Result = BattleEmulation.BattleHelper.BuildBattleResult(context.Data.InitialState, _clientResult);
                var crusade = Main.Instance.Session.CrusadeManager.Active;
                if (Result.Result == BattleResultType.WIN && crusade.GetWinCount() == crusade.Enemies.Count)
                {
                    crusade.ShowCrusadeWonUi(Result.Result);
                    return;
                }
                if (Result.Result == BattleResultType.WIN)
                {
                    _displayer.FakeMoveToNextCrusadeFight();
                    crusade.IncreaseZoneNum();
                }
                crusade.ShowManagementUi(Result.Result);
            }

            public override void Update(float dt)
            {
                // The zone change and the walk back are the displayer's turns.
                _displayer.Update(dt);
            }
        }
    }
}
