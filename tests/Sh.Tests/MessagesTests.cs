using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode.Generators;
using Xunit;

namespace Sh.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void CommandRequestIsWrittenAndResponseParsesIntoItsExtension()
        {
            // The client writes a request carrying its command extension.
            BaseRequest request = new BaseRequest(BaseRequest.Types.Type.TRAINING_COMPLETE, 1700000000, 3, "session-1", null);
            request.SetExtension(TrainingCompleteRequest.Cmd, new TrainingCompleteRequest(42, 1, 7, null));
            byte[] requestBytes = request.ToByteArray();

            ExtensionRegistry serverSide = ExtensionRegistry.CreateInstance();
            LocationRequests.RegisterAllExtensions(serverSide);
            BaseRequest received = new BaseRequest(CodedInputStream.CreateInstance(requestBytes), serverSide);
            TrainingCompleteRequest command = received.GetExtension(TrainingCompleteRequest.Cmd);
            Assert.Equal(BaseRequest.Types.Type.TRAINING_COMPLETE, received.Type);
            Assert.Equal(42, command.UnitId);
            Assert.Equal(7, command.StatValue);
            Assert.False(command.HasForceCost);

            // The answer parses with the extensions registered as InitializationTask registers them.
            BaseResponse answer = new BaseResponse(BaseResponse.Types.Type.TRAINING_COMPLETE, 3, 1700000001);
            answer.SetExtension(TrainingCompleteResponse.Cmd, new TrainingCompleteResponse(42));
            LocationResponses.RegisterAllExtensions(SharedProtoRegistry.instance);
            BaseResponse parsed = new BaseResponse(CodedInputStream.CreateInstance(answer.ToByteArray()), SharedProtoRegistry.instance);

            Assert.Equal(answer, parsed);
            Assert.Equal(BaseResponse.Types.Type.TRAINING_COMPLETE, parsed.Type);
            Assert.Equal(42, parsed.GetExtension(TrainingCompleteResponse.Cmd).UnitId);
            // Another file's extension is not carried, so it reads as absent.
            Assert.Null(parsed.GetExtension(NewBornResponse.Cmd));
        }

        [Fact]
        public void GeneratedMessagesRejectInvalidAndTruncatedInput()
        {
            byte[] valid = new TrainingCompleteRequest(42, 1, 7, 300).ToByteArray();

            Assert.Throws<InvalidProtocolBufferException>(() => new TrainingCompleteRequest(CodedInputStream.CreateInstance(new byte[] { 0x00 }), ExtensionRegistry.CreateInstance()));
            Assert.Throws<InvalidProtocolBufferException>(() => new TrainingCompleteRequest(CodedInputStream.CreateInstance(valid.AsSpan(0, valid.Length - 1).ToArray()), ExtensionRegistry.CreateInstance()));
        }

        // One section of the settings package: a length-delimited field under its tag.
        private static void AddSection<T>(List<byte> package, uint tag, GeneratedMessageLite<T> section) where T : GeneratedMessageLite<T>
        {
            byte[] body = section.ToByteArray();
            foreach (uint value in new[] { tag, (uint) body.Length }) {
                uint rest = value;
                while (rest >= 0x80) {
                    package.Add((byte) (rest | 0x80));
                    rest >>= 7;
                }
                package.Add((byte) rest);
            }
            package.AddRange(body);
        }

        [Fact]
        public void SettingsPackageParsesIntoTheSectionsDataHelperReadsByTag()
        {
            // Rooms repeat under tag 10, battle classes under 458, the room restrictions by id under 114.
            List<byte> package = new List<byte>();
            AddSection(package, 10u, new Room(1, Room.Types.Type.THRONE, 1, 1, "Throne", null, null, 3, 0, null, null, null, null, null, null, null));
            AddSection(package, 10u, new Room(2, Room.Types.Type.STORAGE, 3, 2, "Storage", new Resources(new[] { new Resources.Types.ResourceValue(ResourceType.GOLD, 500) }), 2, 3, 60, null, null, null, null, null, null, null));
            AddSection(package, 114u, new ThroneRoomRestriction(7, 1, null));
            AddSection(package, 114u, new ThroneRoomRestriction(9, 2, null));
            AddSection(package, 458u, new BattleClass(BattleClassType.TANK, "tank", "icon_tank"));

            IMessagesCollection<Room> rooms = MessagesReaderFactory.CreateForRepeated(Room.DefaultInstance, 10u);
            IMessagesDictionary<ThroneRoomRestriction> restrictions = MessagesReaderFactory.CreateForRepeatedWithId(ThroneRoomRestriction.DefaultInstance, 114u);
            IMessagesCollection<BattleClass> classes = MessagesReaderFactory.CreateForRepeated(BattleClass.DefaultInstance, 458u);
            IMessageWrapper<Happiness> absent = MessagesReaderFactory.CreateForMessage(Happiness.DefaultInstance, 146u);
            LazyCodedInputStreamReader reader = new LazyCodedInputStreamReader(package.ToArray());
            foreach (IDataHelperElement element in new IDataHelperElement[] { rooms, restrictions, classes, absent }) {
                element.SetDataReader(reader);
            }

            Assert.Equal(2, rooms.GetCollection().Count);
            Room storage = rooms.GetCollection()[1];
            Assert.Equal(Room.Types.Type.STORAGE, storage.Type);
            Assert.Equal(500, storage.UpgradePrice.ValuesList[0].Value);
            Assert.True(restrictions.ContainsKey(9));
            Assert.Equal(2, restrictions.GetCount());
            Assert.Equal("icon_tank", classes.GetCollection()[0].Icon);
            // A section the package does not carry leaves its reader on the default message.
            Assert.False(absent.IsReady());
            Assert.Same(Happiness.DefaultInstance, absent.GetMessage());
        }

        [Fact]
        public void OfflineGeneratorRollsAbilityEntryFromSettingsByStrategy()
        {
            OfflineDataGenerator.InitAbilitiesGeneration();
            VariableDamage damage = new VariableDamage(DamageType.PHYSICAL, null, new IntRangeRandom(new IntRange(10, 20), new IntRange(30, 40)));
            Ability ability = new Ability(5, Ability.Types.Type.DEFAULT_ATTACK, 0, 0.5F, null, 0F, 0F, 0F, 0F, 0F, null, null, null, 0F, null, null, null, ActivateType.DEFAULT_ACTIVATE, null, 0F, false, false, null, null, VibroPattern.LIGHT_SHORT, false, 0, null, false, null, null, null, false, null, null, null);
            ability.SetExtension(DefaultAttackAbility.Ext, new DefaultAttackAbility(new[] { new VariableDamageGroup(new[] { damage }) }, null, null, null, null));

            // Grade 3 of a one-grade table falls back to its last grade; Max takes the upper range.
            AbilityEntry strongest = OfflineDataGenerator.GenerateAbilityEntry(ability, 3, GeneratorStrategy.Max);
            AbilityEntry weakest = OfflineDataGenerator.GenerateAbilityEntry(ability, 3, GeneratorStrategy.Min);

            Assert.Equal(5, strongest.AbilityId);
            Assert.Equal(0.5F, strongest.UseChance);
            IntRange top = strongest.GetExtension(DefaultAttackAbilityEntry.Ext).DamageList[0].ValueRange;
            IntRange bottom = weakest.GetExtension(DefaultAttackAbilityEntry.Ext).DamageList[0].ValueRange;
            Assert.Equal(new[] { 30, 40, 10, 20 }, new[] { top.Min, top.Max, bottom.Min, bottom.Max });
        }
    }
}
