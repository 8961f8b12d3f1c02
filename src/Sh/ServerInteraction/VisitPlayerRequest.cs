/*
 * Carries a player id and an optional CopiedLocationChanges message as fields 1 and 2 of an
 * immutable protocol-buffer lite message. The int is always present and always written. The nested
 * message is optional: a null reference means absent, HasLocationChanges reports that, and
 * WriteTo, CalcSerializedSize, Equals and PrintTo each branch on the null. The stream constructor
 * fills playerId_ from tag 8 and parses the nested message from tag 18.
 */
namespace Sh.ServerInteraction;

[global::System.Diagnostics.DebuggerNonUserCode]
public sealed class VisitPlayerRequest :
    global::Google.ProtocolBuffers.GeneratedMessageLite<VisitPlayerRequest>
{
    /// <summary>
    /// The default has player id 0 and no location changes.
    /// </summary>
    static readonly VisitPlayerRequest defaultInstance = new VisitPlayerRequest(0, null);

    static VisitPlayerRequest()
    {
        // Reading Descriptor makes LocationRequests initialise first; the comparison's value is
        // unused.
        object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    private VisitPlayerRequest() { }

    /// <summary>
    /// A null _locationChanges builds a request without field 2.
    /// </summary>
    public VisitPlayerRequest(int _playerId, global::Sh.ServerInteraction.CopiedLocationChanges _locationChanges)
    {
        playerId_ = _playerId;
        locationChanges_ = _locationChanges;
    }

    public VisitPlayerRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
    {
        while (input.ReadTag(out uint tag))
        {
            switch (tag)
            {
                // Tag 0 is invalid in any message and raises an exception.
                case 0:
                    throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                default:
                    // An end-group tag ends this message; other unknown tags go to
                    // ParseUnknownField.
                    if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag))
                    {
                        input.CheckLastTagZero();
                        return;
                    }

                    ParseUnknownField(input, extensionRegistry, tag);
                    break;
                case 8:
                    input.ReadInt32(out playerId_);
                    break;
                // Tag 18 is field 2 with wire type 2, (2 << 3) | 2: a length-prefixed nested
                // message, read using CopiedLocationChanges.DefaultInstance as its type. A second
                // tag 18 replaces the first.
                case 18:
                    locationChanges_ = input.ReadMessage(global::Sh.ServerInteraction.CopiedLocationChanges.DefaultInstance, extensionRegistry);
                    break;
            }
        }

        input.CheckLastTagZero();
    }

    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) => new VisitPlayerRequest(input, extensionRegistry);

    public static VisitPlayerRequest DefaultInstance => defaultInstance;

    public override VisitPlayerRequest DefaultInstanceForType => DefaultInstance;

    public const int CmdFieldNumber = 269;

    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.VisitPlayerRequest> Cmd;

    private readonly int playerId_;

    public int PlayerId => playerId_;

    private readonly global::Sh.ServerInteraction.CopiedLocationChanges locationChanges_;

    public bool HasLocationChanges => locationChanges_ is not null;

    public global::Sh.ServerInteraction.CopiedLocationChanges LocationChanges => locationChanges_;

    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output)
    {
        CalcSerializedSize();
        output.WriteInt32(1, playerId_);
        // When absent, field 2 is left out entirely rather than written as an empty message.
        if (locationChanges_ is not null)
        {
            output.WriteMessage(2, locationChanges_);
        }
    }

    public override int SerializedSize => CalcSerializedSize();

    private int CalcSerializedSize()
    {
        int size = 0;
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, playerId_);
        if (locationChanges_ is not null)
        {
            // A present message costs a tag, a length prefix and its body. A 20-byte nested
            // message adds 1 + 1 + 20 = 22.
            size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(2, locationChanges_);
        }

        return size;
    }

    public override int GetHashCode() => 0;

    public override bool Equals(object obj)
    {
        var other = obj as VisitPlayerRequest;
        if (other is null)
        {
            return false;
        }

        // The player id is checked first, and a mismatch returns false.
        if (playerId_ != other.playerId_)
        {
            return false;
        }

        // When this side is null, the other must be null too; when it is not,
        // CopiedLocationChanges.Equals decides.
        if ((locationChanges_ is null && other.locationChanges_ is not null) || (locationChanges_ is not null && !locationChanges_.Equals(other.locationChanges_)))
        {
            return false;
        }

        return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer)
    {
        PrintField("playerId", true, playerId_, writer);
        // Presence is passed as the null test, whereas the int field always passes true.
        PrintField("locationChanges", locationChanges_ is not null, locationChanges_, writer);
    }
}
