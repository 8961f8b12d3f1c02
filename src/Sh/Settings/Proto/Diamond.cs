/*
 * Defines a read-only message with an id, a name, an icon, a Resources value, RealPurchase data
 * and a description, and reads and writes it in the protocol buffer wire format. A static class of
 * the same name in the Proto namespace holds a Descriptor that its static constructor sets to
 * null, plus an extension hook that registers nothing. The message class reads that Descriptor
 * when it is first used. Each message is filled once by a constructor, and its two nested message
 * fields stay null when absent.
 */
#pragma warning disable 1591
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings.Proto {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Diamond {
    #region Static variables
    /// <summary>
    /// Assigned null by the static constructor below and not written anywhere else here; reading it
    /// from another class makes that constructor run first.
    /// </summary>
    internal static readonly object Descriptor;
    static Diamond() {
      Descriptor = null;
    }
    #endregion
    /// <summary>
    /// Empty body, so calling it leaves the registry as it was.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
  }
}

namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Diamond : Google.ProtocolBuffers.GeneratedMessageLite<Diamond> {
    private Diamond() {
    }
    /// <summary>
    /// Default instance with id 0 and every string and nested message set to null.
    /// </summary>
    private static readonly Diamond defaultInstance = new Diamond(0, null, null, null, null, null);
    
    /// <summary>
    /// Names the Proto holder by its full path because both classes are called Diamond; the read
    /// makes the holder's static constructor run first.
    /// </summary>
    static Diamond() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Diamond.Descriptor, null);
    }
    
    public Diamond(int _id, string _name, string _icon, global::Sh.Settings.Resources _value, global::Sh.Settings.RealPurchase _skusInfo, string _description) {
      id_ = _id;
      name_ = _name;
      icon_ = _icon;
      value_ = _value;
      skusInfo_ = _skusInfo;
      description_ = _description;
    }
    
    /// <summary>
    /// Fields 4 and 5 have no case, so their tags go to ParseUnknownField like any other unknown
    /// tag. Tags 50 and 58 are fields 6 and 7 as embedded messages, and 66 is field 8 as a string;
    /// a repeated tag replaces the value read earlier.
    /// </summary>
    public Diamond(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 18: {
            input.ReadString(out name_);
            break;
          }
          case 26: {
            input.ReadString(out icon_);
            break;
          }
          case 50: {
            value_ = input.ReadMessage<global::Sh.Settings.Resources>(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          }
          case 58: {
            skusInfo_ = input.ReadMessage<global::Sh.Settings.RealPurchase>(global::Sh.Settings.RealPurchase.DefaultInstance, extensionRegistry);
            break;
          }
          case 66: {
            input.ReadString(out description_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new Diamond(input, extensionRegistry);
    }
    public static Diamond DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override Diamond DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int id_ = default(int);
    public int Id {
      get { return id_; }
    }
    
    private readonly string name_;
    public string Name {
      get { return name_; }
    }
    
    private readonly string icon_;
    public string Icon {
      get { return icon_; }
    }
    
    private readonly global::Sh.Settings.Resources value_ = null;
    public global::Sh.Settings.Resources Value {
      get { return value_; }
    }
    
    private readonly global::Sh.Settings.RealPurchase skusInfo_ = null;
    public global::Sh.Settings.RealPurchase SkusInfo {
      get { return skusInfo_; }
    }
    
    private readonly string description_;
    public string Description {
      get { return description_; }
    }
    
    /// <summary>
    /// Writes the fields in ascending field number. The id and the three strings are written every
    /// time, and the two nested messages only when they are not null.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteString(2, name_);
      output.WriteString(3, icon_);
      if (value_ != null) {
        output.WriteMessage(6, Value);
      }
      if (skusInfo_ != null) {
        output.WriteMessage(7, SkusInfo);
      }
      output.WriteString(8, description_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Uses the same conditions as WriteTo, so the size counted here covers the same fields that
    /// WriteTo emits.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeStringSize(2, name_);
      size += pb::CodedOutputStream.ComputeStringSize(3, icon_);
      if (value_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(6, Value);
      }
      if (skusInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(7, SkusInfo);
      }
      size += pb::CodedOutputStream.ComputeStringSize(8, description_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// The nested messages are compared with null in mind: both null counts as equal, and otherwise
    /// the Resources or RealPurchase Equals decides.
    /// </summary>
    public override bool Equals(object obj) {
      Diamond other = obj as Diamond;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      if (name_ != other.name_) return false;
      if (icon_ != other.icon_) return false;
      if (value_ == null && other.value_ != null || value_ != null && !value_.Equals(other.value_)) return false;
      if (skusInfo_ == null && other.skusInfo_ != null || skusInfo_ != null && !skusInfo_.Equals(other.skusInfo_)) return false;
      if (description_ != other.description_) return false;
      return true;
    }
    
    /// <summary>
    /// Every field, the nested messages included, is passed as present, even when it holds null.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("name", true, name_, writer);
      PrintField("icon", true, icon_, writer);
      PrintField("value", true, value_, writer);
      PrintField("skusInfo", true, skusInfo_, writer);
      PrintField("description", true, description_, writer);
    }
  }
}
#endregion
