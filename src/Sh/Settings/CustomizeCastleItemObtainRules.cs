  /*
   * Holds an immutable two-field protocol buffer message: an optional nested Resources message as
   * field 1 and an optional integer as field 2. The nested message counts as present when
   * non-null, and the integer through the hasSourceGroupId flag. Parsing, writing, sizing, Equals
   * and PrintTo all test presence the same way. An instance with neither field set therefore
   * writes zero bytes.
   */
  using Google.ProtocolBuffers;
  using System;
  using System.Text;
  using pb = global::Google.ProtocolBuffers;
  
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CustomizeCastleItemObtainRules : Google.ProtocolBuffers.GeneratedMessageLite<CustomizeCastleItemObtainRules> {
    /// <summary>
    /// Both fields are absent here: a null price, and a null group id that leaves HasSourceGroupId
    /// false.
    /// </summary>
    private static readonly CustomizeCastleItemObtainRules defaultInstance = new CustomizeCastleItemObtainRules(null, 0);

    private readonly global::Sh.Settings.Resources unlockPrice_;
    private readonly bool hasSourceGroupId;
    private readonly int sourceGroupId_;
    
    /// <summary>
    /// Passing null for _sourceGroupId leaves the flag false and the value 0.
    /// </summary>
    public CustomizeCastleItemObtainRules(global::Sh.Settings.Resources _unlockPrice, int? _sourceGroupId) {
      this.unlockPrice_ = _unlockPrice;
      if (_sourceGroupId.HasValue) {
        this.sourceGroupId_ = _sourceGroupId.Value;
        hasSourceGroupId=true;
      }
    }

    public CustomizeCastleItemObtainRules(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
        {
      
      
      uint tag;
      
      // Tag 10 is field 1 length-delimited and 16 is field 2 as a varint. Tag 0 throws, and an
      // end-group tag stops parsing.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            
            // Unknown tags go to the base class instead of failing the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
                    case 10:
                    {
                        // Resources.DefaultInstance serves as the type template. A repeated field
                        // 1 replaces the earlier reference.
                        unlockPrice_ = input.ReadMessage<global::Sh.Settings.Resources>(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 16:
                    {
                        // Presence takes ReadInt32's boolean result rather than being set to true
                        // outright.
                        hasSourceGroupId = input.ReadInt32(out sourceGroupId_);
                        break;
                    }
                }
            }
      
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading CustomizeCastle.Descriptor makes that class's static initialization run before this
    /// type is used.
    /// </summary>
    static CustomizeCastleItemObtainRules() {
      object.ReferenceEquals(global::Sh.Settings.CustomizeCastle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
    {
      return new CustomizeCastleItemObtainRules(input, extensionRegistry);
    }
    
    public static CustomizeCastleItemObtainRules DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CustomizeCastleItemObtainRules DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    public bool HasUnlockPrice {
      get { return unlockPrice_ != null; }
    }
    public global::Sh.Settings.Resources UnlockPrice {
      get { return unlockPrice_; }
    }
    
    public bool HasSourceGroupId {
      get { return hasSourceGroupId; }
    }
    public int SourceGroupId {
      get { return sourceGroupId_; }
    }

    /// <summary>
    /// Only present fields are written, using the same tests CalcSerializedSize applies.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (unlockPrice_ != null) {
        output.WriteMessage(1, unlockPrice_);
      }
      if (hasSourceGroupId) {
        output.WriteInt32(2, sourceGroupId_);
      }
    }

    public override int SerializedSize {
      get {return CalcSerializedSize();}
    }

    private int CalcSerializedSize() {
      int size = 0;
      if (unlockPrice_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, unlockPrice_);
      }
      if (hasSourceGroupId) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, sourceGroupId_);
      }
      return size;
    }


    
    /// <summary>
    /// Every instance returns 0, so equal instances always share a hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CustomizeCastleItemObtainRules other = obj as CustomizeCastleItemObtainRules;
      if (other == null) {
        return false;
      }
      // Two null prices are equal. Otherwise this price must be non-null and Equals the other's,
      // and Equals returns false for a null or different type.
      if (!(unlockPrice_ == null && other.unlockPrice_ == null || (unlockPrice_ != null && unlockPrice_.Equals(other.unlockPrice_)))) return false;
      // The values are compared only when both sides have the field.
      if(hasSourceGroupId != other.hasSourceGroupId || (hasSourceGroupId && !sourceGroupId_.Equals(other.sourceGroupId_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unlockPrice", unlockPrice_ != null, unlockPrice_, writer);
      PrintField("sourceGroupId", hasSourceGroupId, sourceGroupId_, writer);
    }
  }
  
}
