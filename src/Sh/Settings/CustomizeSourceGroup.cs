  /*
   * Holds an immutable protocol buffer message with four fields that are always written: an
   * integer id, a CustomizeSourceType enum, an integer source id and a string. The stream
   * constructor decodes them by tag into readonly fields. WriteTo and CalcSerializedSize emit and
   * measure all four in field order, and Equals compares each one by value. The enum starts at
   * CUSTOMIZE_SOURCE_LOTTERY.
   */
  using Google.ProtocolBuffers;
  using System.Text;
  using pb = global::Google.ProtocolBuffers;
  
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CustomizeSourceGroup : Google.ProtocolBuffers.GeneratedMessageLite<CustomizeSourceGroup> {
    /// <summary>
    /// Shared instance with ids 0, the lottery source type and a null string.
    /// </summary>
    private static readonly CustomizeSourceGroup defaultInstance = new CustomizeSourceGroup(0, global::Sh.Settings.CustomizeSourceType.CUSTOMIZE_SOURCE_LOTTERY, 0, null);

    private readonly int id_;
    /// <summary>
    /// This initializer runs before every constructor body, including the stream constructor. An
    /// input without field 2 therefore leaves CUSTOMIZE_SOURCE_LOTTERY in place.
    /// </summary>
    private readonly global::Sh.Settings.CustomizeSourceType sourceType_ = global::Sh.Settings.CustomizeSourceType.CUSTOMIZE_SOURCE_LOTTERY;
    private readonly int sourceId_;
    private readonly string descriptionLid_;

    private CustomizeSourceGroup() { }
    
    public CustomizeSourceGroup(int _id, global::Sh.Settings.CustomizeSourceType _sourceType, int _sourceId, string _descriptionLid) {
      this.id_ = _id;
      this.sourceType_ = _sourceType;
      this.sourceId_ = _sourceId;
      this.descriptionLid_ = _descriptionLid;
    }

    public CustomizeSourceGroup(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
        {
      
      
      uint tag;
      
      // Tags 8, 16 and 24 are fields 1 to 3 as varints, and 34 is field 4 length-delimited.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Tag 0 cannot encode a field, because field numbers start at 1.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            
            // Unknown tags go to the base class instead of failing the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
                    case 8:
                    {
                        // Out arguments into readonly fields are allowed only inside a
                        // constructor. A repeated tag overwrites the earlier value.
                        input.ReadInt32(out id_);
                        break;
                    }
                    case 16:
                    {
                        // The ref argument lets ReadEnum update sourceType_ in place, so the
                        // initializer's value remains whenever the call leaves it untouched.
                        input.ReadEnum(ref sourceType_);
                        break;
                    }
                    case 24:
                    {
                        input.ReadInt32(out sourceId_);
                        break;
                    }
                    case 34:
                    {
                        input.ReadString(out descriptionLid_);
                        break;
                    }
                }
            }
      
      input.CheckLastTagZero();
    }
    
    static CustomizeSourceGroup() {
      // Reading CustomizeCastle.Descriptor makes that class's static initialization run before
      // this type is used.
      object.ReferenceEquals(global::Sh.Settings.CustomizeCastle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
    {
      return new CustomizeSourceGroup(input, extensionRegistry);
    }
    
    public static CustomizeSourceGroup DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CustomizeSourceGroup DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    public int Id {
      get { return id_; }
    }
    
    public global::Sh.Settings.CustomizeSourceType SourceType {
      get { return sourceType_; }
    }
    
    public int SourceId {
      get { return sourceId_; }
    }
    
    public string DescriptionLid {
      get { return descriptionLid_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      // The enum goes out as its integer value, with the enum itself passed alongside.
      output.WriteEnum(2, (int) sourceType_, sourceType_);
      output.WriteInt32(3, sourceId_);
      output.WriteString(4, descriptionLid_);
    }

    public override int SerializedSize {
      get {return CalcSerializedSize();}
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      // The enum is sized by its integer value. For example, a value from 0 to 127 costs one
      // varint byte plus the one-byte tag 16.
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) SourceType);
      size += pb::CodedOutputStream.ComputeInt32Size(3, sourceId_);
      size += pb::CodedOutputStream.ComputeStringSize(4, descriptionLid_);
      return size;
    }


    
    /// <summary>
    /// Every instance returns 0, so equal instances always share a hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CustomizeSourceGroup other = obj as CustomizeSourceGroup;
      if (other == null) {
        return false;
      }
      if(id_ != other.id_) return false;
      // Enums and integers compare by value, and strings by contents, with two nulls counting as
      // equal.
      if(sourceType_ != other.sourceType_) return false;
      if(sourceId_ != other.sourceId_) return false;
      if(descriptionLid_ != other.descriptionLid_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Every field is marked present, matching the writes in WriteTo that have no presence test.
      PrintField("id", true, id_, writer);
      PrintField("sourceType", true, sourceType_, writer);
      PrintField("sourceId", true, sourceId_, writer);
      PrintField("descriptionLid", true, descriptionLid_, writer);
    }
  }
  
}
