/*
 * Carries a room id and a slot index as fields 1 and 2 of an immutable protocol-buffer lite
 * message. The stream constructor fills the two readonly fields from tags 8 and 16, and any field
 * it does not find stays 0. WriteTo always writes both fields, and CalcSerializedSize adds up the
 * same two in the same order.
 */
namespace Sh.ServerInteraction;

[global::System.Diagnostics.DebuggerNonUserCode]
public sealed class RemoveSpellFromBattleSlotRequest :
    global::Google.ProtocolBuffers.GeneratedMessageLite<RemoveSpellFromBattleSlotRequest>
{
    /// <summary>
    /// The shared default has both fields set to 0.
    /// </summary>
    static readonly RemoveSpellFromBattleSlotRequest defaultInstance = new RemoveSpellFromBattleSlotRequest(0, 0);

    static RemoveSpellFromBattleSlotRequest()
    {
        // Forces LocationRequests to initialise by reading its Descriptor; nothing uses the
        // comparison.
        object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    private RemoveSpellFromBattleSlotRequest() { }

    public RemoveSpellFromBattleSlotRequest(int _roomId, int _slotIndex)
    {
        roomId_ = _roomId;
        slotIndex_ = _slotIndex;
    }

    public RemoveSpellFromBattleSlotRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
    {
        // With tag = (field << 3) | wire type, 8 and 16 decode to fields 1 and 2 as varints. A
        // later occurrence of either overwrites the earlier one.
        while (input.ReadTag(out uint tag))
        {
            switch (tag)
            {
                // Tag 0 is rejected outright.
                case 0:
                    throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                default:
                    // An end-group tag stops parsing and returns the message read so far.
                    if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag))
                    {
                        input.CheckLastTagZero();
                        return;
                    }

                    ParseUnknownField(input, extensionRegistry, tag);
                    break;
                case 8:
                    input.ReadInt32(out roomId_);
                    break;
                case 16:
                    input.ReadInt32(out slotIndex_);
                    break;
            }
        }

        input.CheckLastTagZero();
    }

    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) => new RemoveSpellFromBattleSlotRequest(input, extensionRegistry);

    public static RemoveSpellFromBattleSlotRequest DefaultInstance => defaultInstance;

    public override RemoveSpellFromBattleSlotRequest DefaultInstanceForType => DefaultInstance;

    /// <summary>
    /// 267 keeps this request apart from the others here, which use 263 to 269.
    /// </summary>
    public const int CmdFieldNumber = 267;

    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.RemoveSpellFromBattleSlotRequest> Cmd;

    private readonly int roomId_;

    public int RoomId => roomId_;

    private readonly int slotIndex_;

    public int SlotIndex => slotIndex_;

    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output)
    {
        CalcSerializedSize();
        output.WriteInt32(1, roomId_);
        output.WriteInt32(2, slotIndex_);
    }

    public override int SerializedSize => CalcSerializedSize();

    private int CalcSerializedSize()
    {
        int size = 0;
        // Worked size: with roomId 1 and slotIndex 2, each field takes one tag byte and one value
        // byte, so SerializedSize is 4.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, roomId_);
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, slotIndex_);
        return size;
    }

    public override int GetHashCode() => 0;

    public override bool Equals(object obj)
    {
        // The as cast yields null for null or for a different type, which returns false.
        var other = obj as RemoveSpellFromBattleSlotRequest;
        if (other is null)
        {
            return false;
        }

        // Returns false on the first field that differs, checking room id before slot index.
        if (roomId_ != other.roomId_)
        {
            return false;
        }

        if (slotIndex_ != other.slotIndex_)
        {
            return false;
        }

        return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer)
    {
        // Both fields print regardless of value, since both are always written.
        PrintField("roomId", true, roomId_, writer);
        PrintField("slotIndex", true, slotIndex_, writer);
    }
}
