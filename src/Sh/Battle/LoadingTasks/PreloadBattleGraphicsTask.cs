/*
 * Warms caches before a battle from its initial state: ability data, unit skeletons and the visual
 * effects used by the starting objects and by summons. Perform runs the three steps synchronously
 * and calls Finished within the same call. Ability data goes first, since the effect step looks
 * each ability up by id through DataHelper.AbilityData.
 */
using System.Linq;
using Assets.Scripts.VisualEffects;
using JetBrains.Annotations;
using Sh.ServerInteraction;

namespace Sh.Battle.LoadingTasks {
    [UsedImplicitly]
    public class PreloadBattleGraphicsTask : LoadingBaseTask {

        private readonly BattleData _data;

        public PreloadBattleGraphicsTask(BattleData data) {
            _data = data;
        }

        /// <summary>
        /// Only objects that have a unit with a non-empty skeleton name are touched; all others are
        /// skipped.
        /// </summary>
        private void PreloadSkeletons() {
            foreach (BattleObject obj in _data.InitialState.ObjectsList) {
                if (obj.HasUnit && !string.IsNullOrEmpty(obj.Unit.Skeleton)) {
                    var skeleton = Animations.AnimationUtils.GetSkeleton(obj.Unit.Skeleton);
                    skeleton.GetSkeletonData(false); // Прогреваем скелет
                }
            }

            // Summons are checked the same way as the initial objects.
            foreach (BattleInitialState.Types.Summon summon in _data.InitialState.SummonsList) {
                if (summon.Object.HasUnit && !string.IsNullOrEmpty(summon.Object.Unit.Skeleton)) {
                    var skeleton = Animations.AnimationUtils.GetSkeleton(summon.Object.Unit.Skeleton);
                    skeleton.GetSkeletonData(false); // Прогреваем скелет
                }
            }
        }

        private void PreloadAbilitiesData()
        {
            // A HashSet makes an ability shared by several objects be requested once; for example,
            // two units that both have ability 7 give a single id 7.
            var requiredAbilities = new System.Collections.Generic.HashSet<int>();
            for (int i = 0; i < _data.InitialState.ObjectsList.Count; i++)
            {
                BattleObject obj = _data.InitialState.ObjectsList[i];
                for (int j = 0; j < obj.AbilitiesList.Count; j++)
                {
                    BattleObject.Types.ObjectAbility ability = obj.AbilitiesList[j];
                    requiredAbilities.Add(ability.Ability.AbilityId);
                }
            }

            for (int i = 0; i < _data.InitialState.SummonsList.Count; i++)
            {
                BattleInitialState.Types.Summon summon = _data.InitialState.SummonsList[i];
                for (int j = 0; j < summon.Object.AbilitiesList.Count; j++)
                {
                    BattleObject.Types.ObjectAbility ability = summon.Object.AbilitiesList[j];
                    requiredAbilities.Add(ability.Ability.AbilityId);
                }    
            }

            // All ids go in one PreloadRange call instead of one call per ability.
            DataHelper.AbilityData.PreloadRange(requiredAbilities.ToList());
        }

        private void PreloadEffects() {
            // Collects effect names from every source below; the collection's GetResult is what
            // the factory preloads.
            var effectsCollection = new AbilityEffectsExtractor.EffectNamesCollection();

            foreach (BattleObject obj in _data.InitialState.ObjectsList) {
                if (obj.HasUnit)
                {
                    // An object whose unit has any slot with equipment of type SUPPLY_EQUIPMENT_3
                    // needs the "eff_Artefact" effect; this check is made for initial objects
                    // only, not for summons.
                    bool hasArtifact = obj.Unit.SlotsList.Any(s => DataHelper.EquipmentData.GetEquipment(s.Equipment.EquipmentId).Type == Settings.EquipmentType.SUPPLY_EQUIPMENT_3);
                    if (hasArtifact)
                    {
                        effectsCollection.Add("eff_Artefact");
                    }
                }

                foreach (BattleObject.Types.ObjectAbility abilityInfo in obj.AbilitiesList) {
                    Settings.Ability ability = DataHelper.AbilityData.GetAbilityById(abilityInfo.Ability.AbilityId);
                    // Ids the lookup cannot resolve return null and are skipped rather than
                    // stopping the preload.
                    if (ability != null) {
                        AbilityEffectsExtractor.ExtractEffects(ability, effectsCollection);
                    }
                }
            }

            foreach (BattleInitialState.Types.Summon summon in _data.InitialState.SummonsList) {
                foreach (BattleObject.Types.ObjectAbility abilityInfo in summon.Object.AbilitiesList) {
                    Settings.Ability ability = DataHelper.AbilityData.GetAbilityById(abilityInfo.Ability.AbilityId);
                    if (ability != null) {
                        AbilityEffectsExtractor.ExtractEffects(ability, effectsCollection);    
                    }
                }
            }

            VisualEffects.Factory.EffectsFactory.Instance.PreloadBattleEffects(effectsCollection.GetResult());
        }

        protected override void Perform() {
            PreloadAbilitiesData();
            PreloadSkeletons();
            PreloadEffects();
            Finished();
        }
    }
}
