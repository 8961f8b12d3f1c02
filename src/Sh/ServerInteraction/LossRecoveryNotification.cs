/*
 * Defines two immutable protocol buffer messages. The first is a small entry pairing an id with a
 * count; the second is a notification with an optional Resources message, two lists of those
 * entries and a list of integer units. The notification's stream constructor reads each field by
 * tag, uses the entry type for fields 2 and 3, and accepts field 4 in both unpacked and packed
 * form. After the loop reaches the end of input, any absent list is replaced with a shared empty
 * collection so that its getters can rely on Count. Writing, sizing and equality handle the
 * optional message by a null check and the lists by count.
 */
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class RecoveredSpell : Google.ProtocolBuffers.GeneratedMessageLite<RecoveredSpell> {
    private RecoveredSpell() { }
    
    /// <summary>
    /// Both values are always serialized, even when 0, so a zero count still appears on the wire.
    /// </summary>
    public RecoveredSpell(int _id, int _count) {
      id_ = _id;
      count_ = _count;
    }
    
    /// <summary>
    /// Tags 8 and 16 are fields 1 and 2 as varints. A field seen twice keeps the last value read.
    /// </summary>
    public RecoveredSpell(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) : this() {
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
          case 16: {
            input.ReadInt32(out count_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    static RecoveredSpell() {
      // The default instance, with id 0 and count 0, serves as the prototype when the notification
      // parses its spell lists.
      defaultInstance = new RecoveredSpell(0, 0);
      // Get a reference to the initialized protocol buffer type to make sure
      // its static constructor is invoked before any types that extend it.
      object.ReferenceEquals(Notifications.Descriptor, null);
    }
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new RecoveredSpell(input, extensionRegistry);
    }
    
    private static readonly RecoveredSpell defaultInstance;
    public static RecoveredSpell DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override RecoveredSpell DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    
    private readonly int id_;
    public int Id {
      get { return id_; }
    }
    
    private readonly int count_;
    public int Count {
      get { return count_; }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // There are no presence flags, so both fields are written unconditionally.
      output.WriteInt32(1, id_);
      output.WriteInt32(2, count_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // Example: id 12 and count 3 each take 2 bytes, a tag byte plus a one-byte varint, for a
      // total of 4.
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, id_);
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, count_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      RecoveredSpell other = obj as RecoveredSpell;
      if (other == null) return false;
      // Both fields are compared as plain values, since there is no presence state to compare.
      if (id_ != other.id_) return false;
      if (count_ != other.count_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("count", true, count_, writer);
    }
  }
  
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class LossRecoveryNotification : Google.ProtocolBuffers.GeneratedMessageLite<LossRecoveryNotification> {
    /// <summary>
    /// Resources is stored as given, so null means absent. The three lists are wrapped without
    /// copying, and any null list becomes a cached empty one.
    /// </summary>
    public LossRecoveryNotification(global::Sh.Settings.Resources _resources, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.RecoveredSpell> _spells, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.RecoveredSpell> _portalSpells, global::System.Collections.Generic.IList<int> _units) {
      resources_ = _resources;
      spells_ = _spells != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RecoveredSpell>(_spells) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RecoveredSpell>();
      portalSpells_ = _portalSpells != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RecoveredSpell>(_portalSpells) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RecoveredSpell>();
      units_ = _units != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_units) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
    }
    
    /// <summary>
    /// There is no chained constructor, so every field starts null here. Tag 10 is the Resources
    /// message, and tags 18 and 26 are the spell lists of fields 2 and 3.
    /// </summary>
    public LossRecoveryNotification(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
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
          case 10: {
            // A second Resources field replaces the first instead of merging with it.
            resources_ = input.ReadMessage<global::Sh.Settings.Resources>(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            // Both spell lists parse their entries with RecoveredSpell.DefaultInstance as the
            // prototype.
            spells_ = input.ReadMessageArray<global::Sh.ServerInteraction.RecoveredSpell>(tag, global::Sh.ServerInteraction.RecoveredSpell.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            portalSpells_ = input.ReadMessageArray<global::Sh.ServerInteraction.RecoveredSpell>(tag, global::Sh.ServerInteraction.RecoveredSpell.DefaultInstance, extensionRegistry);
            break;
          }
          // Tag 32 is field 4 as a single varint ((4 << 3) | 0) and tag 34 is field 4 as
          // length-delimited data ((4 << 3) | 2), the packed form. Either encoding ends up in
          // units_.
          case 32:
          case 34: {
            units_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      // These fills run only when the loop reaches the end of input; the end-group return above
      // skips them.
      if (spells_ == null) {
        spells_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RecoveredSpell>();
      }
      if (portalSpells_ == null) {
        portalSpells_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RecoveredSpell>();
      }
      if (units_ == null) {
        units_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    
    static LossRecoveryNotification() {
      // Four nulls leave Resources absent and all three lists empty.
      defaultInstance = new LossRecoveryNotification(null, null, null, null);
      // Get a reference to the initialized protocol buffer type to make sure
      // its static constructor is invoked before any types that extend it.
      object.ReferenceEquals(Notifications.Descriptor, null);
    }
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new LossRecoveryNotification(input, extensionRegistry);
    }
    
    /// <summary>
    /// This is the extension number of this message within Notification.
    /// </summary>
    public const int ExtFieldNumber = 34;
    public static Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.LossRecoveryNotification> Ext;
    
    private static readonly LossRecoveryNotification defaultInstance;
    public static LossRecoveryNotification DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override LossRecoveryNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    
    private readonly global::Sh.Settings.Resources resources_;
    public bool HasResources {
      // The presence of the optional message comes from a null check, not from a separate flag.
      get { return resources_ != null; }
    }
    public global::Sh.Settings.Resources Resources {
      get { return resources_; }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RecoveredSpell> spells_;
    public bool SpellsNullOrEmpty {
      get {
        return spells_.Count == 0;
      }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RecoveredSpell> SpellsList {
      get {
        return spells_;
      }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RecoveredSpell> portalSpells_;
    public bool PortalSpellsNullOrEmpty {
      get {
        return portalSpells_.Count == 0;
      }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RecoveredSpell> PortalSpellsList {
      get {
        return portalSpells_;
      }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> units_;
    public bool UnitsNullOrEmpty {
      get {
        return units_.Count == 0;
      }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> UnitsList {
      get {
        return units_;
      }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // Resources is written only when present and each list only when non-empty. Field numbers 1
      // to 4 match the tags read by the stream constructor.
      if (resources_ != null) {
        output.WriteMessage(1, resources_);
      }
      if (spells_ != null && spells_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.RecoveredSpell>(2, spells_);
      }
      if (portalSpells_ != null && portalSpells_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.RecoveredSpell>(3, portalSpells_);
      }
      if (units_ != null && units_.Count > 0) {
        // Field 4 is handed over as a whole list under one field number.
        output.WriteInt32Array(4, units_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      if (resources_ != null) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(1, resources_);
      }
      if (spells_ != null) {
        foreach (global::Sh.ServerInteraction.RecoveredSpell element in spells_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (portalSpells_ != null) {
        foreach (global::Sh.ServerInteraction.RecoveredSpell element in portalSpells_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      {
        // The unit total assumes one varint per element, each with its own one-byte tag for field
        // 4, which is the unpacked layout. For units 3 and 300, the data is 1 + 2 = 3 bytes, the
        // tags add 2, and the total is 5.
        int dataSize = 0;
        foreach (int element in UnitsList) {
          dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * units_.Count;
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      LossRecoveryNotification other = obj as LossRecoveryNotification;
      if (other == null) return false;
      // && binds tighter than ||, so this returns false when only this side lacks Resources or
      // when this side has it and the two differ. Two absent values compare equal.
      if (resources_ == null && other.resources_ != null || resources_ != null && !resources_.Equals(other.resources_)) return false;
      if (spells_ != other.spells_) {
        if (spells_.Count != other.spells_.Count) return false;
        for (int i = 0; i < spells_.Count; ++i) {
          if (!spells_[i].Equals(other.spells_[i])) return false;
        }
      }
      // Portal spells follow the same rule: a shared reference passes, and otherwise count and
      // order must match.
      if (portalSpells_ != other.portalSpells_) {
        if (portalSpells_.Count != other.portalSpells_.Count) return false;
        for (int i = 0; i < portalSpells_.Count; ++i) {
          if (!portalSpells_[i].Equals(other.portalSpells_[i])) return false;
        }
      }
      // Unit ids are ints, so != compares their values directly instead of calling Equals.
      if (units_ != other.units_) {
        if (units_.Count != other.units_.Count) return false;
        for (int i = 0; i < units_.Count; ++i) {
          if (units_[i] != other.units_[i]) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The null check is passed as the presence argument for the optional message.
      PrintField("resources", resources_ != null, resources_, writer);
      PrintField("spells", spells_, writer);
      PrintField("portalSpells", portalSpells_, writer);
      PrintField("units", units_, writer);
    }
  }
  
  #endregion
  
}
