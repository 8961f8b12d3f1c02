/*
 * Carries a room id and two slot positions, fromIndex and toIndex, as fields 1 to 3 of an
 * immutable protocol-buffer lite message. It is filled either by the three-int constructor or by
 * parsing. During parsing, tags 8, 16 and 24 set the fields and other tags go to
 * ParseUnknownField. WriteTo writes all three fields in number order, zeros included.
 * CalcSerializedSize must list the same fields so that SerializedSize matches the bytes written.
 */
namespace Sh.ServerInteraction;

[global::System.Diagnostics.DebuggerNonUserCode]
public sealed class SwitchSpellBattleSlotRequest :
    global::Google.ProtocolBuffers.GeneratedMessageLite<SwitchSpellBattleSlotRequest>
{
    /// <summary>
    /// The shared default has every field 0.
    /// </summary>
    static readonly SwitchSpellBattleSlotRequest defaultInstance = new SwitchSpellBattleSlotRequest(default, default, default);

    static SwitchSpellBattleSlotRequest()
    {
        // Reading LocationRequests.Descriptor triggers that class's static initializer before this
        // type is used; the result is discarded.
        object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    private SwitchSpellBattleSlotRequest() { }

    public SwitchSpellBattleSlotRequest(int _roomId, int _fromIndex, int _toIndex)
    {
        roomId_ = _roomId;
        fromIndex_ = _fromIndex;
        toIndex_ = _toIndex;
    }

    public SwitchSpellBattleSlotRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
    {
        // Field n with the varint wire type arrives as tag n * 8, so 8, 16 and 24 map to roomId,
        // fromIndex and toIndex. A repeat keeps the last value.
        while (input.ReadTag(out uint tag))
        {
            switch (tag)
            {
                // Zero is never a legal tag and aborts the parse.
                case 0:
                    throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                default:
                    // An end-group tag means the enclosing group is closing, so parsing stops and
                    // returns.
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
                    input.ReadInt32(out fromIndex_);
                    break;
                case 24:
                    input.ReadInt32(out toIndex_);
                    break;
            }
        }

        input.CheckLastTagZero();
    }

    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) => new SwitchSpellBattleSlotRequest(input, extensionRegistry);

    public static SwitchSpellBattleSlotRequest DefaultInstance => defaultInstance;

    public override SwitchSpellBattleSlotRequest DefaultInstanceForType => DefaultInstance;

    /// <summary>
    /// 266 sets this type apart from the other requests, which take 263 to 269.
    /// </summary>
    public const int CmdFieldNumber = 266;

    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.SwitchSpellBattleSlotRequest> Cmd;

    private readonly int roomId_;

    public int RoomId => roomId_;

    private readonly int fromIndex_;

    public int FromIndex => fromIndex_;

    private readonly int toIndex_;

    public int ToIndex => toIndex_;

    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output)
    {
        CalcSerializedSize();
        output.WriteInt32(1, roomId_);
        output.WriteInt32(2, fromIndex_);
        output.WriteInt32(3, toIndex_);
    }

    public override int SerializedSize => CalcSerializedSize();

    private int CalcSerializedSize()
    {
        int size = 0;
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, roomId_);
        // A fromIndex of 0 still costs 2 bytes, one for the tag and one for the zero varint,
        // because WriteTo does not skip defaults.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, fromIndex_);
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, toIndex_);
        return size;
    }

    public override int GetHashCode() => 0;

    public override bool Equals(object obj)
    {
        // The as cast gives null for null or another type, so those are unequal.
        var other = obj as SwitchSpellBattleSlotRequest;
        if (other is null)
        {
            return false;
        }

        // Fields are compared in number order, and any difference returns false.
        if (roomId_ != other.roomId_)
        {
            return false;
        }

        if (fromIndex_ != other.fromIndex_)
        {
            return false;
        }

        if (toIndex_ != other.toIndex_)
        {
            return false;
        }

        return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer)
    {
        // Each field prints even when it is 0.
        PrintField("roomId", true, roomId_, writer);
        PrintField("fromIndex", true, fromIndex_, writer);
        PrintField("toIndex", true, toIndex_, writer);
    }
}
