/*
 * Carries a list of RoomEntry messages as field 1 of an immutable protocol-buffer lite message.
 * Both constructors leave rooms_ non-null: a null list from the caller, or a stream with no tag
 * 10, falls back to the shared empty collection from ReadOnlyCollectionsCache. That invariant lets
 * RoomsNullOrEmpty and Equals read Count without a null check. WriteTo and CalcSerializedSize walk
 * the same list as field 1, so an empty list serializes to zero bytes.
 */
namespace Sh.ServerInteraction;

[global::System.Diagnostics.DebuggerNonUserCode]
public sealed class DebugCheckLocationStateRequest :
    global::Google.ProtocolBuffers.GeneratedMessageLite<DebugCheckLocationStateRequest>
{
    /// <summary>
    /// Passing default gives a null list, so the default instance holds the cached empty
    /// collection.
    /// </summary>
    static readonly DebugCheckLocationStateRequest defaultInstance = new DebugCheckLocationStateRequest(default);

    static DebugCheckLocationStateRequest()
    {
        // Reading Descriptor forces LocationRequests' static initialization before this type is
        // used; the comparison itself is thrown away.
        object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public DebugCheckLocationStateRequest(global::System.Collections.Generic.IList<global::Sh.ServerInteraction.RoomEntry> _rooms)
    {
        // ReadOnlyCollection wraps the caller's list rather than copying it, so later changes to
        // that list show through RoomsList.
        rooms_ = _rooms is not null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry>(_rooms) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RoomEntry>();
    }

    public DebugCheckLocationStateRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
    {
        while (input.ReadTag(out uint tag))
        {
            switch (tag)
            {
                // Zero is not a legal tag, so the parse aborts with an exception.
                case 0:
                    throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                default:
                    // An end-group tag closes this message and returns at once. Other unknown tags
                    // are handed to ParseUnknownField.
                    if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag))
                    {
                        input.CheckLastTagZero();
                        return;
                    }

                    ParseUnknownField(input, extensionRegistry, tag);
                    break;
                // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2. Each element
                // is read using RoomEntry.DefaultInstance as its message type.
                case 10:
                    rooms_ = input.ReadMessageArray<global::Sh.ServerInteraction.RoomEntry>(tag, global::Sh.ServerInteraction.RoomEntry.DefaultInstance, extensionRegistry);
                    break;
            }
        }

        // This is reached when no tag 10 appeared, for example on an empty stream. It keeps rooms_
        // non-null for the members below.
        if (rooms_ is null)
        {
            rooms_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RoomEntry>();
        }

        input.CheckLastTagZero();
    }

    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) => new DebugCheckLocationStateRequest(input, extensionRegistry);

    public static DebugCheckLocationStateRequest DefaultInstance => defaultInstance;

    public override DebugCheckLocationStateRequest DefaultInstanceForType => DefaultInstance;

    /// <summary>
    /// Each request class in this namespace uses its own number here, from 263 to 269; this one is
    /// 268.
    /// </summary>
    public const int CmdFieldNumber = 268;

    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.DebugCheckLocationStateRequest> Cmd;

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry> rooms_;

    /// <summary>
    /// Only Count is checked, because the constructors guarantee rooms_ is not null.
    /// </summary>
    public bool RoomsNullOrEmpty => rooms_.Count == 0;

    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry> RoomsList => rooms_;

    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output)
    {
        CalcSerializedSize();
        if (rooms_ is not null)
        {
            // An empty list is skipped, so a request with no rooms writes no bytes at all.
            if (rooms_.Count > 0)
            {
                output.WriteMessageArray(1, rooms_);
            }
        }
    }

    public override int SerializedSize => CalcSerializedSize();

    private int CalcSerializedSize()
    {
        int size = 0;
        if (rooms_ is not null)
        {
            foreach (var element in rooms_)
            {
                // Each element costs a tag, a length prefix and its body. A 5-byte RoomEntry adds
                // 1 + 1 + 5 = 7.
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(1, element);
            }
        }

        return size;
    }

    public override int GetHashCode() => 0;

    public override bool Equals(object obj)
    {
        var other = obj as DebugCheckLocationStateRequest;
        if (other is null)
        {
            return false;
        }

        // If both sides hold the same collection object, they are equal without a loop. Otherwise
        // the lists match only with equal counts and pairwise equal elements in order, so [A, B]
        // and [B, A] differ.
        if (rooms_ != other.rooms_)
        {
            if (rooms_.Count != other.rooms_.Count)
            {
                return false;
            }

            for (int ix = 0; ix < rooms_.Count; ix++)
            {
                if (!rooms_[ix].Equals(other.rooms_[ix]))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer)
    {
        PrintField("rooms", rooms_, writer);
    }
}
