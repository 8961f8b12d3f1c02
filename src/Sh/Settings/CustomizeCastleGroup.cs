  /*
   * Holds an immutable protocol buffer message with an integer id as field 1 and a string as field
   * 2. It is built either from plain values or by parsing a coded stream. The stream constructor
   * fills the readonly fields tag by tag. WriteTo and SerializedSize emit and measure both fields
   * in field order with no presence test, and Equals compares both by value.
   */
  using Google.ProtocolBuffers;
  using System.Text;
  using pb = global::Google.ProtocolBuffers;
  
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CustomizeCastleGroup : Google.ProtocolBuffers.GeneratedMessageLite<CustomizeCastleGroup> {
    /// <summary>
    /// Shared instance with id 0 and a null string, handed out by DefaultInstance and
    /// DefaultInstanceForType.
    /// </summary>
    private static readonly CustomizeCastleGroup defaultInstance = new CustomizeCastleGroup(0, null);

    private readonly int id_;
    private readonly string nameLid_;

    private CustomizeCastleGroup() { }
    
    public CustomizeCastleGroup(int _id, string _nameLid) {
      id_ = _id;
      nameLid_ = _nameLid;
    }

    public CustomizeCastleGroup(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
        {
      
      
      uint tag;
      
      // Each tag packs (field << 3) | wire type, so 8 is field 1 as a varint and 18 is field 2
      // length-delimited.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Tag 0 cannot encode a field, because field numbers start at 1.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag closes this message when it is embedded as a group, so parsing
            // stops here.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            
            // Unrecognised tags are handed to the base class rather than rejected.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }

                case 8:
                {
                    // Readonly fields can be filled through out arguments only inside a
                    // constructor, which is why parsing lives here. A repeated tag overwrites the
                    // earlier value.
                    input.ReadInt32(out id_);
                    break;
                }
                case 18:
                {
                    input.ReadString(out nameLid_);
                    break;
                }
            }
        }
      
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading CustomizeCastle.Descriptor makes that class's static initialization run before this
    /// type is used. The comparison result is discarded.
    /// </summary>
    static CustomizeCastleGroup() {
      object.ReferenceEquals(global::Sh.Settings.CustomizeCastle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new CustomizeCastleGroup(input, extensionRegistry);
    }
    public static CustomizeCastleGroup DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CustomizeCastleGroup DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    public int Id {
      get { return id_; }
    }
    
    public string NameLid {
      get { return nameLid_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteString(2, nameLid_);
    }

    public override int SerializedSize {
      get {return CalcSerializedSize();}
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeStringSize(2, nameLid_);
      return size;
    }


    
    /// <summary>
    /// Every instance returns 0, so equal instances always share a hash, as Equals requires.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CustomizeCastleGroup other = obj as CustomizeCastleGroup;
      if (other == null) {
        return false;
      }
      if(id_ != other.id_) return false;
      // String != compares contents, and two null strings count as equal.
      if(nameLid_ != other.nameLid_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("nameLid", true, nameLid_, writer);
    }
  }
  
}
