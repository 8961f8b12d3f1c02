/*
 * Carries four int fields, roomId, index, price and leftTime, as an immutable protocol-buffer lite
 * message with field numbers 1 to 4. It is built either directly from four ints or by parsing a
 * coded stream. When parsing, each recognised tag fills one readonly field and anything else is
 * passed to ParseUnknownField. WriteTo emits all four fields in number order, zeros included, and
 * CalcSerializedSize sums the same four. Adding or removing a field therefore means editing the
 * constructor, parser, WriteTo, CalcSerializedSize, Equals and PrintTo together.
 */
namespace Sh.ServerInteraction;

[global::System.Diagnostics.DebuggerNonUserCode]
public sealed class ForceSpellProductionRequest :
    global::Google.ProtocolBuffers.GeneratedMessageLite<ForceSpellProductionRequest>
{
    /// <summary>
    /// Every field of the shared instance is 0.
    /// </summary>
    static readonly ForceSpellProductionRequest defaultInstance = new ForceSpellProductionRequest(default, default, default, default);

    static ForceSpellProductionRequest()
    {
        // Reading Descriptor makes LocationRequests' static initializer run before this type is
        // used; the boolean result is unused.
        object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    private ForceSpellProductionRequest() { }

    public ForceSpellProductionRequest(int _roomId, int _index, int _price, int _leftTime)
    {
        roomId_ = _roomId;
        index_ = _index;
        price_ = _price;
        leftTime_ = _leftTime;
    }

    public ForceSpellProductionRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
    {
        // Tags 8, 16, 24 and 32 are fields 1 to 4 with the varint wire type, (n << 3) | 0. A
        // repeated field keeps its last value.
        while (input.ReadTag(out uint tag))
        {
            switch (tag)
            {
                // Zero is not a legal tag, so the parse aborts.
                case 0:
                    throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                default:
                    // An end-group tag ends this message inside an enclosing group and returns
                    // immediately.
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
                    input.ReadInt32(out index_);
                    break;
                case 24:
                    input.ReadInt32(out price_);
                    break;
                case 32:
                    input.ReadInt32(out leftTime_);
                    break;
            }
        }

        input.CheckLastTagZero();
    }

    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) => new ForceSpellProductionRequest(input, extensionRegistry);

    public static ForceSpellProductionRequest DefaultInstance => defaultInstance;

    public override ForceSpellProductionRequest DefaultInstanceForType => DefaultInstance;

    /// <summary>
    /// This number, 263, differs from those of the sibling request classes, which use 263 to 269.
    /// </summary>
    public const int CmdFieldNumber = 263;

    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ForceSpellProductionRequest> Cmd;

    private readonly int roomId_;

    public int RoomId => roomId_;

    private readonly int index_;

    public int Index => index_;

    private readonly int price_;

    public int Price => price_;

    private readonly int leftTime_;

    public int LeftTime => leftTime_;

    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output)
    {
        CalcSerializedSize();
        output.WriteInt32(1, roomId_);
        output.WriteInt32(2, index_);
        output.WriteInt32(3, price_);
        output.WriteInt32(4, leftTime_);
    }

    public override int SerializedSize => CalcSerializedSize();

    private int CalcSerializedSize()
    {
        int size = 0;
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, roomId_);
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, index_);
        // For example, price 300 encodes as the varint bytes 0xAC 0x02, so with its one-byte tag
        // the field costs 3 bytes.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, price_);
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, leftTime_);
        return size;
    }

    public override int GetHashCode() => 0;

    public override bool Equals(object obj)
    {
        // A null argument or another type fails the as cast and compares unequal.
        var other = obj as ForceSpellProductionRequest;
        if (other is null)
        {
            return false;
        }

        // Fields are compared in number order, and the first mismatch returns false.
        if (roomId_ != other.roomId_)
        {
            return false;
        }

        if (index_ != other.index_)
        {
            return false;
        }

        if (price_ != other.price_)
        {
            return false;
        }

        if (leftTime_ != other.leftTime_)
        {
            return false;
        }

        return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer)
    {
        // Passing true prints each field even when it is 0, matching WriteTo.
        PrintField("roomId", true, roomId_, writer);
        PrintField("index", true, index_, writer);
        PrintField("price", true, price_, writer);
        PrintField("leftTime", true, leftTime_, writer);
    }
}
