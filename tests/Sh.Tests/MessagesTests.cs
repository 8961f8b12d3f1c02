/*
 * Round-trips the client's server messages and parses a hand-built settings package through its
 * lazy section readers. The first test writes a request with a command extension and reads it back
 * through a registry filled by LocationRequests. It then does the same for a response through
 * SharedProtoRegistry.instance once LocationResponses has registered into it. The second test
 * joins tag, length and body fields with AddSection, hands one LazyCodedInputStreamReader to every
 * reader element, and checks what each one reads for its tag.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Sh.Settings;
using Sh.ServerInteraction;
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
            // The parser recognizes the command's extension field through this registry, so it is
            // filled before the request is parsed.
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

            // Equality covers the whole message, including the extension set on it.
            Assert.Equal(answer, parsed);
            Assert.Equal(BaseResponse.Types.Type.TRAINING_COMPLETE, parsed.Type);
            Assert.Equal(42, parsed.GetExtension(TrainingCompleteResponse.Cmd).UnitId);
            // Another file's extension is not carried, so it reads as absent.
            Assert.Null(parsed.GetExtension(NewBornResponse.Cmd));
        }

        // One section of the settings package: a length-delimited field under its tag.
        private static void AddSection<T>(List<byte> package, uint tag, GeneratedMessageLite<T> section) where T : GeneratedMessageLite<T>
        {
            // The tag values already hold protobuf wire type 2 (length-delimited): 10 is field 1,
            // 114 is field 14 and 458 is field 57.
            byte[] body = section.ToByteArray();
            // Tag and length are each written as base-128 varints, low seven bits first, with the
            // high bit set on every byte except the last. For example, 458 becomes 0xCA then 0x03.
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
            // This is the second record under tag 10, so it reads back at index 1.
            AddSection(package, 10u, new Room(2, Room.Types.Type.STORAGE, 3, 2, "Storage", new Resources(new[] { new Resources.Types.ResourceValue(ResourceType.GOLD, 500) }), 2, 3, 60, null, null, null, null, null, null, null));
            // Restrictions are keyed by their first constructor value, so ids 7 and 9 give two
            // keys.
            AddSection(package, 114u, new ThroneRoomRestriction(7, 1, null));
            AddSection(package, 114u, new ThroneRoomRestriction(9, 2, null));
            AddSection(package, 458u, new BattleClass(BattleClassType.TANK, "tank", "icon_tank"));

            IMessagesCollection<Room> rooms = MessagesReaderFactory.CreateForRepeated(Room.DefaultInstance, 10u);
            IMessagesDictionary<ThroneRoomRestriction> restrictions = MessagesReaderFactory.CreateForRepeatedWithId(ThroneRoomRestriction.DefaultInstance, 114u);
            IMessagesCollection<BattleClass> classes = MessagesReaderFactory.CreateForRepeated(BattleClass.DefaultInstance, 458u);
            // Nothing is written under tag 146, so this reader finds no section.
            IMessageWrapper<Happiness> absent = MessagesReaderFactory.CreateForMessage(Happiness.DefaultInstance, 146u);
            LazyCodedInputStreamReader reader = new LazyCodedInputStreamReader(package.ToArray());
            // One reader serves every element, and each element takes only the fields under its
            // own tag.
            foreach (IDataHelperElement element in new IDataHelperElement[] { rooms, restrictions, classes, absent }) {
                element.SetDataReader(reader);
            }

            Assert.Equal(2, rooms.GetCollection().Count);
            Room storage = rooms.GetCollection()[1];
            Assert.Equal(Room.Types.Type.STORAGE, storage.Type);
            // The single resource value (GOLD, 500) is the first entry of the storage room's
            // upgrade price.
            Assert.Equal(500, storage.UpgradePrice.ValuesList[0].Value);
            Assert.True(restrictions.ContainsKey(9));
            Assert.Equal(2, restrictions.GetCount());
            Assert.Equal("icon_tank", classes.GetCollection()[0].Icon);
            // A section the package does not carry leaves its reader on the default message.
            Assert.False(absent.IsReady());
            Assert.Same(Happiness.DefaultInstance, absent.GetMessage());
        }
    }
}
