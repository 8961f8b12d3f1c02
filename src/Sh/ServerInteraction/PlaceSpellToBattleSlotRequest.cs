/*
 * Carries a room id, a spell id and a slot index as fields 1 to 3 of an immutable protocol-buffer
 * lite message. Values come in through the three-int constructor or through the stream
 * constructor. The stream constructor matches tags 8, 16 and 24 and hands any other tag to
 * ParseUnknownField. WriteTo emits all three fields unconditionally, and CalcSerializedSize walks
 * the same fields in the same order to report SerializedSize.
 */
namespace Sh.ServerInteraction;

[global::System.Diagnostics.DebuggerNonUserCode]
public sealed class PlaceSpellToBattleSlotRequest :
    global::Google.ProtocolBuffers.GeneratedMessageLite<PlaceSpellToBattleSlotRequest>
{
    /// <summary>
    /// All three fields are 0 in the shared default, which DefaultInstanceForType also returns.
    /// </summary>
    static readonly PlaceSpellToBattleSlotRequest defaultInstance = new PlaceSpellToBattleSlotRequest(default, default, default);

    static PlaceSpellToBattleSlotRequest()
    {
        // Touching Descriptor runs LocationRequests' static setup first; the comparison's result
        // is unused.
        object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    private PlaceSpellToBattleSlotRequest() { }

    public PlaceSpellToBattleSlotRequest(int _roomId, int _spellId, int _slotIndex)
    {
        roomId_ = _roomId;
        spellId_ = _spellId;
        slotIndex_ = _slotIndex;
    }

    public PlaceSpellToBattleSlotRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
    {
        // Tag 8 is field 1, tag 16 field 2 and tag 24 field 3, all varints, using tag = (field <<
        // 3) | wire type. A field that appears again overwrites the earlier value.
        while (input.ReadTag(out uint tag))
        {
            switch (tag)
            {
                // A zero tag cannot occur in valid input and raises
                // InvalidProtocolBufferException.
                case 0:
                    throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                default:
                    // An end-group tag returns early; CheckLastTagZero is still called on this
                    // exit as well as after the loop.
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
                    input.ReadInt32(out spellId_);
                    break;
                case 24:
                    input.ReadInt32(out slotIndex_);
                    break;
            }
        }

        input.CheckLastTagZero();
    }

    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) => new PlaceSpellToBattleSlotRequest(input, extensionRegistry);

    public static PlaceSpellToBattleSlotRequest DefaultInstance => defaultInstance;

    public override PlaceSpellToBattleSlotRequest DefaultInstanceForType => DefaultInstance;

    /// <summary>
    /// 265 is unique among the request classes here, which take 263 to 269.
    /// </summary>
    public const int CmdFieldNumber = 265;

    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.PlaceSpellToBattleSlotRequest> Cmd;

    private readonly int roomId_;

    public int RoomId => roomId_;

    private readonly int spellId_;

    public int SpellId => spellId_;

    private readonly int slotIndex_;

    public int SlotIndex => slotIndex_;

    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output)
    {
        CalcSerializedSize();
        output.WriteInt32(1, roomId_);
        output.WriteInt32(2, spellId_);
        output.WriteInt32(3, slotIndex_);
    }

    public override int SerializedSize => CalcSerializedSize();

    private int CalcSerializedSize()
    {
        int size = 0;
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, roomId_);
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, spellId_);
        // A slotIndex of -1 costs 11 bytes: one tag byte plus a 10-byte varint, because negative
        // int32 values are sign-extended to 64 bits.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, slotIndex_);
        return size;
    }

    public override int GetHashCode() => 0;

    public override bool Equals(object obj)
    {
        // The as cast gives null for null or for another type, so those compare unequal.
        var other = obj as PlaceSpellToBattleSlotRequest;
        if (other is null)
        {
            return false;
        }

        // Checks run in field-number order and stop at the first difference.
        if (roomId_ != other.roomId_)
        {
            return false;
        }

        if (spellId_ != other.spellId_)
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
        // Fields print in field-number order, and each one always appears.
        PrintField("roomId", true, roomId_, writer);
        PrintField("spellId", true, spellId_, writer);
        PrintField("slotIndex", true, slotIndex_, writer);
    }
}
