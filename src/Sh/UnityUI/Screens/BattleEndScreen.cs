/*
 * Builds the screen shown after a battle. Init stores the result and, when the friendly side was
 * the defender, keeps a side-switched version in _correctedResult; reward, rating and result
 * labels read that version, while battle-type checks read the raw _result. Init then fills the
 * duel, animation, result, rewards, casualties, failed-waves, tourney and clan-war sections in a
 * fixed order, and later sections hide widgets that earlier ones showed. The buttons appear after
 * a one-second real-time delay. For a live win with boss rewards they appear instead when the win
 * animation ends and ShowBossAnimation runs. Leaving goes through GoToHome, which runs a custom
 * return callback if one is set and otherwise reloads the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BattleEmulation;
using static Sh.DataHelper;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Battle;
using Sh.ClientCore.Scripts.UnityUI.Screens.Components;
using Sh.Settings;
using Sh.UnityUI.BattleStatistic;
using Sh.Audio;
using Sh.Utils.Log;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;
using Resources = Sh.Settings.Resources;
using Logger = Sh.Utils.Log.Logger;
using BattleObject = Sh.ServerInteraction.BattleObject;
using BattleUnit = Sh.Battle.BattleUnit;

namespace Sh.UnityUI.Screens
{
   public class BattleEndScreen : BaseScreen
   {
      [SerializeField]
      private Text _resultLabel;
      [SerializeField]
      private CasualtiesPanel _attackerCasualties;
      [SerializeField]
      private CasualtiesPanel _defenderCasualties;
      [SerializeField]
      private AnimatorWrapper _winAnimation;
      [SerializeField]
      private RectTransform _ratingContainer;
      [SerializeField]
      private Text _ratingText;
      [SerializeField]
      private RectTransform _clanResourceContainer;
      [SerializeField]
      private Text _clanResourceText;
      [SerializeField]
      private PriceView _tourneyRewardsView; 
      [SerializeField]
      private GridLayoutGroup _rewardLayout;
      [SerializeField]
      private Button _homeButton;
      [SerializeField]
      private RectTransform _buttonsContainer;
      [SerializeField]
      private Text _rewardsLabel;
      [SerializeField]
      private Animator _animator;
      [SerializeField]
      private AnimatorWrapper _defeatAnimation;
      [SerializeField]
      private SimpleWavePoint _wavePointPrefab;
      [SerializeField]
      private Text _wavesFailedLabel;
      [Header("Premium")]
      [SerializeField]
      private GameObject _premiumInactiveLabel;
      [SerializeField]
      private GameObject _premiumActiveLabel;
      [SerializeField]
      private GridLayoutGroup _premiumRewardsLayout;
      [Header("Duel")]
      [SerializeField]
      private GameObject _duelContent;
      [SerializeField]
      private Text _duelAttackerNameLabel;
      [SerializeField]
      private Text _duelAttackerWinLabel;
      [SerializeField]
      private Text _duelDefenderNameLabel;
      [SerializeField]
      private Text _duelDefenderWinLabel;
      [SerializeField]
      private ClanEmblemView _decorator;
      [Header("Tourney")]
      [SerializeField]
      private RectTransform _tourneyContent;
      [SerializeField]
      private Text _timeValue;
      [SerializeField]
      private Text _scoresValue;
      [Header("ClanWars")]
      [SerializeField]
      private Button _backButton;
      [SerializeField]
      private ClanNameWithEmblem _clanWinner;

      [Header("Loss Recovery")]
      [SerializeField]
      private BattleEndLossRecoveryContent _battleEndLossRecoveryContentPrefab;
      [SerializeField]
      private RectTransform _battleEndLossRecoveryContentHolder;
      
      [SerializeField]
      private RawImage _blurTarget;

      private const string AnimationName = "BattleResult";

      /// <summary>
      /// Result exactly as received. Battle type, clan-war outcome, turns and stats are always read
      /// from this one.
      /// </summary>
      private BattleResult _result;
      /// <summary>
      /// Either the same object as _result or, when the friendly side is the defender, the value
      /// returned by BattleHelper.SwitchSides. Rewards, rating, clan resources and the win check
      /// read AttackerChanges and Result from this one.
      /// </summary>
      private BattleResult _correctedResult;
      /// <summary>
      /// Battle units that GenerateUnits looks up by Id against the initial-state objects.
      /// </summary>
      private IEnumerable<BattleUnit> _units;
      private bool _isDefenderReplay;
      /// <summary>
      /// Cleared after its first call in ReplayClick, so a second click does nothing.
      /// </summary>
      private Action _replayCallback;
      /// <summary>
      /// When set through SetCustomReturnHandler, it replaces the scene reload in GoToHome.
      /// </summary>
      private Action _customReturnCallback;
      /// <summary>
      /// When true, the boss-reward animation hook is never registered, and Init always starts the
      /// delayed button coroutine.
      /// </summary>
      private bool _isReplay;

      /// <summary>
      /// Buttons start hidden. Either ShowButtonsContainer or ShowBossAnimation reveals them later.
      /// </summary>
      protected void Awake()
      {
         _buttonsContainer.gameObject.SetActive(false);
      }

      public override void HandleBack()
      {
         GoToHome();
      }

      /// <summary>
      /// A custom callback takes priority and skips the reload completely.
      /// </summary>
      public void GoToHome()
      {
         if (_customReturnCallback != null)
         {
            _customReturnCallback();
            return;
         }

         Main.Instance.SceneController.Reload(ReloadReason.ReturnFromBattle);
      }

      public override bool ShouldBeCached()
      {
         return false;
      }

      /// <summary>
      /// The blur is shown each time the screen is enabled. BackClicked and ReplayClick hide it
      /// again before leaving.
      /// </summary>
      protected void OnEnable()
      {
         ShowBlurredBackground();
      }

      /// <summary>
      /// Must run before any other member that reads _result or _correctedResult. For example,
      /// friendlyBattleSide DEFENDER sets _isDefenderReplay to true, and _correctedResult then
      /// becomes the switched result.
      /// </summary>
      internal void Init(BattleResult result, IEnumerable<BattleUnit> units, BattleObject.Types.Side friendlyBattleSide, Action replayCallback, bool isReplay)
      {
         _replayCallback = replayCallback; 
         _result = result;
         _isReplay = isReplay;
         _isDefenderReplay = friendlyBattleSide == BattleObject.Types.Side.DEFENDER;
         _correctedResult = !_isDefenderReplay ? result : BattleHelper.SwitchSides(result);
         _units = units;

         Main.Instance.Audio.StopMusic();
         // IsWin reads _correctedResult, so this line has to follow the assignment above.
         Main.Instance.Audio.PlaySound(IsWin() ? SoundIds.UI_Battle_Win : SoundIds.UI_Battle_Lose);

         GenerateDuel();
         ShowAnimation();
         GenerateResult();
         GenerateUnits();
         GenerateFailedWaves();
         // Runs after GenerateResult, so for tourney battles it hides the reward and premium
         // widgets that GenerateResult may have shown.
         ShowTourneyContent();
         // Runs after GenerateUnits and hides both casualty panels for clan battles, even though
         // they were already filled.
         ShowClanWarContent();

         // With boss rewards on a win outside a replay, the buttons are shown only after the win
         // animation ends, in ShowBossAnimation; otherwise they appear after a one second delay.
         if (!HasBossRewards() || _isReplay || !IsWin())
         {
            StartCoroutine(ShowButtonsContainer());
         }
      }

      /// <summary>
      /// Replaces the home button's text and destroys the first Localizator found among its
      /// children, if there is one. The button then calls returnCallback through GoToHome.
      /// </summary>
      public void SetCustomReturnHandler(Action returnCallback, string returnButtonText)
      {
         _customReturnCallback = returnCallback;
         _homeButton.GetComponentInChildren<Text>().text = returnButtonText;
         
         var localizator = _homeButton.GetComponentInChildren<Localizator>();
         if (localizator != null)
         {
            Destroy(localizator);
         }
      }

      /// <summary>
      /// Each call adds a new instance of the prefab under the holder, so calling it twice adds two
      /// panels.
      /// </summary>
      public void ShowLossRecoveryContent(BattleEndLossRecoveryPresenter presenter)
      {
         BattleEndLossRecoveryContent content = Instantiate(_battleEndLossRecoveryContentPrefab, _battleEndLossRecoveryContentHolder, false);
         presenter.Show(content);
      }

      /// <summary>
      /// Only for clan battles. ALL_DEFEAT shows no winner. WIN picks the attacker's clan, and any
      /// other result picks the defender's clan. A missing clan also hides the winner view.
      /// </summary>
      private void ShowClanWarContent()
      {
         if (_result.InitialState.BattleType != BattleType.CLAN_BATTLE_TYPE)
         {
            return;
         }

         _attackerCasualties.gameObject.SetActive(false);
         _defenderCasualties.gameObject.SetActive(false);
         _backButton.gameObject.SetActive(false);

         if (_result.Result == BattleResultType.ALL_DEFEAT)
         {
            _clanWinner.gameObject.SetActive(false);
         }
         else
         {
            _clanWinner.gameObject.SetActive(true);
            var winner = _result.Result == BattleResultType.WIN ?_result.InitialState.Attacker.Clan :  _result.InitialState.Defender.Clan;

            if (winner == null)
            {
               _clanWinner.gameObject.SetActive(false);
            }
            else
            {
               _clanWinner.Init(winner.Name, winner.Standard);
            }
         }
      }

      /// <summary>
      /// Only for tourney battles. It swaps the normal reward area for time and score values. The
      /// score falls back to 0 when the raw result has no attacker changes.
      /// </summary>
      private void ShowTourneyContent()
      {
         if (_result.InitialState.BattleType != BattleType.TOURNEY_BATTLE_TYPE)
         {
            return;
         }
         
         _rewardLayout.gameObject.SetActive(false);
         _rewardsLabel.gameObject.SetActive(false);
         _premiumActiveLabel.gameObject.SetActive(false);
         _premiumInactiveLabel.gameObject.SetActive(false);
         _premiumRewardsLayout.gameObject.SetActive(false);
         _tourneyContent.gameObject.SetActive(true); 
         _timeValue.text = DateUtils.FormatSeconds(GetBattleLeftTime(),2);
         _scoresValue.text = StringUtils.FormatInt(_result.HasAttackerChanges ? _result.AttackerChanges.TourneyScore : 0);
      }

      /// <summary>
      /// Returns the Time of the last entry in TurnsList, rounded to the nearest integer; for
      /// example, 37.6 gives 38. At least one turn is required, because an empty list makes the
      /// index -1.
      /// </summary>
      private int GetBattleLeftTime()
      {
         int listCount = _result.TurnsList.Count;
         return Mathf.RoundToInt(_result.TurnsList[listCount - 1].Time);
      }

      private void ShowBlurredBackground()
      {
         Main.Instance.GuiManager.BlurredBackground.Show(ref _blurTarget, BlurSettings.NoCanvas);
      }

      /// <summary>
      /// Duels skip the animator and deactivate whichever result animation (win or defeat) IsWin
      /// selects.
      /// </summary>
      private void ShowAnimation()
      {
         bool noAnimation = _result.InitialState.BattleType == BattleType.DUEL_BATTLE_TYPE;
         if (!noAnimation)
         {
            _animator.Play(AnimationName);
         }
         else
         {
            ResultAnimation.gameObject.SetActive(false);
         }
      }

      /// <summary>
      /// Uses the raw result, so attacker and defender names stay in their battle roles whatever
      /// the friendly side was. Any result other than WIN marks the defender as the winner.
      /// </summary>
      private void GenerateDuel()
      {
         bool isDuel = _result.InitialState.BattleType == BattleType.DUEL_BATTLE_TYPE;
         if (!isDuel)
         {
            return;
         }
         
         _duelContent.SetActive(true);
         
         bool isAttackerWin = _result.Result == BattleResultType.WIN;
         _duelAttackerNameLabel.text = _result.InitialState.Attacker.Name;
         _duelAttackerWinLabel.gameObject.SetActive(isAttackerWin);
         _duelDefenderNameLabel.text = _result.InitialState.Defender.Name;
         _duelDefenderWinLabel.gameObject.SetActive(!isAttackerWin);
         
         _decorator.InitForDuel();
      }

      /// <summary>
      /// There are three branches. A win shows rewards, premium rewards and the boss hook. A loss
      /// viewed as defender shows the switched result's rewards under a "lost" label. Any other
      /// loss shows no rewards and no premium labels.
      /// </summary>
      private void GenerateResult()
      {
         ResultAnimation.gameObject.SetActive(true);
		      _tourneyRewardsView.gameObject.SetActive(false);
         
         SetResultLabel();
         SetRatingLabel();
         SetClanResourceLabel();

         if (IsWin())
         {
            // Visible only when the switched result carries non-empty rewards. CreateRewards can
            // set it again afterwards.
            _rewardsLabel.gameObject.SetActive(_correctedResult.HasAttackerChanges && !_correctedResult.AttackerChanges.RewardsNullOrEmpty);
            CreateRewards();
            CreatePremiumRewards();
            AddWinAnimationEvent();
         }
         else if (_isDefenderReplay)
         {
            _rewardsLabel.text = Localization.Get("LID.AttackLog.Resources.Lost");
            CreateRewards();
            _premiumActiveLabel.gameObject.SetActive(false);
            _premiumInactiveLabel.gameObject.SetActive(false);
         }
         else
         {
            _rewardsLabel.gameObject.SetActive(false);
            _premiumActiveLabel.gameObject.SetActive(false);
            _premiumInactiveLabel.gameObject.SetActive(false);
         }
      }

      /// <summary>
      /// Hooks ShowBossAnimation to the end of the win animation, only for non-replays with boss
      /// rewards. This matches the condition in Init that then skips the delayed button coroutine.
      /// </summary>
      private void AddWinAnimationEvent()
      {
         if (_isReplay)
         {
            return;
         }
         
         if (HasBossRewards())
         {
            var anim = ResultAnimation;
            anim.SetEndCallback(ShowBossAnimation);
         }
      }

      /// <summary>
      /// Turns the rewards label red only when viewing as defender after a loss, which is the case
      /// where it reads as resources lost.
      /// </summary>
      public void OnAnimationEnded()
      {
         if (_isDefenderReplay && !IsWin())
         {
            // Red color.
            Color32 color = new Color32(241, 97, 71, 255);
            _rewardsLabel.color = color;
         }
      }

      /// <summary>
      /// WaitForSecondsRealtime counts real time, so the one-second delay holds even if
      /// Time.timeScale is zero.
      /// </summary>
      private IEnumerator ShowButtonsContainer()
      {
         yield return new WaitForSecondsRealtime(1f);
         _buttonsContainer.gameObject.SetActive(true);
      }

      /// <summary>
      /// Clears the end callback first so it runs only once. It opens the chest dialog only for the
      /// first PVE_BOSS bonus entry that has rewards. The buttons are shown even when no dialog
      /// opens.
      /// </summary>
      private void ShowBossAnimation()
      {
         if (HasBossRewards())
         {
            var anim = ResultAnimation;
            anim.SetEndCallback(null);
            
            var bonusRewards = _correctedResult.AttackerChanges.BonusRewardsList.FirstOrDefault(item => item.Type == BonusBattleRewards.Types.SourceType.PVE_BOSS);
            if (bonusRewards != null && !bonusRewards.RewardsNullOrEmpty)
            {
               var bossRewards = bonusRewards.RewardsList;
               OpenChestDialog dlg = Main.Instance.GuiManager.ShowDialog<OpenChestDialog>();
               dlg.InitAsBossRewards(bossRewards);
            }
            _buttonsContainer.gameObject.SetActive(true);
         }
      }

      /// <summary>
      /// Does nothing without attacker changes or rewards. Tourney battles go to ShowTourneyRewards
      /// instead of building slots.
      /// </summary>
      private void CreateRewards()
      {
         if (!_correctedResult.HasAttackerChanges || _correctedResult.AttackerChanges.RewardsNullOrEmpty)
         {
            return;
         }
         
         var rewardsFromServer = _correctedResult.AttackerChanges.RewardsList;
         if (_result.InitialState.BattleType == BattleType.TOURNEY_BATTLE_TYPE)
         {
			ShowTourneyRewards(rewardsFromServer);
			return;
         }

         List<BaseRewardSlot> rewards = RewardSlotGenerator.CreateRewards(rewardsFromServer, true);

         // Extra multiplier slots are added only when SoulModifier is above 1. For example, 1.5
         // adds them, while 1 adds none. They are built from every bonus reward entry, whatever
         // its source type.
         if (_correctedResult.AttackerChanges.SoulModifier > 1)
         {
            rewards.AddRange(GetMultiplierRewardSlots(_correctedResult.AttackerChanges.BonusRewardsList, _correctedResult.AttackerChanges.SoulModifier));
         }

         _rewardsLabel.gameObject.SetActive(rewards.Any());
         ShowRewards(rewards, _rewardLayout);
         
      }
      
      /// <summary>
      /// Expects exactly one reward holding one resource value. A different reward count is logged,
      /// but the first RESOURCES_REWARD is still used. A missing resource reward, or a value count
      /// other than one, logs an error and leaves the view hidden. For example, a single value of
      /// 250 displays "+" followed by the formatted 250.
      /// </summary>
      private void ShowTourneyRewards(ReadOnlyCollection<Reward> rewardsFromServer)
      {
         _rewardsLabel.gameObject.SetActive(false);
         _tourneyRewardsView.gameObject.SetActive(false);
         if (rewardsFromServer.Count == 0)
         {
            return;
         }

         if (rewardsFromServer.Count != 1)
         {
            Logger.Error("BattleEndScreen.ShowTourneyRewards wrong rewards count");
         }
         
         var rewardResource = rewardsFromServer.FirstOrDefault(reward => reward.Type == Reward.Types.Type.RESOURCES_REWARD);
         if (rewardResource == null)
         {
            Logger.Error("BattleEndScreen.ShowTourneyRewards no resources reward");
            return;
         }

         var resources = rewardResource.GetExtension<ResourcesReward>(ResourcesReward.Ext).Resources;
         if (resources.ValuesList.Count != 1)
         {
            Logger.Error("BattleEndScreen.ShowTourneyRewards wrong resources count");
            return;
         }
         
         Resources.Types.ResourceValue value = resources.ValuesList[0];
         _tourneyRewardsView.InitWithString(value.Type, "+" + StringUtils.FormatInt(value.Value));
         _tourneyRewardsView.gameObject.SetActive(true);
      }

      /// <summary>
      /// Starts with all premium widgets hidden, so each early return leaves the section empty. It
      /// is skipped for NONE and portal battles. PVP uses the PVP bonus feature; every other type
      /// uses the PVE one.
      /// </summary>
      private void CreatePremiumRewards()
      {
         _premiumActiveLabel.gameObject.SetActive(false);
         _premiumInactiveLabel.gameObject.SetActive(false);
         _premiumRewardsLayout.gameObject.SetActive(false);

         if (_result.InitialState.BattleType == BattleType.NONE || _result.InitialState.BattleType == BattleType.PORTAL_BATTLE_TYPE)
         {
            return;
         }

         LocationFeature.Types.FeatureType type = _result.InitialState.BattleType == BattleType.PVP_BATTLE_TYPE ?
                                                  LocationFeature.Types.FeatureType.BONUS_PVP_RESOURCES :
                                                  LocationFeature.Types.FeatureType.BONUS_PVE_RESOURCES;
         bool premiumAccountActive = Main.Instance.Session.Features.HasFeature(type);
         // Without an active premium feature, the would-be premium gain is shown only when the
         // helper allows premium info and is initialized.
         if (!premiumAccountActive && !PremiumAccountHelper.IsShowPremiumInfo())
         {
            return;
         }

         if (!premiumAccountActive && !PremiumAccountHelper.IsInitialized())
         {
            return;
         }

         // The coefficients are used only in the inactive branch below. The active branch shows
         // what the server already granted.
         BonusResourcesCoefficients integrator = premiumAccountActive
                                                    ? Main.Instance.Session.Features.GetFeature<BonusResourcesCoefficients>(type)
                                                    : PremiumAccountHelper.GetFeature<BonusResourcesCoefficients>(type);

         if (!_correctedResult.HasAttackerChanges)
         {
            return;
         }
         
         List<Reward> unpackedRewards;
         // Active premium collects RESOURCES_REWARD items from every PREMIUM bonus entry. Inactive
         // premium computes them from the normal rewards and the coefficients.
         if (premiumAccountActive)
         {
            unpackedRewards = new List<Reward>();
            var allRewardsFromServer = _correctedResult.AttackerChanges.BonusRewardsList.Where(r => r.Type == BonusBattleRewards.Types.SourceType.PREMIUM);

            foreach (var battleRewards in allRewardsFromServer)
            {
               unpackedRewards.AddRange(battleRewards.RewardsList.Where(r => r.Type == Reward.Types.Type.RESOURCES_REWARD));
            }
         }
         else
         {
            var rewardsFromServer = _correctedResult.AttackerChanges.RewardsList.Where(r => r.Type == Reward.Types.Type.RESOURCES_REWARD);
            unpackedRewards = CalculatePremiumRewards(rewardsFromServer, integrator);
         }

         // This counts Reward objects, not resource values, so a reward whose values all rounded
         // to zero still passes.
         if (unpackedRewards.Count == 0)
         {
            return;
         }

         List<BaseRewardSlot> premiumRewards = RewardSlotGenerator.CreatePremiumRewards(unpackedRewards, true, premiumAccountActive);
         if (premiumRewards == null || premiumRewards.Count == 0)
         {
            return;
         }

         _premiumRewardsLayout.gameObject.SetActive(true);
         _premiumActiveLabel.gameObject.SetActive(premiumAccountActive);
         _premiumInactiveLabel.gameObject.SetActive(!premiumAccountActive);
         ShowRewards(premiumRewards, _premiumRewardsLayout);
      }

      /// <summary>
      /// Collects multiplier slots from all bonus reward entries, in list order.
      /// </summary>
      private static List<BaseRewardSlot> GetMultiplierRewardSlots(IList<BonusBattleRewards> bonusRewards, float soulModifier)
      {
         List<BaseRewardSlot> rewardsList = new List<BaseRewardSlot>();
         
         foreach (var battleResult in bonusRewards)
         {
            rewardsList.AddRange(RewardSlotGenerator.CreateResourceMultiplierSlots(battleResult.RewardsList, soulModifier, true));
         }

         return rewardsList;
      }
      
      /// <summary>
      /// Reparents with worldPositionStays false, so each slot takes its placement from the grid
      /// rather than keeping its old world position.
      /// </summary>
      private static void ShowRewards(List<BaseRewardSlot> slots, GridLayoutGroup grid)
      {
         foreach (var slot in slots)
         {
            slot.transform.SetParent(grid.transform, false);
         }
      }

      /// <summary>
      /// Walks the switched result's initial objects, so the sides follow the friendly view.
      /// Objects with no unit of the same Id are skipped, and sides other than ATTACKER and
      /// DEFENDER are ignored.
      /// </summary>
      private void GenerateUnits()
      {
         foreach (var initialUnit in _correctedResult.InitialState.ObjectsList)
         {
            BattleUnit sourceUnit = _units.FirstOrDefault(unit => unit.Id == initialUnit.Id);
            if (sourceUnit == null)
            {
               continue;
            }

            if (initialUnit.Side == BattleObject.Types.Side.ATTACKER)
            {
               _attackerCasualties.AddUnit(sourceUnit, true);
            }
            else if (initialUnit.Side == BattleObject.Types.Side.DEFENDER)
            {
               _defenderCasualties.AddUnit(sourceUnit, false);
            }
         }
      }

      /// <summary>
      /// Only for portal battles that did not end in WIN; otherwise the label is hidden. Wave
      /// numbers are zero-based, so the count is the last wave number plus one.
      /// </summary>
      private void GenerateFailedWaves()
      {
         if (_result.InitialState.BattleType != BattleType.PORTAL_BATTLE_TYPE || _result.Result == BattleResultType.WIN)
         {
            _wavesFailedLabel.gameObject.SetActive(false);
            return;
         }

         int lastPassedWave = BattleHelper.GetLastPassedWave(_result.TurnsList);
         int wavesCount = BattleHelper.GetLastWaveNum(_result.InitialState.ObjectsList) + 1;

         _wavesFailedLabel.gameObject.SetActive(true);
         _wavesFailedLabel.text = Localization.Get("LID.Window.BattleEnd.Defeat.Waves", lastPassedWave, wavesCount);

         // Example: lastPassedWave 2 and last wave number 4 give 5 points. Indexes 0 and 1 are
         // Passed, index 2 is Current, and indexes 3 and 4 are Next.
         for (int index = 0; index < wavesCount; index++)
         {
            // Clones the prefab object into its own parent and activates each clone.
            SimpleWavePoint waveGo = Instantiate(_wavePointPrefab, _wavePointPrefab.transform.parent, true);
            waveGo.gameObject.SetActive(true);
            waveGo.Init(index);
            if (index < lastPassedWave)
            {
               waveGo.SetState(WavePointState.Passed);
            }
            else if (index == lastPassedWave)
            {
               waveGo.SetState(WavePointState.Current);
            }
            else
            {
               waveGo.SetState(WavePointState.Next);
            }
         }
      }

      /// <summary>
      /// Only for PVP with a rating delta. A win prefixes "+", so 15 shows "+15". Otherwise the
      /// number keeps its own sign, so -12 shows "-12". This method only hides the container and
      /// never activates it.
      /// </summary>
      private void SetRatingLabel()
      {
         if (_result.InitialState.BattleType == BattleType.PVP_BATTLE_TYPE && _correctedResult.HasAttackerChanges && _correctedResult.AttackerChanges.HasRatingDelta)
         {
            if (_correctedResult.Result == BattleResultType.WIN)
            {
               _ratingText.text = "+" + _correctedResult.AttackerChanges.RatingDelta;
            }
            else
            {
               _ratingText.text = _correctedResult.AttackerChanges.RatingDelta.ToString();
            }
         }
         else
         {
            _ratingContainer.gameObject.SetActive(false);
         }
      }

      /// <summary>
      /// Same pattern as the rating label, for PVP and tourney battles. Unlike the rating, this
      /// container is explicitly activated when there is a change to show.
      /// </summary>
      private void SetClanResourceLabel()
      {
         if (_result.InitialState.BattleType == BattleType.PVP_BATTLE_TYPE || _result.InitialState.BattleType == BattleType.TOURNEY_BATTLE_TYPE)
         {
            if (_correctedResult.HasAttackerChanges && _correctedResult.AttackerChanges.HasClanResourceChanges)
            {
               _clanResourceContainer.gameObject.SetActive(true);
               if (_correctedResult.Result == BattleResultType.WIN)
               {
                  _clanResourceText.text = "+" + _correctedResult.AttackerChanges.ClanResourceChanges;
               }
               else
               {
                  _clanResourceText.text = _correctedResult.AttackerChanges.ClanResourceChanges.ToString();
               }
               return;
            }
         }

         _clanResourceContainer.gameObject.SetActive(false);
      }

      /// <summary>
      /// Clan battles choose a draw or a winner key from the raw result. Other battles use the
      /// switched result, and any value other than WIN, DEFEAT or ALL_DEFEAT throws.
      /// </summary>
      private void SetResultLabel()
      {
         string resultLabel;
         if (_result.InitialState.BattleType == BattleType.CLAN_BATTLE_TYPE)
         {
            resultLabel = _result.Result == BattleResultType.ALL_DEFEAT ? "LID.ClanWar.Point.Battles.Draw" : "LID.ClanWar.BattleEnd.Winner";
         }
         else
         {
            switch (_correctedResult.Result)
            {
               case BattleResultType.WIN:
                  resultLabel = "LID.Window.BattleEnd.Victory";
                  break;
               case BattleResultType.DEFEAT:
               case BattleResultType.ALL_DEFEAT:
                  resultLabel = "LID.Window.BattleEnd.Defeat";
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }
         }

         _resultLabel.text = Localization.Get(resultLabel);
      }

      /// <summary>
      /// Hides the blur before leaving, whichever return path GoToHome takes.
      /// </summary>
      public void BackClicked()
      {
         Main.Instance.GuiManager.BlurredBackground.Hide(ref _blurTarget);
         GoToHome();
      }

      /// <summary>
      /// Does nothing without a result or stats. For crusade battles it also hides the home button
      /// in the statistics dialog.
      /// </summary>
      public void StatisticClick()
      {
         if (_result != null && _result.Stats != null)
         {
            BattleStatisticDialog dlg = Main.Instance.GuiManager.ShowDialog<BattleStatisticDialog>();
            dlg.Init(_result.InitialState, _result.Stats);
            if (_result.InitialState.BattleType == BattleType.CRUSADE_BATTLE_TYPE) 
            {
               dlg.HideHomeButton();
            }
         }
      }

      /// <summary>
      /// Hides the blur and runs the replay callback at most once, because the field is nulled
      /// straight after the call.
      /// </summary>
      public void ReplayClick()
      {
         if (_replayCallback != null)
         {
            Main.Instance.GuiManager.BlurredBackground.Hide(ref _blurTarget);
            _replayCallback();
            _replayCallback = null;
         }
      }

      /// <summary>
      /// In clan battles, any result except ALL_DEFEAT counts as a win for display, whichever clan
      /// won. For other battles, only a WIN in the switched result counts.
      /// </summary>
      private bool IsWin()
      {
         if (_result.InitialState.BattleType == BattleType.CLAN_BATTLE_TYPE)
         {
            return _result.Result != BattleResultType.ALL_DEFEAT;
         }
         return _correctedResult.Result == BattleResultType.WIN;
      }

      /// <summary>
      /// Scales each resource value by its coefficient and rounds. For example, 100 × 0.25 gives
      /// 25, and 3 × 0.1 gives 0.3, which rounds to 0 and is dropped. A Reward is still added when
      /// all of its values are dropped.
      /// </summary>
      private static List<Reward> CalculatePremiumRewards(IEnumerable<Reward> rewards, BonusResourcesCoefficients integrator)
      {
         List<Reward> premiumRewards = new List<Reward>();

         foreach (Reward r in rewards)
         {
            ResourcesReward resources = r.GetExtension<ResourcesReward>(ResourcesReward.Ext);
            List<Resources.Types.ResourceValue> rvs = new List<Resources.Types.ResourceValue>();
            foreach (Resources.Types.ResourceValue rv in resources.Resources.ValuesList)
            {
               int value = MathUtils.RoundToInt(rv.Value * integrator.GetResourceCoefficient(rv.Type));
               if (value > 0)
               {
                  rvs.Add(new Resources.Types.ResourceValue(rv.Type, value, null));
               }
            }
            Reward reward = new Reward(r.Type);
            reward.SetExtension(ResourcesReward.Ext, new ResourcesReward(new Resources(rvs)));
            premiumRewards.Add(reward);
         }
         return premiumRewards;
      }

      /// <summary>
      /// Evaluated on every access, so it always follows the current IsWin result.
      /// </summary>
      private AnimatorWrapper ResultAnimation => IsWin() ? _winAnimation : _defeatAnimation;

      /// <summary>
      /// Returns false before Init has set _correctedResult. Otherwise it is true only if some
      /// bonus entry has the PVE_BOSS source type.
      /// </summary>
      private bool HasBossRewards()
      {
         if (_correctedResult == null)
         {
            return false;
         }

         if (_correctedResult.HasAttackerChanges && 
             !_correctedResult.AttackerChanges.BonusRewardsNullOrEmpty)
         {
            return _correctedResult.AttackerChanges.BonusRewardsList
               .Any(item => item.Type == BonusBattleRewards.Types.SourceType.PVE_BOSS);
         }

         return false;
      }
   }
}
