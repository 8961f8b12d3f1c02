/*
 * Defines immutable captcha settings, made of an attempt count, a cooldown and a list of
 * questions, where each question is an immutable pair of an integer id and a string. Both classes
 * are built from constructor arguments or parsed from a protocol buffer stream, and they write,
 * measure, compare and print fields in field-number order. The settings message uses field numbers
 * 1, 4 and 5, so its constructor's argument order does not follow the wire order.
 */
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CaptchaSettings : pb::GeneratedMessageLite<CaptchaSettings> {
    /// <summary>
    /// The default has zero attempts and a zero cooldown, and the null list is replaced by the
    /// collection from ReadOnlyCollectionsCache.
    /// </summary>
    private static readonly CaptchaSettings defaultInstance = new CaptchaSettings(0, 0, null);

    private readonly int attempts_;
    /// <summary>
    /// This is never null after any constructor, so QuestionsNullOrEmpty can read Count directly.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Questions> questions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Questions>();
    private readonly int solveCaptchaCooldown_;

    private CaptchaSettings() { }
    /// <summary>
    /// Arguments run attempts, cooldown, questions while the wire numbers are 1, 5 and 4. The list
    /// is wrapped, not copied, so later edits to the passed list show through this message.
    /// </summary>
    public CaptchaSettings(int _attempts, int _solveCaptchaCooldown, scg::IList<global::Sh.Settings.Questions> _questions) {
      attempts_ = _attempts;
      questions_ = _questions != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Questions>(_questions) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Questions>();
      solveCaptchaCooldown_ = _solveCaptchaCooldown;
    }

    public CaptchaSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
      : this() {
      uint tag;
      while (input.ReadTag(out tag)) {
      // Tag 8 is field 1 and tag 40 is field 5 (5 << 3 | 0), both varints, and 34 is field 4 as a
      // length-delimited message. Fields 2 and 3 have no case, so their tags reach default and
      // ParseUnknownField.
      switch(tag) {
        case 0: {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        default: {
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            input.CheckLastTagZero();
            return;
          }
          ParseUnknownField(input, extensionRegistry, tag);
          break;
        }
        case 8: {
          input.ReadInt32(out attempts_);
          break;
        }
        case 34: {
          // This is an assignment, so a later tag 34 replaces the list read before.
          questions_ = input.ReadMessageArray(tag, global::Sh.Settings.Questions.DefaultInstance, extensionRegistry);
          break;
        }
        case 40: {
          input.ReadInt32(out solveCaptchaCooldown_);
          break;
        }
      }
      }
      // Keeps the list non-null even if the stream held no questions field.
      if (questions_ == null) questions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Questions>();
      input.CheckLastTagZero();
    }

    static CaptchaSettings() {
      // Reads Captcha.Descriptor, which is null, so that Captcha's static constructor runs before
      // this type is used.
      object.ReferenceEquals(global::Sh.Settings.Captcha.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new CaptchaSettings(input, extensionRegistry); }
    public static CaptchaSettings DefaultInstance {
      get { return defaultInstance; }
    }

    public override CaptchaSettings DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public int Attempts {
      get { return attempts_; }
    }

    public bool QuestionsNullOrEmpty {
      // True exactly when there are no questions, since the list is never null.
      get { return questions_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Questions> QuestionsList {
      get { return questions_; }
    }

    public int SolveCaptchaCooldown {
      get { return solveCaptchaCooldown_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, attempts_);
      // Field 4 is written between fields 1 and 5 to keep ascending order, and only when the list
      // has entries.
      if (questions_ != null && questions_.Count > 0) {
        output.WriteMessageArray(4, questions_);
      }
      output.WriteInt32(5, solveCaptchaCooldown_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Each question adds a tag byte, a length prefix and its body. For example, two questions of 5
    /// body bytes each add 2 × (1 + 1 + 5) = 14.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, attempts_);
      if (questions_ != null) {
        foreach (global::Sh.Settings.Questions element in questions_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      size += pb::CodedOutputStream.ComputeInt32Size(5, solveCaptchaCooldown_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      CaptchaSettings other = obj as CaptchaSettings;
      if (other == null) {
        return false;
      }
      if (attempts_ != other.attempts_) return false;
      // The loop is skipped when both sides share one collection; otherwise counts must match and
      // questions must be equal in the same order.
      if(questions_ != other.questions_) {
        if(questions_.Count != other.questions_.Count) {
          return false;
        }
        for(int ix=0; ix < questions_.Count; ix++) {
          if(!questions_[ix].Equals(other.questions_[ix])) return false;
        }
      }
      if (solveCaptchaCooldown_ != other.solveCaptchaCooldown_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("attempts", true, attempts_, writer);
      PrintField("questions", questions_, writer);
      PrintField("solveCaptchaCooldown", true, solveCaptchaCooldown_, writer);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Questions : pb::GeneratedMessageLite<Questions> {
    /// <summary>
    /// The default has id 0 and a null string.
    /// </summary>
    private static readonly Questions defaultInstance = new Questions(0, null);

    private readonly int id_;
    private readonly string lID_;

    private Questions() { }
    public Questions(int _id, string _lID) {
      id_ = _id;
      lID_ = _lID;
    }

    public Questions(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
      : this() {
      uint tag;
      // Tag 8 is the id as a varint and 18 is the string as length-delimited, and other tags are
      // handled like in CaptchaSettings.
      while (input.ReadTag(out tag)) {
      switch(tag) {
        case 0: {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        default: {
          if (pb::WireFormat.IsEndGroupTag(tag)) {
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
          input.ReadString(out lID_);
          break;
        }
      }
      }
      input.CheckLastTagZero();
    }

    static Questions() {
      object.ReferenceEquals(global::Sh.Settings.Captcha.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new Questions(input, extensionRegistry); }
    public static Questions DefaultInstance {
      get { return defaultInstance; }
    }

    public override Questions DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public int Id {
      get { return id_; }
    }

    public string LID {
      get { return lID_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteString(2, lID_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Strings are measured as a length prefix plus UTF-8 bytes, so id_ 7 with lID_ "abc" gives 1 +
    /// 1 and 1 + 1 + 3 bytes, 7 in total.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeStringSize(2, lID_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      Questions other = obj as Questions;
      if (other == null) {
        return false;
      }
      if (id_ != other.id_) return false;
      // Contents are compared ordinally, and two null values count as equal.
      if (lID_ != other.lID_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("LID", true, lID_, writer);
    }
  }

  #endregion
  
}

#endregion Designer generated code
