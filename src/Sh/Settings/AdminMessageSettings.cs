/*
 * Holds two immutable integer settings and converts them to and from protocol-buffer wire format.
 * An instance comes either from the two-argument constructor or from the stream constructor, which
 * reads tags until the input ends or an end-group tag appears. After construction both fields are
 * readonly. WriteTo, SerializedSize and CalcSerializedSize use field numbers 2 and 3, which must
 * stay in step with the tags 16 and 24 that the parser accepts.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AdminMessageSettings : pb::GeneratedMessageLite<AdminMessageSettings> {
    private AdminMessageSettings() { }
    private static readonly AdminMessageSettings defaultInstance;
    private readonly int readNotClaimRewardSaveInterval_;
    private readonly int readAndClaimRewardSaveInterval_;
    public AdminMessageSettings(
        int _readNotClaimRewardSaveInterval,
        int _readAndClaimRewardSaveInterval) {
      readNotClaimRewardSaveInterval_ = _readNotClaimRewardSaveInterval;
      readAndClaimRewardSaveInterval_ = _readAndClaimRewardSaveInterval;
    }

    public AdminMessageSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Each tag packs the field number and the wire type as number * 8 + type, so 16 is field 2
        // as a varint and 24 is field 3 as a varint. Putting the default label first does not
        // change which case matches.
        switch(tag) {
          case 0: {
            // A zero tag is never a valid field, so parsing aborts here instead of reading on.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag closes this message when it is nested as a group. Any other unknown
            // tag goes to ParseUnknownField and fills none of the fields here.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 16: {
            // The bool that ReadInt32 returns is dropped, so this message has no presence flag. A
            // field missing from the input stays 0.
            input.ReadInt32(out readNotClaimRewardSaveInterval_);
            break;
          }
          case 24: {
            input.ReadInt32(out readAndClaimRewardSaveInterval_);
            break;
          }
        }
      }


      input.CheckLastTagZero();
    }

    static AdminMessageSettings() {
      defaultInstance = new AdminMessageSettings(0, 0);
      // Reading Descriptor runs the Proto class's static initializer first. The result of the
      // comparison is discarded.
      object.ReferenceEquals(global::Sh.Settings.Proto.AdminMessageSettings.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
    {
      return new AdminMessageSettings(input, extensionRegistry);
    }

    public static AdminMessageSettings DefaultInstance {
      get { return defaultInstance; }
    }

    public override AdminMessageSettings DefaultInstanceForType { get { return DefaultInstance; } }

    public int ReadNotClaimRewardSaveInterval {
      get { return readNotClaimRewardSaveInterval_; }
    }

    public int ReadAndClaimRewardSaveInterval {
      get { return readAndClaimRewardSaveInterval_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Both fields are written even when they are zero. A zero costs two bytes, one tag byte and
      // one varint byte. A negative value takes ten bytes as a sign-extended varint.
      output.WriteInt32(2, ReadNotClaimRewardSaveInterval);
      output.WriteInt32(3, ReadAndClaimRewardSaveInterval);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Adds up sizes for the same fields that WriteTo writes. For the default instance, with both
    /// values 0, the total is 2 + 2 = 4 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(2, ReadNotClaimRewardSaveInterval);
      size += pb::CodedOutputStream.ComputeInt32Size(3, ReadAndClaimRewardSaveInterval);
      return size;
    }
    public override int GetHashCode() {
      // Every instance returns the same hash, so hash-based collections tell instances apart only
      // through Equals.
      return 0;
    }

    public override bool Equals(object obj) {
      AdminMessageSettings other = obj as AdminMessageSettings;
      if (other == null) return false;
      if (readNotClaimRewardSaveInterval_ != other.readNotClaimRewardSaveInterval_) return false;
      if (readAndClaimRewardSaveInterval_ != other.readAndClaimRewardSaveInterval_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("readNotClaimRewardSaveInterval", true, readNotClaimRewardSaveInterval_, writer);
      PrintField("readAndClaimRewardSaveInterval", true, readAndClaimRewardSaveInterval_, writer);
    }
  }

  #endregion

}

#endregion Designer generated code
