/*
 * Carries a room id and a queue position as an immutable protocol-buffer lite message, built
 * either from two ints or by parsing a coded stream. Parsing fills the two readonly fields by tag
 * dispatch. WriteTo emits them as fields 1 and 2 in that order every time, even when they are
 * zero. CalcSerializedSize mirrors WriteTo field by field, so the two must change together. The
 * static constructor reads LocationRequests.Descriptor before the type is first used.
 */
namespace Sh.ServerInteraction;

[global::System.Diagnostics.DebuggerNonUserCode]
public sealed class CancelSpellProductionRequest :
    global::Google.ProtocolBuffers.GeneratedMessageLite<CancelSpellProductionRequest>
{
    /// <summary>
    /// Shared default with both fields 0; DefaultInstanceForType returns this same object.
    /// </summary>
    static readonly CancelSpellProductionRequest defaultInstance = new CancelSpellProductionRequest(0, 0);

    static CancelSpellProductionRequest()
    {
        // The comparison result is discarded; reading Descriptor is what matters, because it makes
        // LocationRequests run its static initialization first.
        object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    private CancelSpellProductionRequest() { }

    public CancelSpellProductionRequest(int _roomId, int _spellIndexInQueue)
    {
        roomId_ = _roomId;
        spellIndexInQueue_ = _spellIndexInQueue;
    }

    public CancelSpellProductionRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
    {
        // Each tag packs field number and wire type as (field << 3) | type, so 8 is field 1 and 16
        // is field 2, both varints. A field seen twice keeps the later value.
        while (input.ReadTag(out uint tag))
        {
            switch (tag)
            {
                // Tag 0 is never valid on the wire, so parsing stops with an exception.
                case 0:
                    throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                default:
                    // An end-group tag ends this message early. Any other unrecognised tag goes to
                    // ParseUnknownField.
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
                    input.ReadInt32(out spellIndexInQueue_);
                    break;
            }
        }

        input.CheckLastTagZero();
    }

    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) => new CancelSpellProductionRequest(input, extensionRegistry);

    public static CancelSpellProductionRequest DefaultInstance => defaultInstance;

    public override CancelSpellProductionRequest DefaultInstanceForType => DefaultInstance;

    public const int CmdFieldNumber = 264;

    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.CancelSpellProductionRequest> Cmd;

    private readonly int roomId_;

    public int RoomId => roomId_;

    private readonly int spellIndexInQueue_;

    public int SpellIndexInQueue => spellIndexInQueue_;

    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output)
    {
        CalcSerializedSize();
        output.WriteInt32(1, roomId_);
        output.WriteInt32(2, spellIndexInQueue_);
    }

    public override int SerializedSize => CalcSerializedSize();

    private int CalcSerializedSize()
    {
        int size = 0;
        // ComputeInt32Size counts the tag plus the varint. RoomId 5 gives 1 + 1 = 2 bytes, while a
        // negative value is sign-extended to a 10-byte varint, giving 11.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, roomId_);
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, spellIndexInQueue_);
        return size;
    }

    public override int GetHashCode() => 0;

    public override bool Equals(object obj)
    {
        // The as cast yields null for null or for any other type, so both cases return false.
        var other = obj as CancelSpellProductionRequest;
        if (other is null)
        {
            return false;
        }

        // Fields are compared in field-number order, and the first mismatch returns false.
        if (roomId_ != other.roomId_)
        {
            return false;
        }

        if (spellIndexInQueue_ != other.spellIndexInQueue_)
        {
            return false;
        }

        return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer)
    {
        // Both fields are printed unconditionally, matching WriteTo, which always writes them.
        PrintField("roomId", true, roomId_, writer);
        PrintField("spellIndexInQueue", true, spellIndexInQueue_, writer);
    }
}
