/*
 * Chooses the target of an ability for a battle object. FindTarget tries each target settings
 * entry in order. For abilities of type NONE, it first tries redirects from the object's
 * CHANGE_ATTACK_TARGET effects, and default attacks fall back to a fixed enemy setting.
 * FindTargetByTargetSettings returns fixed targets (the caster, the parent target, a position or a
 * player object) directly. Otherwise it gathers candidates, filters them through
 * GetCorrectedSearchTargets, drops objects flagged by RemoveFromTargeting, orders the rest
 * randomly or by priority, and takes the first one within reach. A null result means no target
 * fits.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace BattleEmulation
{
    public static class BattleTargetingHelper
    {
        public static BattleTarget FindTarget(BattleCalculator battleCalculator, BattleObject curObject, BattleObject parentAbilityTarget, Ability ability, AbilityEntry abilityEntry, double distanceRestriction = double.PositiveInfinity, bool mirrorTargetPos = false, List<int> dependedAbilityTargets = null) 
        {
            // Only the caster is checked for null up front.
            if (curObject == null) 
            {
                throw new System.ArgumentNullException("curObject");
            }

            BattleTarget result = null;

            var allTargetSettings = new List<TargetSettings>();
            if (ability.Type == Ability.Types.Type.NONE)
            {
                // Effect redirects come before the ability's own settings, so they win whenever
                // they produce a target.
                curObject.InvokeForEachEffectAbilityOfType(Ability.Types.Type.CHANGE_ATTACK_TARGET, changeAttackAbility =>
                {
                    allTargetSettings.AddRange(changeAttackAbility.AbilityData.Ability.GetExtension(ChangeAttackTargetAbility.Ext).TargetSettingsList);
                });
            }
            allTargetSettings.AddRange(ability.TargetSettingsList);

            // The first settings entry that yields a target ends the search; later entries are not
            // tried.
            foreach (var ts in allTargetSettings)
            {
                result = FindTargetByTargetSettings(battleCalculator, ts, curObject, parentAbilityTarget, distanceRestriction, ability, abilityEntry, mirrorTargetPos);
                if (result != null)
                    break;
            }

            if (result == null && abilityEntry.GetExtension(DefaultAttackAbilityEntry.Ext) != null)
            {
                // This fallback is used only for entries with the default attack extension: it
                // searches enemies with type DISTANCE and grade LEAST.
                var defaultTargetSettings = new TargetSettings(false, TargetType.DISTANCE, TargetTypeTeam.ENEMY, TargetTypeGrade.LEAST, null, null);
                result = FindTargetByTargetSettings(battleCalculator, defaultTargetSettings, curObject, parentAbilityTarget, distanceRestriction, ability, abilityEntry, mirrorTargetPos);
            }

            return result;
        }

        public static BattleTarget FindTargetByTargetSettings(BattleCalculator battleCalculator, TargetSettings targetSettings, BattleObject curObject, BattleObject parentAbilityTarget, double distanceRestriction, Ability ability, AbilityEntry abilityEntry, bool mirrorTargetPos)
        {
            // These fixed types skip every alive, team and reach check.
            if (targetSettings.Type == TargetType.AOE_CASTER)
                return new BattleTarget(targetSettings, curObject);

            // The parent target is returned even when it is null, giving a target with no object.
            if (targetSettings.Type == TargetType.PARENT_ABILITY_SUBJECTS)
                return new BattleTarget(targetSettings, parentAbilityTarget);

            if (targetSettings.HasPos)
            {
                // Mirroring reflects the configured X about 18, so X = 5 becomes 13 and X = 18
                // becomes 0. The zone's location offset is then added to X only, and Y is kept.
                var posX = mirrorTargetPos ? (18 - targetSettings.Pos.X) : targetSettings.Pos.X;
                return new BattleTarget(targetSettings, new Vector2d(posX + battleCalculator.GetLocationOffset(battleCalculator.GetZoneNum()).x, targetSettings.Pos.Y));
            }

            if (targetSettings.Type == TargetType.PLAYER_OBJECT)
            {
                // The defender's player object is picked when an attacker targets enemies or a
                // defender targets teammates; every other combination, including ANY_TEAM, picks
                // PlayerBattleObject.
                var targetPlayerBattleObject = targetSettings.Team == TargetTypeTeam.ENEMY && curObject.Side == Sh.ServerInteraction.BattleObject.Types.Side.ATTACKER ||
                                               targetSettings.Team == TargetTypeTeam.TEAMMATES && curObject.Side == Sh.ServerInteraction.BattleObject.Types.Side.DEFENDER
                    ? battleCalculator.DefenderPlayerBattleObject
                    : battleCalculator.PlayerBattleObject;

                return targetPlayerBattleObject == null ? null : new BattleTarget(targetSettings, targetPlayerBattleObject);
            }
            
            // find any target
            BattleObject targetObject = null;
            var searchTargets = new List<BattleObject>();
            if (targetSettings.Team == TargetTypeTeam.ENEMY || targetSettings.Team == TargetTypeTeam.ANY_TEAM)
            {
                searchTargets.AddRange(curObject.EnemyUnits(false).Cast<BattleObject>());
            }
            if (targetSettings.Team == TargetTypeTeam.TEAMMATES || targetSettings.Team == TargetTypeTeam.ANY_TEAM)
            {
                searchTargets.AddRange(curObject.TeammateUnits(false).Cast<BattleObject>());
            }
            // Self adds the caster once; without Self, the caster is removed even if a team list
            // contained it.
            if (targetSettings.Self)
            {
                if (!searchTargets.Contains(curObject))
                {
                    searchTargets.Add(curObject);
                }
            }
            else
            {
                searchTargets.Remove(curObject);
            }

            var isRevive = ability.Type == Ability.Types.Type.REVIVE;
            var isReviveBan = ability.Type == Ability.Types.Type.REVIVE_BAN;
            var isHeal = false;
            double? healthRestriction = null;
            if (ability.Type == Ability.Types.Type.CHANGE_HEALTH)
            {
                var changeHealthAbilityEntry = abilityEntry.GetExtension(ChangeHealthAbilityEntry.Ext);
                if (changeHealthAbilityEntry.HasHealthRestriction)
                {
                    healthRestriction = changeHealthAbilityEntry.HealthRestriction;
                }
                var changeHealthAbility = ability.GetExtension(ChangeHealthAbility.Ext);
                // When both the entry and the ability define a health restriction, the ability's
                // minimum range value overrides the entry's value.
                if (changeHealthAbility.HasHealthRestriction)
                {
                    healthRestriction = changeHealthAbility.HealthRestriction.ValueRange.Min;
                }
                // Whether the ability heals is decided by the entry, not by the ability.
                isHeal = changeHealthAbilityEntry.HasHeal;
            }
            // Only these ability types may pick a unit that is dying.
            var eligibleForDyingUnit = ability.Type == Ability.Types.Type.REVIVE || ability.Type == Ability.Types.Type.SUMMON ||  ability.Type == Ability.Types.Type.EMPTY;

            searchTargets = GetCorrectedSearchTargets(searchTargets, targetSettings, curObject, parentAbilityTarget, isRevive, isReviveBan, 
                isHeal, healthRestriction, eligibleForDyingUnit);
            
            if (searchTargets.Count > 1)
            {
                //remove not visible for attack units, location compensated
                if (searchTargets.Any(s => !s.RemoveFromTargeting()))
                {
                    searchTargets.RemoveAll(s =>s.RemoveFromTargeting());
                }
            }
        
            if (searchTargets.Count > 1)
            {
                if (targetSettings.Type == TargetType.RANDOM)
                {
                    // Each candidate gets one random key from the synced generator, so the shuffle
                    // follows that generator's sequence.
                    searchTargets = searchTargets.OrderBy(unit => battleCalculator.SyncedRandom.Range(0, int.MaxValue)).ToList();
                }
                else
                {
                    // The order comes from BattlePrioritySortComparer, built from the caster and
                    // these settings.
                    var comparer = new BattlePrioritySortComparer(curObject, targetSettings);
                    searchTargets.Sort(comparer);
                }
            }

            foreach (var t in searchTargets)
            {
                // The best-ordered candidate within distanceRestriction wins; if the first choice
                // is out of reach, the next one is tried.
                if (!curObject.CanReachObject(t, distanceRestriction)) continue;

                targetObject = t;
                break;
            }

            // Для этого бафа все цели не должны уже быть с инвертированной силой
            if (targetObject != null &&  ability.Type == Ability.Types.Type.INVERT_UNIT_SIDE)
            {
                var forcesObj = battleCalculator.GetObjectForces(targetObject, BattleCalculator.ForceType.Teammates, true);
                // The target is rejected when every teammate returned for it is dying, dead or the
                // target itself, that is, when no other living teammate is left.
                if (forcesObj.All(u => u.IsDying() || u.IsDead() || u == targetObject))
                {
                    targetObject = null;
                }
            }

            return targetObject == null ? null : new BattleTarget(targetSettings, targetObject);
        }

        private static List<BattleObject> GetCorrectedSearchTargets(List<BattleObject> allTargets, TargetSettings targetSettings, BattleObject curObject, BattleObject parentAbilityTarget, 
            bool revive, bool reviveBan, bool heal, double? healthRestriction, bool eligibleForDyingUnit)
        {
            // Removals go to a copy while the original is iterated, so the loop is not disturbed,
            // and removing an object twice is harmless.
            var result = new List<BattleObject>(allTargets);
            
            foreach (var t in allTargets)
            {
                var unit = t as BattleUnit;
                
                //check dying
                var unitIsDying = false;
                if (unit != null)
                    unitIsDying = unit.IsDying();
                
                //alive check
                if (targetSettings.Type != TargetType.DEAD)
                {
                    // Outside DEAD targeting, dead objects are dropped, and so are dying units
                    // unless dying units are allowed; a dropped object gets no further checks.
                    if (!t.IsAlive() || unitIsDying && !eligibleForDyingUnit)
                    {
                        result.Remove(t);
                        continue;
                    }
                }
                // Teleports stay only when Self is set.
                if (t.IsTeleport() && !targetSettings.Self)
                {
                    result.Remove(t);
                }

                //check current target
                if (targetSettings.Type == TargetType.CURRENT_TARGET)
                {
                    // A parent target takes precedence over the caster's own current target.
                    if (parentAbilityTarget != null)
                    {
                        if (parentAbilityTarget != t)
                            result.Remove(t);
                    }
                    else if (curObject.AbilityTarget == null || curObject.AbilityTarget.TargetObject != t)
                    {
                        result.Remove(t);
                    }
                }
                else if (targetSettings.Type == TargetType.ATTACKER)
                {
                    // ATTACKER keeps only objects whose current target is the caster.
                    if (t.AbilityTarget == null || t.AbilityTarget.TargetObject != curObject)
                    {
                        result.Remove(t);
                    }
                }
                else if (targetSettings.Type == TargetType.HEAL_ABILITY)
                {
                    if (!t.HasHealAbility())
                    {
                        result.Remove(t);
                    }
                }
                
                //unit filter
                if (unit != null)
                {
                    if (targetSettings.HasWeaponRole && unit.Role != targetSettings.WeaponRole)
                    {
                        result.Remove(t);
                        continue;
                    }
                    if (heal && !unit.Healable)
                    {
                        result.Remove(t);
                    }

                    // Example: a restriction of 0.5 on a unit with max health 1000 removes it at
                    // 600 health and keeps it at 500.
                    if (healthRestriction.HasValue && unit.GetCurStat(UnitStat.HEALTH) > unit.MaxHealth * healthRestriction)
                    {
                        result.Remove(t);
                    }

                    if (revive)
                    {
                        // A revive target must have no resurrector, be healable, share the
                        // caster's wave and not be revive banned.
                        if (unit.Resurrector != null || !unit.Healable || curObject.Wave != unit.Wave || unit.IsReviveBanned)
                        {
                            result.Remove(t);
                        }
                    }

                    if( reviveBan && !unit.Healable)
                    {
                        result.Remove(t);
                    }

                    if (targetSettings.Type == TargetType.DEAD)
                    {
                        if (!unit.IsDead())
                        {
                            result.Remove(t);
                        }
                    }
                    else if (targetSettings.Type == TargetType.DAMAGE_MAGICAL)
                    {
                        if (!unit.DPSCalculator.GetDPS().ContainsKey(DamageType.MAGICAL))
                        {
                            result.Remove(t);
                        }
                    }
                    else if (targetSettings.Type == TargetType.DAMAGE_PHYSICAL)
                    {
                        if (!unit.DPSCalculator.GetDPS().ContainsKey(DamageType.PHYSICAL))
                        {
                            result.Remove(t);
                        }
                    }
                    else if (targetSettings.Type == TargetType.ARMOR_MAGICAL)
                    {
                        // Armor at or below float.Epsilon counts as none, so armor-based targeting
                        // needs a positive armor stat.
                        if (unit.GetCurStat(UnitStat.MAGICAL_ARMOR) <= float.Epsilon)
                        {
                            result.Remove(t);
                        }
                    }
                    else if (targetSettings.Type == TargetType.ARMOR_PHYSICAL && unit.GetCurStat(UnitStat.PHYSICAL_ARMOR) <= float.Epsilon)
                    {
                        result.Remove(t);
                    }
                }
            }

            return result;
        }
    }
}
