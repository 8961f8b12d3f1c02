/*
 * Collects the distinct, non-empty effect prefab names that an ability and all of its
 * sub-abilities refer to. Init fills a static table that maps each ability type to a function
 * reading that type's extension data, so it has to run before ExtractEffects; without it only the
 * three common prefab fields and the sub-abilities are gathered. ExtractEffects starts a recursive
 * walk over sub-ability ids and keeps a set of visited ids, so an ability reached twice is read
 * once. Every name lands in an EffectNamesCollection, which drops empty names and duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh;
using Sh.Battle.Visualizers;
using static Sh.DataHelper;
using Sh.Settings;
using Sh.Utils;
using Log = Sh.Utils.Log;

namespace Assets.Scripts.VisualEffects
{
    public static class AbilityEffectsExtractor
    {
        /// <summary>
        /// Set of effect names with no duplicates. The caller creates it, passes it to
        /// ExtractEffects, and can reuse it across several abilities to build one combined set.
        /// </summary>
        public class EffectNamesCollection
        {
            readonly HashSet<string> _effectNames = new HashSet<string>();
            
            public EffectNamesCollection()
            {
                
            }
            
            /// <summary>
            /// Null or empty names are ignored, so callers can pass optional prefab fields straight
            /// in. A name added twice is stored once.
            /// </summary>
            public void Add(string effectName)
            {
                if (!string.IsNullOrEmpty(effectName))
                {
                    _effectNames.Add(effectName);
                }
            }

            /// <summary>
            /// Returns the internal set itself, not a copy, so names added later also appear in it.
            /// The enumeration order is not defined.
            /// </summary>
            public IEnumerable<string> GetResult()
            {
                return _effectNames;
            }
        }

        /// <summary>
        /// Filled only by Init. Ability types with no entry are skipped by ExtractEffectsInner, but
        /// their common prefab fields and sub-abilities are still collected.
        /// </summary>
        static readonly Dictionary<Ability.Types.Type, Action<Ability, AbilityEffectsExtractor.EffectNamesCollection>> Extractors
            = new Dictionary<Ability.Types.Type, Action<Ability, EffectNamesCollection>>();
        
        /// <summary>
        /// Walks every value of the ability type enum and registers the type-specific reader for
        /// it. Running it again only overwrites the same entries with the same delegates.
        /// </summary>
        public static void Init()
        {
            var types = Enum.GetValues(typeof(Ability.Types.Type)).Cast<Ability.Types.Type>().ToList();

            foreach (Ability.Types.Type type in types)
            {
                switch (type)
                {
                    case Ability.Types.Type.BUFF:
                        Extractors[type] = ExtractFromBuff;
                        break;
                    case Ability.Types.Type.CHANGE_HEALTH:
                        Extractors[type] = ExtractFromChangeHealth;
                        break;
                    case Ability.Types.Type.DEFAULT_ATTACK:
                        Extractors[type] = ExtractFromDefaultAttack;
                        break;
                    case Ability.Types.Type.DISABLE:
                        Extractors[type] = ExtractFromDisable;
                        break;
                    case Ability.Types.Type.REVIVE:
                        Extractors[type] = ExtractFromRevive;
                        break;
                    case Ability.Types.Type.SHIELD:
                        Extractors[type] = ExtractFromShield;
                        break;
                    case Ability.Types.Type.SUMMON:
                        Extractors[type] = ExtractFromSummon;
                        break;
                    // EMPTY and the cases below that only break get no table entry on purpose.
                    // This keeps them out of the default branch and its error log.
                    case Ability.Types.Type.EMPTY:
                        // nothing to extract
                        break;
                    case Ability.Types.Type.TELEPORT:
                        Extractors[type] = ExtractFromTeleport;
                        break;
                    case Ability.Types.Type.CHANGE_ATTACK_TARGET:
                        // no effect needed
                        break;
                    case Ability.Types.Type.STOP_EFFECTS:
                        // no effects needed
                        break;
                    case Ability.Types.Type.REFUND_SPELL:
                        // no effects needed
                        break;
                    case Ability.Types.Type.SILENCE:
                        Extractors[type] = ExtractFromSilence;
                        break;
                    case Ability.Types.Type.CHAIN_PROJECTILE:
                        Extractors[type] = ExtractFromChainProjectile;
                        break;
                    case Ability.Types.Type.INVERT_UNIT_SIDE:
                        Extractors[type] = ExtractFromInvertUnitSide;
                        break;
                    case Ability.Types.Type.SUBABILITY_WAVES:
                        // we don't need effect names here
                        break;
                    case Ability.Types.Type.SUBABILITY_CUSTOM_APPLY:
                        break;
                    case Ability.Types.Type.FATAL_BONDS:
                        Extractors[type] = ExtractFromFatalBonds;
                        break;
                    case Ability.Types.Type.REVIVE_BAN:
                        Extractors[type] = ExtractFromReviveBan;
                        break;
                    case Ability.Types.Type.INSTANT_COOLDOWN_SHIFT:
                        break;
                    // An enum value that no case handles is logged and gets no entry, so its
                    // type-specific prefabs are not collected.
                    default:
                        Log.Logger.Error("AbilityEffectsExtractor.Init no effect names extractor specialized for ability " +
                        type);
                        break;
                }
            }
        }
        
        /// <summary>
        /// The visited set is created fresh for each call. Two separate calls can therefore add the
        /// same sub-ability's names again, and the collection removes those duplicates.
        /// </summary>
        public static void ExtractEffects(Ability ability, EffectNamesCollection outCollection)
        {
            HashSet<int> parsedAbilitiesId = new HashSet<int>();

            ExtractEffectsInner(ability, outCollection, parsedAbilitiesId);
        }

        /// <summary>
        /// Depth-first walk: the common prefab fields first, then the type-specific reader, then
        /// each sub-ability in list order.
        /// </summary>
        static void ExtractEffectsInner(Ability ability, EffectNamesCollection outCollection,
            HashSet<int> parsedAbilitiesId)
        {
            // Guards against cycles and shared sub-abilities. Example: A lists B and B lists A;
            // the walk visits A, then B, then finds A already in the set and returns.
            if (parsedAbilitiesId.Contains(ability.Id))
            {
                return;
            }

            // The id is marked before recursing, so a sub-ability that points back to this ability
            // stops at the check above.
            parsedAbilitiesId.Add(ability.Id);
            
            if (!string.IsNullOrEmpty(ability.EffectPrefab))
            {
                outCollection.Add(ability.EffectPrefab);
            }

            if (!string.IsNullOrEmpty(ability.AbilityResultPrefab))
            {
                outCollection.Add(ability.AbilityResultPrefab);
            }

            if (!string.IsNullOrEmpty(ability.CastEffectPrefab))
            {
                outCollection.Add(ability.CastEffectPrefab);
            }

            // Types without a registered reader, such as those Init leaves out or any type when
            // Init has not run, fall through to the sub-ability walk.
            if (Extractors.ContainsKey(ability.Type))
            {
                Extractors[ability.Type](ability, outCollection);
            }

            foreach (var abilityId in ability.SubAbilitiesList)
            {
                // An id for which AbilityData.GetAbilityById returns null is skipped without an
                // error.
                var abilityInfo = AbilityData.GetAbilityById(abilityId);

                if (abilityInfo != null)
                {
                    ExtractEffectsInner(abilityInfo, outCollection, parsedAbilitiesId);
                }
            }
        }

        /// <summary>
        /// Reads the buff extension. Besides the target effect, a charge-attack buff also needs the
        /// prefab that ShowCustomEffectVisualizer names for CHARGED_ATTACK.
        /// </summary>
        static void ExtractFromBuff(Ability ability, EffectNamesCollection outCollection)
        {
            BuffAbility set = ability.GetExtension<BuffAbility>(BuffAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }

            if (set.ChargeAttack)
            {
                outCollection.Add(ShowCustomEffectVisualizer.GetEffectPrefabName(CustomEffectType.CHARGED_ATTACK));
            }
        }
        
        static void ExtractFromSilence(Ability ability, EffectNamesCollection outCollection)
        {
            SilenceAbility set = ability.GetExtension<SilenceAbility>(SilenceAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }
        
        static void ExtractFromInvertUnitSide(Ability ability, EffectNamesCollection outCollection)
        {
            InvertUnitSideAbility set = ability.GetExtension<InvertUnitSideAbility>(InvertUnitSideAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }
        
        static void ExtractFromFatalBonds(Ability ability, EffectNamesCollection outCollection)
        {
            FatalBondsAbility set = ability.GetExtension<FatalBondsAbility>(FatalBondsAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }
        
        static void ExtractFromReviveBan(Ability ability, EffectNamesCollection outCollection)
        {
            ReviveBanAbility set = ability.GetExtension<ReviveBanAbility>(ReviveBanAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }
        
        static void ExtractFromTeleport(Ability ability, EffectNamesCollection outCollection)
        {
            TeleportAbility set = ability.GetExtension<TeleportAbility>(TeleportAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }

        /// <summary>
        /// Health-change abilities can name two prefabs, a target effect and an extra effect, and
        /// each is added when it is set.
        /// </summary>
        static void ExtractFromChangeHealth(Ability ability, EffectNamesCollection outCollection)
        {
            ChangeHealthAbility set = ability.GetExtension<ChangeHealthAbility>(ChangeHealthAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
            
            if (!string.IsNullOrEmpty(set.ExtraEffectPrefab))
            {
                outCollection.Add(set.ExtraEffectPrefab);
            }
        }
        
        /// <summary>
        /// For a default attack, the projectile name is collected as an effect prefab.
        /// </summary>
        static void ExtractFromDefaultAttack(Ability ability, EffectNamesCollection outCollection)
        {
            DefaultAttackAbility set = ability.GetExtension<DefaultAttackAbility>(DefaultAttackAbility.Ext);

            if (!string.IsNullOrEmpty(set.Projectile))
            {
                outCollection.Add(set.Projectile);
            }
        }
        
        static void ExtractFromChainProjectile(Ability ability, EffectNamesCollection outCollection)
        {
            ChainProjectileAbility set = ability.GetExtension<ChainProjectileAbility>(ChainProjectileAbility.Ext);

            if (!string.IsNullOrEmpty(set.Projectile))
            {
                outCollection.Add(set.Projectile);
            }
        }
        
        static void ExtractFromDisable(Ability ability, EffectNamesCollection outCollection)
        {
            DisableAbility set = ability.GetExtension<DisableAbility>(DisableAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }
        
        static void ExtractFromRevive(Ability ability, EffectNamesCollection outCollection)
        {
            ReviveAbility set = ability.GetExtension<ReviveAbility>(ReviveAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }
        
        static void ExtractFromShield(Ability ability, EffectNamesCollection outCollection)
        {
            ShieldAbility set = ability.GetExtension<ShieldAbility>(ShieldAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }
        
        static void ExtractFromSummon(Ability ability, EffectNamesCollection outCollection)
        {
            SummonAbility set = ability.GetExtension<SummonAbility>(SummonAbility.Ext);

            if (!string.IsNullOrEmpty(set.TargetEffectPrefab))
            {
                outCollection.Add(set.TargetEffectPrefab);
            }
        }
    }
}
