using Sh.Settings;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode.Generators;
using Xunit;

namespace Sh.Tests
{
    public class OfflineModeTests
    {
        [Fact]
        public void OfflineGeneratorRollsAbilityEntryFromSettingsByStrategy()
        {
            // The abilities' extensions are registered as DataHelper registers the settings' ones.
            Abilities.RegisterAllExtensions(SharedProtoRegistry.instance);
            OfflineDataGenerator.InitAbilitiesGeneration();
            VariableDamage damage = new VariableDamage(DamageType.PHYSICAL, null, new IntRangeRandom(new IntRange(10, 20), new IntRange(30, 40)));
            Ability ability = new Ability(5, Ability.Types.Type.DEFAULT_ATTACK, 0, 0.5F, null, 0F, 0F, 0F, 0F, 0F, null, null, null, 0F, null, null, null, ActivateType.DEFAULT_ACTIVATE, null, 0F, false, false, null, null, VibroPattern.LIGHT_SHORT, false, 0, null, false, null, null, null, false, null, null, null);
            ability.SetExtension(DefaultAttackAbility.Ext, new DefaultAttackAbility(new[] { new VariableDamageGroup(new[] { damage }) }, null, null, null, null));

            // Grade 3 of a one-grade table falls back to its last grade; Max takes the upper bound of each end.
            AbilityEntry strongest = OfflineDataGenerator.GenerateAbilityEntry(ability, 3, GeneratorStrategy.Max);
            AbilityEntry weakest = OfflineDataGenerator.GenerateAbilityEntry(ability, 3, GeneratorStrategy.Min);

            Assert.Equal(5, strongest.AbilityId);
            Assert.Equal(0.5F, strongest.UseChance);
            IntRange top = strongest.GetExtension(DefaultAttackAbilityEntry.Ext).DamageList[0].ValueRange;
            IntRange bottom = weakest.GetExtension(DefaultAttackAbilityEntry.Ext).DamageList[0].ValueRange;
            Assert.Equal(new[] { 20, 40, 10, 30 }, new[] { top.Min, top.Max, bottom.Min, bottom.Max });
            // A roll snapped to the step stays within the range: steps count from its minimum.
            Assert.Equal(0.3F, OfflineRangeGenerator.FloatRandomToFloat(new FloatRandom(null, new FloatRange(0.3F, 0.45F), 0.25F)));
        }
    }
}
