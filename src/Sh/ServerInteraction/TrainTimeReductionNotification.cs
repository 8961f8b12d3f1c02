/*
 * Holds an immutable protocol buffer notification whose only field is a placement string in field
 * 1. Values arrive either through the public constructor or through the stream constructor, which
 * reads tag 10 as that string and passes any other tag to ParseUnknownField. The string is written
 * and counted without a presence check, and equality compares it by value.
 */
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class TrainTimeReductionNotification : Google.ProtocolBuffers.GeneratedMessageLite<TrainTimeReductionNotification> {
    private TrainTimeReductionNotification() { }
    
    /// <summary>
    /// Stores the string as given. Null is accepted and is what the default instance uses.
    /// </summary>
    public TrainTimeReductionNotification(string _adsPlacement) {
      adsPlacement_ = _adsPlacement;
    }
    
    /// <summary>
    /// Chains to the private constructor, so the string starts null. Tag 10 is (1 &lt;&lt; 3) | 2,
    /// field 1 as length-delimited data, and a repeated field keeps the last value read.
    /// </summary>
    public TrainTimeReductionNotification(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) : this() {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              // An end-group tag ends this message's read right away.
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            input.ReadString(out adsPlacement_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    static TrainTimeReductionNotification() {
      // A single null argument can match only the string constructor, so no cast is needed.
      defaultInstance = new TrainTimeReductionNotification(null);
      // Get a reference to the initialized protocol buffer type to make sure
      // its static constructor is invoked before any types that extend it.
      object.ReferenceEquals(Notifications.Descriptor, null);
    }
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new TrainTimeReductionNotification(input, extensionRegistry);
    }
    
    /// <summary>
    /// This is the extension number of this message within Notification.
    /// </summary>
    public const int ExtFieldNumber = 31;
    public static Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.TrainTimeReductionNotification> Ext;
    
    private static readonly TrainTimeReductionNotification defaultInstance;
    public static TrainTimeReductionNotification DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override TrainTimeReductionNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    
    private readonly string adsPlacement_;
    public string AdsPlacement {
      get { return adsPlacement_; }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // The string is written on every call, with no presence check.
      output.WriteString(1, adsPlacement_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // Example: "abc" costs 1 tag byte, 1 length byte and 3 bytes of UTF-8, for a total of 5.
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, adsPlacement_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      TrainTimeReductionNotification other = obj as TrainTimeReductionNotification;
      if (other == null) return false;
      // != on strings compares contents, not references, and two nulls compare equal.
      if (adsPlacement_ != other.adsPlacement_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("adsPlacement", true, adsPlacement_, writer);
    }
  }
  
}
