/*
 * Defines an immutable travel-zone settings message: a numeric id, a title, a zone type, and
 * read-only lists of restrictions and travel points. It can be built directly from values or
 * parsed from a protocol-buffer stream by matching wire tags to fields. It writes itself back
 * using the same field numbers, computes its encoded size, compares field by field, and prints a
 * text form. The static constructor makes sure the TravelMap descriptor is initialized before any
 * TravelZone is used.
 */
namespace Sh.Settings {
  
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TravelZone : Google.ProtocolBuffers.GeneratedMessageLite<TravelZone> {
    /// <summary>
    /// The shared empty instance has zone id 0, type DEFAULT and a null title; its two null lists
    /// become the cached empty collections.
    /// </summary>
    private static readonly TravelZone defaultInstance = new TravelZone(0, global::Sh.Settings.TravelZone.Types.ZoneType.DEFAULT, null, (global::System.Collections.Generic.IList<global::Sh.Settings.Restriction>) null, (global::System.Collections.Generic.IList<global::Sh.Settings.TravelPoint>) null);
    private readonly int zoneId_;
    private readonly string title_;
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> restrictions_;
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.TravelPoint> travelPoints_;
    private readonly global::Sh.Settings.TravelZone.Types.ZoneType type_ = global::Sh.Settings.TravelZone.Types.ZoneType.DEFAULT;
    /// <summary>
    /// Uses the shared cached empty collections, so both lists are non-null even though nothing is
    /// set.
    /// </summary>
    private TravelZone() {
      restrictions_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      travelPoints_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.TravelPoint>();
    }
    /// <summary>
    /// A non-null list is wrapped in a ReadOnlyCollection, which is a view and not a copy, so later
    /// changes to the caller's list show through. A null list becomes the cached empty collection.
    /// </summary>
    public TravelZone(int _zoneId, global::Sh.Settings.TravelZone.Types.ZoneType _type, string _title, global::System.Collections.Generic.IList<global::Sh.Settings.Restriction> _restrictions, global::System.Collections.Generic.IList<global::Sh.Settings.TravelPoint> _travelPoints) {
      zoneId_ = _zoneId;
      title_ = _title;
      restrictions_ = _restrictions != null ? new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction>(_restrictions) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      travelPoints_ = _travelPoints != null ? new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.TravelPoint>(_travelPoints) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.TravelPoint>();
      type_ = _type;
    }
    
    /// <summary>
    /// Each tag is (field number &lt;&lt; 3) | wire type. For example, 18 = (2 &lt;&lt; 3) | 2 is
    /// field 2, length-delimited, and 48 = (6 &lt;&lt; 3) | 0 is field 6 as a varint.
    /// </summary>
    public TravelZone(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
      switch(tag) {
        case 0: {
          // A tag of 0 is never valid on the wire, so parsing stops with an error.
          throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
        }
        default: {
          // An end-group tag ends this message early, returning before the empty-list fallback
          // further down.
          if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
            input.CheckLastTagZero();
            
            return;
          }
          // Fields this message does not know are read and skipped, so data with extra fields
          // still parses.
          ParseUnknownField(input, extensionRegistry, tag);
          break;
        }
        case 8: {
          input.ReadInt32(out zoneId_);
          break;
        }
        case 18: {
          input.ReadString(out title_);
          break;
        }
        case 34: {
          // Tag 34 is field 4, length-delimited; the field is set to whatever collection this call
          // returns.
          restrictions_ = input.ReadMessageArray<global::Sh.Settings.Restriction>(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
          break;
        }
        case 42: {
          travelPoints_ = input.ReadMessageArray<global::Sh.Settings.TravelPoint>(tag, global::Sh.Settings.TravelPoint.DefaultInstance, extensionRegistry);
          break;
        }
        case 48: {
          input.ReadEnum(ref type_);
          break;
        }
      }
      }
      
      // If the stream held no field 4 or field 5, the list fields are still null here, so they are
      // set to the shared empty collections.
      if (restrictions_ == null) {
        restrictions_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      }
      if (travelPoints_ == null) {
        travelPoints_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.TravelPoint>();
      }
      input.CheckLastTagZero();
    }
    
