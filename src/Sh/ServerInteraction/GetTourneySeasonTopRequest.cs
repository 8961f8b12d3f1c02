/*
 * A request carrying a single season number, sent as the BaseRequest extension at field 504. The
 * number has no presence flag, so it is always serialized, including the 0 held by the default
 * instance. Reading a stream that lacks field 1 leaves it at 0. The static constructor touches
 * TourneyRequests.Descriptor so that class's static initialization runs first, and Cmd is not
 * assigned in this file.
 */
using Google.ProtocolBuffers;
using Sh.ServerInteraction.Proto;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public sealed class GetTourneySeasonTopRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<GetTourneySeasonTopRequest> {
	    private GetTourneySeasonTopRequest() {}
	    private static readonly GetTourneySeasonTopRequest defaultInstance = new GetTourneySeasonTopRequest(0);
	
	    static GetTourneySeasonTopRequest() {
	      object.ReferenceEquals(TourneyRequests.Descriptor, null);
	    }
	
	    public const int CmdFieldNumber = 504;
	    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest,
	        global::Sh.ServerInteraction.GetTourneySeasonTopRequest> Cmd;
	
	    public GetTourneySeasonTopRequest(int _seasonNumber) {
	      seasonNumber_ = _seasonNumber;
	    }
	
	    private readonly int seasonNumber_;
	
	    override public pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
	      return new GetTourneySeasonTopRequest(input, extensionRegistry);
	    }
	
	    /// <summary>
	    /// The private constructor leaves seasonNumber_ at 0. Tag 8 (field 1, varint) overwrites
	    /// it, and the last occurrence wins.
	    /// </summary>
	    public GetTourneySeasonTopRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
	    uint tag;
	      while (input.ReadTag(out tag)) {
	        switch (tag) {
	          case 0: {
	            throw pb::InvalidProtocolBufferException.InvalidTag();
	          }
	          // Every tag other than 0 and 8 lands here. An end-group tag ends the message;
	          // anything else goes to ParseUnknownField.
	          default: {
	            if (pb::WireFormat.IsEndGroupTag(tag)) {
	              input.CheckLastTagZero();
	              return;
	            }
	            ParseUnknownField(input, extensionRegistry, tag);
	            break;
	          }
	          case 8: {
	            input.ReadInt32(out seasonNumber_);
	            break;
	          }
	        }
	      }
	      input.CheckLastTagZero();
	    }
	    
	    public static GetTourneySeasonTopRequest DefaultInstance {
	      get { return defaultInstance; }
	    }
	    
	    override public GetTourneySeasonTopRequest DefaultInstanceForType {
	      get { return DefaultInstance; }
	    }

	    public int SeasonNumber {
	      get { return seasonNumber_; }
	    }
	    
	    public override void WriteTo(pb::ICodedOutputStream output) {
	      int size = SerializedSize;
	      output.WriteInt32(1, seasonNumber_);
	    }
	    
	    override public int SerializedSize {
	      get {
	        return CalcSerializedSize();
	      }
	    }
	    
	    /// <summary>
	    /// Field 1 is always counted. For example, 0 takes 1 tag byte plus 1 varint byte, giving 2,
	    /// and 300 takes 1 plus 2, giving 3. A negative int32 is sign-extended to a 10-byte varint,
	    /// giving 11.
	    /// </summary>
	    private int CalcSerializedSize() {
	      int size = 0;
	      size += pb::CodedOutputStream.ComputeInt32Size(1, seasonNumber_);
	      return size;
	    }

        override public int GetHashCode() {
            return 0;
        }

        override public bool Equals(object obj) {
            var other = obj as GetTourneySeasonTopRequest;
            if (other == null)
            {
                return false;
            }

            // Two requests with the same season number are equal; no other state takes part.
            if (seasonNumber_ != other.seasonNumber_)
            {
                return false;
            }

            return true;
        }

        override public void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("seasonNumber", true, seasonNumber_, writer);
        }
	}
}