    static TravelZone() {
      // The comparison result is thrown away; reading the static property forces TravelMap's
      // static initialization to run first.
      object.ReferenceEquals(global::Sh.Settings.TravelMap.Descriptor, null);
    }
    
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new TravelZone(input, extensionRegistry);
    }
    public static TravelZone DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TravelZone DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types { 
      public enum ZoneType {
        /// <summary>
        /// Values start at 1, so the enum has no zero member; DEFAULT is what a field starts with
        /// when nothing is set.
        /// </summary>
        DEFAULT = 1,
        EVENT = 2,
        FESTIVAL = 3,
      }
    }
    #endregion
    
    public int ZoneId {
      get { return zoneId_; }
    }
    
    public string Title {
      get { return title_; }
    }
    /// <summary>
    /// Checks only Count, which depends on every constructor leaving this field non-null.
    /// </summary>
    public bool RestrictionsNullOrEmpty {
      get { return restrictions_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> RestrictionsList {
      get { return restrictions_; }
    }
    public bool TravelPointsNullOrEmpty {
      get { return travelPoints_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.TravelPoint> TravelPointsList {
      get { return travelPoints_; }
    }
    public global::Sh.Settings.TravelZone.Types.ZoneType Type {
      get { return type_; }
    }
    
    /// <summary>
    /// Zone id, title and type are written every time, even at their default values, while each
    /// list is written only when it is non-empty. Field number 3 is never used.
    /// </summary>
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, zoneId_);
      output.WriteString(2, title_);
      if (restrictions_ != null && restrictions_.Count > 0) {
        output.WriteMessageArray(4, restrictions_);
      }
      if (travelPoints_ != null && travelPoints_.Count > 0) {
        output.WriteMessageArray(5, travelPoints_);
      }
      output.WriteEnum(6, (int) type_, type_);
    }
    
    /// <summary>
    /// Recomputed on every read, not cached.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, zoneId_);
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, title_);
      // Each element adds its own tag and length prefix, so a list of three restrictions adds
      // three ComputeMessageSize results.
      if (restrictions_ != null) {
        foreach (global::Sh.Settings.Restriction element in restrictions_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (travelPoints_ != null) {
        foreach (global::Sh.Settings.TravelPoint element in travelPoints_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeEnumSize(6, (int) Type);
      
      return size;
    }
    
    /// <summary>
    /// A constant hash is consistent with Equals, since equal instances always get the same value.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      TravelZone other = obj as TravelZone;
      if (other == null) return false;
      if (zoneId_ != other.zoneId_) return false;
      if (title_ != other.title_) return false;
      // Matching references skip the loop, which also covers two instances sharing the cached
      // empty collection. Otherwise, elements are compared in order.
      if (restrictions_ != other.restrictions_) {
        if (restrictions_.Count != other.restrictions_.Count) return false;
        for (int ix = 0; ix < restrictions_.Count; ix++) {
          if (!restrictions_[ix].Equals(other.restrictions_[ix])) return false;
        }
      }
      if (travelPoints_ != other.travelPoints_) {
        if (travelPoints_.Count != other.travelPoints_.Count) return false;
        for (int ix = 0; ix < travelPoints_.Count; ix++) {
          if (!travelPoints_[ix].Equals(other.travelPoints_[ix])) return false;
        }
      }
      if (type_ != other.type_) return false;
      
      return true;
    }
    
    /// <summary>
    /// Scalar fields pass an extra true flag, while the two lists are printed through the
    /// collection overload.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("zoneId", true, zoneId_, writer);
      PrintField("title", true, title_, writer);
      PrintField("restrictions", restrictions_, writer);
      PrintField("travelPoints", travelPoints_, writer);
      PrintField("type", true, type_, writer);
    }
  }
  
  #endregion
  
}
