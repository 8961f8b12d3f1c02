/*
 * Holds one ability's settings as an immutable record and encodes and decodes it in the protocol
 * buffer lite format. Data comes in through the public constructor, which marks an optional field
 * present only when its nullable argument is non-null, or through the stream constructor, which
 * decodes tags in a loop. Create and DefaultInstance let library code start parsing from the
 * shared default. Optional scalars pair a value with a has-flag, message fields count as present
 * when non-null, strings have no flag, and absent repeated fields become a cached empty
 * collection. WriteTo, CalcSerializedSize, Equals and PrintTo all apply these same presence rules,
 * so a change to one field's presence handling has to be carried through all four.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Ability : pb::ExtendableMessageLite<Ability> {
    /// <summary>
    /// Shared instance returned by DefaultInstance. The literal arguments 0F, false, 0,
    /// DEFAULT_ACTIVATE and LIGHT_SHORT convert to non-null nullables. So this instance reports
    /// HasDistance, HasCooldown, HasShakeCamera, HasUniqueGroupId and the other matching has-flags
    /// as true, with zero or false values. The null arguments leave the message fields absent and
    /// the repeated fields as cached empty collections. Animation is null here, because the public
    /// constructor assigns _animation over the "attack" initializer.
    /// </summary>
    private static readonly Ability defaultInstance = new Ability(0, Ability.Types.Type.DEFAULT_ATTACK, 0, 0F, null, 0F, 0F, 0F, 0F, 0F, null, null, null, 0F, null, null, null, ActivateType.DEFAULT_ACTIVATE, null, 0F, false, false, null, null, VibroPattern.LIGHT_SHORT, false, 0, null, false, null, null, null, false, null, null, null);
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Values carried in repeated field 35. The numbers 0 to 8 are what goes on the wire, so
      /// renumbering a member changes what earlier encoded data decodes to.
      /// </summary>
      public enum Tag {
        WEAPON = 0,
        WEAPON_MAGE = 1,
        WEAPON_RANGER = 2,
        WEAPON_TANK = 3,
        ARTIFACT = 4,
        ARMOR = 5,
        ARMOR_MAGE = 6,
        ARMOR_RANGER = 7,
        ARMOR_TANK = 8,
      }
      
      /// <summary>
      /// Read from field 2 and always written. NONE, DEFAULT_ACTION and DEFAULT_ATTACK_ABILITY
      /// share the value 0 with DEFAULT_ATTACK, so a parsed 0 cannot tell them apart, and
      /// Enum.ToString on that value may return any of the four names.
      /// </summary>
      public enum Type {
        DEFAULT_ATTACK = 0,
        CHANGE_HEALTH = 1,
        BUFF = 2,
        REVIVE = 3,
        DISABLE = 4,
        SUMMON = 5,
        SHIELD = 6,
        EMPTY = 7,
        TELEPORT = 8,
        CHANGE_ATTACK_TARGET = 9,
        STOP_EFFECTS = 10,
        REFUND_SPELL = 11,
        SILENCE = 12,
        CHAIN_PROJECTILE = 13,
        INVERT_UNIT_SIDE = 14,
        SUBABILITY_WAVES = 15,
        FATAL_BONDS = 16,
        REVIVE_BAN = 17,
        SUBABILITY_CUSTOM_APPLY = 18,
        INSTANT_COOLDOWN_SHIFT = 19,
        // Other names the code uses for the default attack: the plain attack, and the weapon's
        // action.
        NONE = DEFAULT_ATTACK,
        DEFAULT_ACTION = DEFAULT_ATTACK,
        DEFAULT_ATTACK_ABILITY = DEFAULT_ATTACK,
      }
      
    }
    #endregion
    
    /// <summary>
    /// Gives each repeated field a cached empty read-only collection, so the Count-based
    /// NullOrEmpty properties work. Scalars keep their defaults, and animation_ and landVibration_
    /// keep their initializers "attack" and LIGHT_SHORT.
    /// </summary>
    private Ability() {
      targetSettings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TargetSettings>();
      startSounds_ = pb::ReadOnlyCollectionsCache.Get<string>();
      resultSounds_ = pb::ReadOnlyCollectionsCache.Get<string>();
      subAbilities_ = pb::ReadOnlyCollectionsCache.Get<int>();
      landSounds_ = pb::ReadOnlyCollectionsCache.Get<string>();
      tags_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Ability.Types.Tag>();
      stopTriggers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityStopTrigger>();
    }
    
    /// <summary>
    /// Builds an ability from explicit values. For each nullable argument, a non-null value is
    /// stored and its has-flag set, while null leaves the field at its default with the flag false.
    /// For example, _cooldown 2.5F gives Cooldown 2.5 and HasCooldown true, and null gives 0 and
    /// false. Each list is wrapped in a ReadOnlyCollection, which is a view over the caller's list
    /// and not a copy. A null list becomes the cached empty collection.
    /// </summary>
    public Ability(int _id, global::Sh.Settings.Ability.Types.Type _type, int _priority, float _useChance, scg::IList<global::Sh.Settings.TargetSettings> _targetSettings, global::System.Nullable<float> _distance, global::System.Nullable<float> _area, global::System.Nullable<float> _cooldown, global::System.Nullable<float> _duration, global::System.Nullable<float> _effectDelay, string _animation, string _targetAnimation, string _effectPrefab, global::System.Nullable<float> _magicBonusModifier, string _description, scg::IList<string> _startSounds, scg::IList<string> _resultSounds, global::System.Nullable<global::Sh.Settings.ActivateType> _activateType, scg::IList<int> _subAbilities, global::System.Nullable<float> _startDelay, global::System.Nullable<bool> _shakeCamera, global::System.Nullable<bool> _ignoreMainTarget, scg::IList<string> _landSounds, global::Sh.Settings.FloatRandom _variableUseChance, global::System.Nullable<global::Sh.Settings.VibroPattern> _landVibration, global::System.Nullable<bool> _dropAttackTarget, global::System.Nullable<int> _uniqueGroupId, global::Sh.Settings.ActivateAbilityTrigger _activateTrigger, global::System.Nullable<bool> _aggregateSubAbilityLocalizations, string _mercIconId, string _castEffectPrefab, string _abilityResultPrefab, global::System.Nullable<bool> _removeFromTargeting, global::Sh.Settings.FloatRandom _startDelayRandom, scg::IList<global::Sh.Settings.Ability.Types.Tag> _tags, scg::IList<global::Sh.Settings.AbilityStopTrigger> _stopTriggers) {
      // animation_ is assigned even when _animation is null, so the "attack" initializer survives
      // only through the other two constructors.
      animation_ = _animation;
      id_ = _id;
      type_ = _type;
      priority_ = _priority;
      useChance_ = _useChance;
      if (_targetSettings != null) {
        this.targetSettings_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.TargetSettings>(_targetSettings);
      } else {
        this.targetSettings_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.TargetSettings>();
      }
      if (_distance != null) {
        distance_ = (float) _distance;
        hasDistance = true;
      }
      if (_area != null) {
        area_ = (float) _area;
        hasArea = true;
      }
      if (_cooldown != null) {
        cooldown_ = (float) _cooldown;
        hasCooldown = true;
      }
      if (_duration != null) {
        duration_ = (float) _duration;
        hasDuration = true;
      }
      if (_effectDelay != null) {
        effectDelay_ = (float) _effectDelay;
        hasEffectDelay = true;
      }
      targetAnimation_ = _targetAnimation;
      effectPrefab_ = _effectPrefab;
      if (_magicBonusModifier != null) {
        magicBonusModifier_ = (float) _magicBonusModifier;
        hasMagicBonusModifier = true;
      }
      description_ = _description;
      if (_startSounds != null) {
        this.startSounds_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<string>(_startSounds);
      } else {
        this.startSounds_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<string>();
      }
      if (_resultSounds != null) {
        this.resultSounds_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<string>(_resultSounds);
      } else {
        this.resultSounds_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<string>();
      }
      if (_activateType != null) {
        activateType_ = (global::Sh.Settings.ActivateType) _activateType;
        hasActivateType = true;
      }
      if (_subAbilities != null) {
        this.subAbilities_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_subAbilities);
      } else {
        this.subAbilities_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
      }
      if (_startDelay != null) {
        startDelay_ = (float) _startDelay;
        hasStartDelay = true;
      }
      if (_shakeCamera != null) {
        shakeCamera_ = (bool) _shakeCamera;
        hasShakeCamera = true;
      }
      if (_ignoreMainTarget != null) {
        ignoreMainTarget_ = (bool) _ignoreMainTarget;
        hasIgnoreMainTarget = true;
      }
      if (_landSounds != null) {
        this.landSounds_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<string>(_landSounds);
      } else {
        this.landSounds_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<string>();
      }
      // Message arguments are kept by reference as passed; a null leaves HasVariableUseChance
      // false, since that property tests this reference.
      variableUseChance_ = _variableUseChance;
      if (_landVibration != null) {
        landVibration_ = (global::Sh.Settings.VibroPattern) _landVibration;
        hasLandVibration = true;
      }
      if (_dropAttackTarget != null) {
        dropAttackTarget_ = (bool) _dropAttackTarget;
        hasDropAttackTarget = true;
      }
      if (_uniqueGroupId != null) {
        uniqueGroupId_ = (int) _uniqueGroupId;
        hasUniqueGroupId = true;
      }
      // As with variableUseChance_, passing null here is how activate_trigger is left absent,
      // because HasActivateTrigger and WriteTo test only for null.
      activateTrigger_ = _activateTrigger;
      if (_aggregateSubAbilityLocalizations != null) {
        aggregateSubAbilityLocalizations_ = (bool) _aggregateSubAbilityLocalizations;
        hasAggregateSubAbilityLocalizations = true;
      }
      mercIconId_ = _mercIconId;
      castEffectPrefab_ = _castEffectPrefab;
      abilityResultPrefab_ = _abilityResultPrefab;
      if (_removeFromTargeting != null) {
        removeFromTargeting_ = (bool) _removeFromTargeting;
        hasRemoveFromTargeting = true;
      }
      startDelayRandom_ = _startDelayRandom;
      if (_tags != null) {
        this.tags_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag>(_tags);
      } else {
        this.tags_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Ability.Types.Tag>();
      }
      if (_stopTriggers != null) {
        this.stopTriggers_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.AbilityStopTrigger>(_stopTriggers);
      } else {
        this.stopTriggers_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityStopTrigger>();
      }
    }
    
    /// <summary>
    /// Decodes an ability from a stream. Each tag packs (field &lt;&lt; 3) | wire type, so 8 is
    /// field 1 as a varint and 37 is field 4 as a fixed 32-bit float (4 &lt;&lt; 3 | 5). Values go
    /// straight into the readonly members through out and ref, which C# permits only inside a
    /// constructor. A scalar or message field seen twice keeps the later value.
    /// </summary>
    public Ability(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // ReadTag returns false at the end of input, which ends the loop normally and moves on to
      // the collection fill-ins below.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 would mean field number 0, which the format does not allow, so it is rejected
          // instead of being skipped as unknown.
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default: {
            // An end-group tag means this message was embedded as a group and its contents are
            // complete, so parsing stops here.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any other tag, including field numbers above 36, goes to the base class's
            // ParseUnknownField together with the extension registry.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 16: {
            input.ReadEnum<global::Sh.Settings.Ability.Types.Type>(ref type_);
            break;
          }
          case 24: {
            input.ReadInt32(out priority_);
            break;
          }
          case 37: {
            input.ReadFloat(out useChance_);
            break;
          }
          case 42: {
            // Tag 42 is field 5 with wire type 2 (5 << 3 | 2), a length-delimited TargetSettings
            // parsed against its default instance.
            targetSettings_ = input.ReadMessageArray<global::Sh.Settings.TargetSettings>(tag, global::Sh.Settings.TargetSettings.DefaultInstance, extensionRegistry);
            break;
          }
          case 53: {
            // Optional floats take their has-flag from ReadFloat's return value, so HasDistance is
            // true only when a value was read. Tag 53 is field 6 (6 << 3 | 5).
            hasDistance = input.ReadFloat(out distance_);
            break;
          }
          case 61: {
            hasArea = input.ReadFloat(out area_);
            break;
          }
          case 69: {
            hasCooldown = input.ReadFloat(out cooldown_);
            break;
          }
          case 77: {
            hasDuration = input.ReadFloat(out duration_);
            break;
          }
          case 85: {
            hasEffectDelay = input.ReadFloat(out effectDelay_);
            break;
          }
          case 90: {
            input.ReadString(out animation_);
            break;
          }
          case 98: {
            input.ReadString(out targetAnimation_);
            break;
          }
          case 106: {
            input.ReadString(out effectPrefab_);
            break;
          }
          case 117: {
            hasMagicBonusModifier = input.ReadFloat(out magicBonusModifier_);
            break;
          }
          case 122: {
            input.ReadString(out description_);
            break;
          }
          case 130: {
            // From field 16 on, tags need two varint bytes: 130 is 16 << 3 | 2. This is why
            // CalcSerializedSize counts two tag bytes per element for the repeated fields numbered
            // 16 and above.
            startSounds_ = input.ReadStringArray(tag);
            break;
          }
          case 138: {
            resultSounds_ = input.ReadStringArray(tag);
            break;
          }
          case 144: {
            // Unlike type_ at tag 16, activate_type sets its has-flag only when ReadEnum reports
            // success, so a false result leaves HasActivateType false.
            if (input.ReadEnum<global::Sh.Settings.ActivateType>(ref activateType_)) {
              hasActivateType = true;
            }
            break;
          }
          // Tag 152 (19 << 3 | 0) is a single varint element, and 154 (19 << 3 | 2) is a
          // length-delimited packed run. Both go to ReadInt32Array, so either encoding of
          // sub_abilities is accepted.
          case 152:
          case 154: {
            subAbilities_ = input.ReadInt32Array(tag);
            break;
          }
          case 165: {
            hasStartDelay = input.ReadFloat(out startDelay_);
            break;
          }
          case 168: {
            hasShakeCamera = input.ReadBool(out shakeCamera_);
            break;
          }
          case 176: {
            hasIgnoreMainTarget = input.ReadBool(out ignoreMainTarget_);
            break;
          }
          case 186: {
            landSounds_ = input.ReadStringArray(tag);
            break;
          }
          case 194: {
            // An embedded message is parsed against its default instance and replaces any earlier
            // value for the same field, instead of merging with it.
            variableUseChance_ = input.ReadMessage<global::Sh.Settings.FloatRandom>(global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            break;
          }
          case 200: {
            if (input.ReadEnum<global::Sh.Settings.VibroPattern>(ref landVibration_)) {
              hasLandVibration = true;
            }
            break;
          }
          case 208: {
            hasDropAttackTarget = input.ReadBool(out dropAttackTarget_);
            break;
          }
          case 216: {
            hasUniqueGroupId = input.ReadInt32(out uniqueGroupId_);
            break;
          }
          case 226: {
            activateTrigger_ = input.ReadMessage<global::Sh.Settings.ActivateAbilityTrigger>(global::Sh.Settings.ActivateAbilityTrigger.DefaultInstance, extensionRegistry);
            break;
          }
          case 232: {
            hasAggregateSubAbilityLocalizations = input.ReadBool(out aggregateSubAbilityLocalizations_);
            break;
          }
          case 242: {
            input.ReadString(out mercIconId_);
            break;
          }
          case 250: {
            input.ReadString(out castEffectPrefab_);
            break;
          }
          case 258: {
            input.ReadString(out abilityResultPrefab_);
            break;
          }
          case 264: {
            hasRemoveFromTargeting = input.ReadBool(out removeFromTargeting_);
            break;
          }
          case 274: {
            startDelayRandom_ = input.ReadMessage<global::Sh.Settings.FloatRandom>(global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            break;
          }
          // Tags 280 and 282 are field 35 as a single varint and as a packed run, handled together
          // as sub_abilities is.
          case 280:
          case 282: {
            tags_ = input.ReadEnumArray<global::Sh.Settings.Ability.Types.Tag>(tag);
            break;
          }
          case 290: {
            stopTriggers_ = input.ReadMessageArray<global::Sh.Settings.AbilityStopTrigger>(tag, global::Sh.Settings.AbilityStopTrigger.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Repeated fields absent from the stream are still null at this point. Giving them the
      // cached empty collection keeps the NullOrEmpty properties, Equals and CalcSerializedSize
      // from dereferencing null.
      if (targetSettings_ == null) {
        targetSettings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TargetSettings>();
      }
      if (startSounds_ == null) {
        startSounds_ = pb::ReadOnlyCollectionsCache.Get<string>();
      }
      if (resultSounds_ == null) {
        resultSounds_ = pb::ReadOnlyCollectionsCache.Get<string>();
      }
      if (subAbilities_ == null) {
        subAbilities_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      if (landSounds_ == null) {
        landSounds_ = pb::ReadOnlyCollectionsCache.Get<string>();
      }
      if (tags_ == null) {
        tags_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Ability.Types.Tag>();
      }
      if (stopTriggers_ == null) {
        stopTriggers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityStopTrigger>();
      }
      // Checks the last tag read, which is zero after ReadTag has reached the end of input.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading Abilities.Descriptor forces that type's static initialization before Ability is
    /// first used; the comparison result itself is discarded.
    /// </summary>
    static Ability() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    /// <summary>
    /// Factory used through an existing instance, such as DefaultInstance, to parse a new Ability
    /// from a stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Ability(input, extensionRegistry);
    }
    
    /// <summary>
    /// All callers share this one static instance; the fields declared in this class are readonly,
    /// so it cannot be altered through them.
    /// </summary>
    public static Ability DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override Ability DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int id_;
    public int Id {
      get { return id_; }
    }
    
    private readonly global::Sh.Settings.Ability.Types.Type type_;
    public global::Sh.Settings.Ability.Types.Type Type {
      get { return type_; }
    }
    
    private readonly int priority_;
    public int Priority {
      get { return priority_; }
    }
    
    private readonly float useChance_;
    public float UseChance {
      get { return useChance_; }
    }
    
    // repeated .TargetSettings target_settings = 5;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.TargetSettings> targetSettings_;
    /// <summary>
    /// Only tests Count, so it relies on targetSettings_ holding a collection, which the
    /// constructors supply in place of null.
    /// </summary>
    public  bool TargetSettingsNullOrEmpty {
      get { return targetSettings_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.TargetSettings> TargetSettingsList {
      get { return targetSettings_; }
    }
    
    // optional float distance = 6 [default = 0];
    private readonly bool hasDistance;
    /// <summary>
    /// An optional float is kept as a value plus a has-flag because 0 is both its default and a
    /// legal value. HasDistance separates an explicit 0 from an absent field, and only a present
    /// value is written, counted in the size, compared and printed.
    /// </summary>
    private readonly float distance_;
    public bool HasDistance {
      get { return hasDistance; }
    }
    public float Distance {
      get { return distance_; }
    }
    
    // optional float area = 7 [default = 0];
    private readonly bool hasArea;
    private readonly float area_;
    public bool HasArea {
      get { return hasArea; }
    }
    public float Area {
      get { return area_; }
    }
    
    // optional float cooldown = 8 [default = 0];
    private readonly bool hasCooldown;
    private readonly float cooldown_;
    public bool HasCooldown {
      get { return hasCooldown; }
    }
    public float Cooldown {
      get { return cooldown_; }
    }
    
    // optional float duration = 9 [default = 0];
    private readonly bool hasDuration;
    private readonly float duration_;
    public bool HasDuration {
      get { return hasDuration; }
    }
    public float Duration {
      get { return duration_; }
    }
    
    // optional float effect_delay = 10 [default = 0];
    private readonly bool hasEffectDelay;
    private readonly float effectDelay_;
    public bool HasEffectDelay {
      get { return hasEffectDelay; }
    }
    public float EffectDelay {
      get { return effectDelay_; }
    }
    
    // optional string animation = 11 [default = "attack"];
    private readonly string animation_ = "attack";
    /// <summary>
    /// Defaults to "attack" through the field initializer when built by the stream or parameterless
    /// constructor. String fields have no has-flag, so absence shows only as null, or as that
    /// initial value after parsing.
    /// </summary>
    public string Animation {
      get { return animation_; }
    }
    
    // optional string target_animation = 12;
    private readonly string targetAnimation_;
    public string TargetAnimation {
      get { return targetAnimation_; }
    }
    
    // optional string effect_prefab = 13;
    private readonly string effectPrefab_;
    public string EffectPrefab {
      get { return effectPrefab_; }
    }
    
    // optional float magic_bonus_modifier = 14 [default = 0];
    private readonly bool hasMagicBonusModifier;
    private readonly float magicBonusModifier_;
    public bool HasMagicBonusModifier {
      get { return hasMagicBonusModifier; }
    }
    public float MagicBonusModifier {
      get { return magicBonusModifier_; }
    }
    
    // optional string description = 15;
    private readonly string description_;
    public string Description {
      get { return description_; }
    }
    
    // repeated string start_sounds = 16;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<string> startSounds_;
    public  bool StartSoundsNullOrEmpty {
      get { return startSounds_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<string> StartSoundsList {
      get { return startSounds_; }
    }
    
    // repeated string result_sounds = 17;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<string> resultSounds_;
    public  bool ResultSoundsNullOrEmpty {
      get { return resultSounds_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<string> ResultSoundsList {
      get { return resultSounds_; }
    }
    
    // optional .ActivateType activate_type = 18 [default = DEFAULT_ACTIVATE];
    private readonly bool hasActivateType;
    private readonly global::Sh.Settings.ActivateType activateType_;
    public bool HasActivateType {
      get { return hasActivateType; }
    }
    public global::Sh.Settings.ActivateType ActivateType {
      get { return activateType_; }
    }
    
    // repeated int32 sub_abilities = 19;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> subAbilities_;
    public  bool SubAbilitiesNullOrEmpty {
      get { return subAbilities_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> SubAbilitiesList {
      get { return subAbilities_; }
    }
    
    // optional float start_delay = 20 [default = 0];
    private readonly bool hasStartDelay;
    private readonly float startDelay_;
    public bool HasStartDelay {
      get { return hasStartDelay; }
    }
    public float StartDelay {
      get { return startDelay_; }
    }
    
    // optional bool shake_camera = 21 [default = false];
    private readonly bool hasShakeCamera;
    private readonly bool shakeCamera_;
    public bool HasShakeCamera {
      get { return hasShakeCamera; }
    }
    public bool ShakeCamera {
      get { return shakeCamera_; }
    }
    
    // optional bool ignore_main_target = 22 [default = false];
    private readonly bool hasIgnoreMainTarget;
    private readonly bool ignoreMainTarget_;
    public bool HasIgnoreMainTarget {
      get { return hasIgnoreMainTarget; }
    }
    public bool IgnoreMainTarget {
      get { return ignoreMainTarget_; }
    }
    
    // repeated string land_sounds = 23;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<string> landSounds_;
    public  bool LandSoundsNullOrEmpty {
      get { return landSounds_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<string> LandSoundsList {
      get { return landSounds_; }
    }
    
    // optional .FloatRandom variable_use_chance = 24;
    private readonly global::Sh.Settings.FloatRandom variableUseChance_;
    /// <summary>
    /// Message fields have no separate flag: presence is the reference being non-null. The same
    /// null test decides writing, sizing, comparing and printing.
    /// </summary>
    public bool HasVariableUseChance {
      get { return variableUseChance_ != null; }
    }
    public global::Sh.Settings.FloatRandom VariableUseChance {
      get { return variableUseChance_; }
    }
    
    // optional .VibroPattern land_vibration = 25 [default = LIGHT_SHORT];
    private readonly bool hasLandVibration;
    /// <summary>
    /// Initialized to LIGHT_SHORT, so a parsed message without field 25 still reports that pattern
    /// while HasLandVibration stays false.
    /// </summary>
    private readonly global::Sh.Settings.VibroPattern landVibration_ = global::Sh.Settings.VibroPattern.LIGHT_SHORT;
    public bool HasLandVibration {
      get { return hasLandVibration; }
    }
    public global::Sh.Settings.VibroPattern LandVibration {
      get { return landVibration_; }
    }
    
    // optional bool drop_attack_target = 26 [default = false];
    private readonly bool hasDropAttackTarget;
    private readonly bool dropAttackTarget_;
    public bool HasDropAttackTarget {
      get { return hasDropAttackTarget; }
    }
    public bool DropAttackTarget {
      get { return dropAttackTarget_; }
    }
    
    // optional int32 unique_group_id = 27 [default = 0];
    private readonly bool hasUniqueGroupId;
    private readonly int uniqueGroupId_;
    public bool HasUniqueGroupId {
      get { return hasUniqueGroupId; }
    }
    public int UniqueGroupId {
      get { return uniqueGroupId_; }
    }
    
    // optional .ActivateAbilityTrigger activate_trigger = 28;
    private readonly global::Sh.Settings.ActivateAbilityTrigger activateTrigger_;
    public bool HasActivateTrigger {
      get { return activateTrigger_ != null; }
    }
    public global::Sh.Settings.ActivateAbilityTrigger ActivateTrigger {
      get { return activateTrigger_; }
    }
    
    // optional bool aggregate_sub_ability_localizations = 29 [default = false];
    private readonly bool hasAggregateSubAbilityLocalizations;
    private readonly bool aggregateSubAbilityLocalizations_;
    public bool HasAggregateSubAbilityLocalizations {
      get { return hasAggregateSubAbilityLocalizations; }
    }
    public bool AggregateSubAbilityLocalizations {
      get { return aggregateSubAbilityLocalizations_; }
    }
    
    // optional string merc_icon_id = 30;
    private readonly string mercIconId_;
    public string MercIconId {
      get { return mercIconId_; }
    }
    
    // optional string cast_effect_prefab = 31;
    private readonly string castEffectPrefab_;
    public string CastEffectPrefab {
      get { return castEffectPrefab_; }
    }
    
    // optional string ability_result_prefab = 32;
    private readonly string abilityResultPrefab_;
    public string AbilityResultPrefab {
      get { return abilityResultPrefab_; }
    }
    
    // optional bool remove_from_targeting = 33 [default = false];
    private readonly bool hasRemoveFromTargeting;
    private readonly bool removeFromTargeting_;
    public bool HasRemoveFromTargeting {
      get { return hasRemoveFromTargeting; }
    }
    public bool RemoveFromTargeting {
      get { return removeFromTargeting_; }
    }
    
    // optional .FloatRandom start_delay_random = 34;
    private readonly global::Sh.Settings.FloatRandom startDelayRandom_;
    public bool HasStartDelayRandom {
      get { return startDelayRandom_ != null; }
    }
    public global::Sh.Settings.FloatRandom StartDelayRandom {
      get { return startDelayRandom_; }
    }
    
    // repeated .Ability.Tag tags = 35;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag> tags_;
    public  bool TagsNullOrEmpty {
      get { return tags_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag> TagsList {
      get { return tags_; }
    }
    
    // repeated .AbilityStopTrigger stop_triggers = 36;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.AbilityStopTrigger> stopTriggers_;
    public  bool StopTriggersNullOrEmpty {
      get { return stopTriggers_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.AbilityStopTrigger> StopTriggersList {
      get { return stopTriggers_; }
    }
    
    /// <summary>
    /// Writes fields in ascending field number, then extensions. Fields 1 to 4 and the string
    /// fields are written whether or not they were set. Optional scalars are written only when
    /// their has-flag is true, messages only when non-null, and repeated fields only when they hold
    /// an element. For example, an ability with HasCooldown true and HasDistance false emits field
    /// 8 and no field 6.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      pb::ExtendableMessageLite<global::Sh.Settings.Ability>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
      output.WriteInt32(1, id_);
      output.WriteEnum(2, (int) type_, type_);
      output.WriteInt32(3, priority_);
      output.WriteFloat(4, useChance_);
      if (targetSettings_ != null && targetSettings_.Count > 0) {
        output.WriteMessageArray(5, targetSettings_);
      }
      if (hasDistance) {
        output.WriteFloat(6, distance_);
      }
      if (hasArea) {
        output.WriteFloat(7, area_);
      }
      if (hasCooldown) {
        output.WriteFloat(8, cooldown_);
      }
      if (hasDuration) {
        output.WriteFloat(9, duration_);
      }
      if (hasEffectDelay) {
        output.WriteFloat(10, effectDelay_);
      }
      output.WriteString(11, animation_);
      output.WriteString(12, targetAnimation_);
      output.WriteString(13, effectPrefab_);
      if (hasMagicBonusModifier) {
        output.WriteFloat(14, magicBonusModifier_);
      }
      output.WriteString(15, description_);
      if (startSounds_ != null && startSounds_.Count > 0) {
        output.WriteStringArray(16, startSounds_);
      }
      if (resultSounds_ != null && resultSounds_.Count > 0) {
        output.WriteStringArray(17, resultSounds_);
      }
      if (hasActivateType) {
        output.WriteEnum(18, (int) activateType_, activateType_);
      }
      if (subAbilities_ != null && subAbilities_.Count > 0) {
        output.WriteInt32Array(19, subAbilities_);
      }
      if (hasStartDelay) {
        output.WriteFloat(20, startDelay_);
      }
      if (hasShakeCamera) {
        output.WriteBool(21, shakeCamera_);
      }
      if (hasIgnoreMainTarget) {
        output.WriteBool(22, ignoreMainTarget_);
      }
      if (landSounds_ != null && landSounds_.Count > 0) {
        output.WriteStringArray(23, landSounds_);
      }
      if (variableUseChance_ != null) {
        output.WriteMessage(24, variableUseChance_);
      }
      if (hasLandVibration) {
        output.WriteEnum(25, (int) landVibration_, landVibration_);
      }
      if (hasDropAttackTarget) {
        output.WriteBool(26, dropAttackTarget_);
      }
      if (hasUniqueGroupId) {
        output.WriteInt32(27, uniqueGroupId_);
      }
      if (activateTrigger_ != null) {
        output.WriteMessage(28, activateTrigger_);
      }
      if (hasAggregateSubAbilityLocalizations) {
        output.WriteBool(29, aggregateSubAbilityLocalizations_);
      }
      output.WriteString(30, mercIconId_);
      output.WriteString(31, castEffectPrefab_);
      output.WriteString(32, abilityResultPrefab_);
      if (hasRemoveFromTargeting) {
        output.WriteBool(33, removeFromTargeting_);
      }
      if (startDelayRandom_ != null) {
        output.WriteMessage(34, startDelayRandom_);
      }
      if (tags_.Count > 0) {
        output.WriteEnumArray(35, tags_);
      }
      if (stopTriggers_ != null && stopTriggers_.Count > 0) {
        output.WriteMessageArray(36, stopTriggers_);
      }
      // Writes the extension fields numbered below 536870912, which is 1 << 29, just above the
      // largest field number the format allows. Any extension the writer holds therefore comes
      // after field 36.
      extensionWriter.WriteUntil(536870912, output);
    }
    
    /// <summary>
    /// Recomputed on each read and not cached, so every collection is walked again on each access.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Sums each field's encoded size under the same presence rules that WriteTo uses, so the two
    /// must change together. A mismatch would give a length prefix that disagrees with the bytes
    /// written when this message is embedded in another.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      // Fields 1 to 4 always count, so even a default ability has a nonzero size. For example, Id
      // 0 adds 2 bytes (one tag byte, one value byte), and UseChance adds 5 (one tag byte plus
      // four float bytes).
      size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Type);
      size += pb::CodedOutputStream.ComputeInt32Size(3, Priority);
      size += pb::CodedOutputStream.ComputeFloatSize(4, UseChance);
      // ComputeMessageSize includes each element's own tag and length prefix, so each
      // TargetSettings adds its serialized size plus at least two bytes.
      if (targetSettings_ != null) {
        foreach (global::Sh.Settings.TargetSettings element in TargetSettingsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (hasDistance) {
        size += pb::CodedOutputStream.ComputeFloatSize(6, Distance);
      }
      if (hasArea) {
        size += pb::CodedOutputStream.ComputeFloatSize(7, Area);
      }
      if (hasCooldown) {
        size += pb::CodedOutputStream.ComputeFloatSize(8, Cooldown);
      }
      if (hasDuration) {
        size += pb::CodedOutputStream.ComputeFloatSize(9, Duration);
      }
      if (hasEffectDelay) {
        size += pb::CodedOutputStream.ComputeFloatSize(10, EffectDelay);
      }
      size += pb::CodedOutputStream.ComputeStringSize(11, Animation);
      size += pb::CodedOutputStream.ComputeStringSize(12, TargetAnimation);
      size += pb::CodedOutputStream.ComputeStringSize(13, EffectPrefab);
      if (hasMagicBonusModifier) {
        size += pb::CodedOutputStream.ComputeFloatSize(14, MagicBonusModifier);
      }
      size += pb::CodedOutputStream.ComputeStringSize(15, Description);
      {
        // Each element adds its length-prefixed string plus a two-byte tag. For StartSoundsList
        // ["a", "bc"] that is 2 + 3 data bytes and 4 tag bytes, 9 in all. An empty list adds 0,
        // matching WriteTo, which writes nothing for it.
        int dataSize = 0;
        foreach (string element in StartSoundsList) {
          dataSize += pb::CodedOutputStream.ComputeStringSizeNoTag(element);
        }
        size += dataSize;
        size += 2 * startSounds_.Count;
      }
      {
        int dataSize = 0;
        foreach (string element in ResultSoundsList) {
          dataSize += pb::CodedOutputStream.ComputeStringSizeNoTag(element);
        }
        size += dataSize;
        size += 2 * resultSounds_.Count;
      }
      if (hasActivateType) {
        size += pb::CodedOutputStream.ComputeEnumSize(18, (int) ActivateType);
      }
      {
        // Each element is counted as a separate varint with its own two-byte tag. For
        // SubAbilitiesList [5, 300], 5 takes one byte and 300 takes two, so the field adds 3 + 4 =
        // 7 bytes.
        int dataSize = 0;
        foreach (int element in SubAbilitiesList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 2 * subAbilities_.Count;
      }
      if (hasStartDelay) {
        size += pb::CodedOutputStream.ComputeFloatSize(20, StartDelay);
      }
      if (hasShakeCamera) {
        size += pb::CodedOutputStream.ComputeBoolSize(21, ShakeCamera);
      }
      if (hasIgnoreMainTarget) {
        size += pb::CodedOutputStream.ComputeBoolSize(22, IgnoreMainTarget);
      }
      {
        int dataSize = 0;
        foreach (string element in LandSoundsList) {
          dataSize += pb::CodedOutputStream.ComputeStringSizeNoTag(element);
        }
        size += dataSize;
        size += 2 * landSounds_.Count;
      }
      if (variableUseChance_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(24, VariableUseChance);
      }
      if (hasLandVibration) {
        size += pb::CodedOutputStream.ComputeEnumSize(25, (int) LandVibration);
      }
      if (hasDropAttackTarget) {
        size += pb::CodedOutputStream.ComputeBoolSize(26, DropAttackTarget);
      }
      if (hasUniqueGroupId) {
        // Tag 216 for field 27 takes two bytes. A group id from 0 to 127 then costs 3 bytes, while
        // a negative id is sign-extended to a ten-byte varint and costs 12.
        size += pb::CodedOutputStream.ComputeInt32Size(27, UniqueGroupId);
      }
      if (activateTrigger_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(28, ActivateTrigger);
      }
      if (hasAggregateSubAbilityLocalizations) {
        size += pb::CodedOutputStream.ComputeBoolSize(29, AggregateSubAbilityLocalizations);
      }
      size += pb::CodedOutputStream.ComputeStringSize(30, MercIconId);
      size += pb::CodedOutputStream.ComputeStringSize(31, CastEffectPrefab);
      size += pb::CodedOutputStream.ComputeStringSize(32, AbilityResultPrefab);
      if (hasRemoveFromTargeting) {
        size += pb::CodedOutputStream.ComputeBoolSize(33, RemoveFromTargeting);
      }
      if (startDelayRandom_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(34, StartDelayRandom);
      }
      {
        // The same two-bytes-per-tag rule applies to field 35, using each Tag's integer value. Tag
        // values 0 to 8 fit one byte each, so [WEAPON, ARMOR_TANK] adds 2 + 4 = 6 bytes.
        int dataSize = 0;
        if (tags_.Count > 0) {
          foreach (global::Sh.Settings.Ability.Types.Tag element in TagsList) {
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          size += 2 * tags_.Count;
        }
      }
      if (stopTriggers_ != null) {
        foreach (global::Sh.Settings.AbilityStopTrigger element in StopTriggersList) {
          size += pb::CodedOutputStream.ComputeMessageSize(36, element);
        }
      }
      // Adds the extensions' size from the base class, matching what WriteTo's extension writer
      // emits.
      size += ExtensionsSerializedSize;
      return size;
    }
    
    /// <summary>
    /// Every instance hashes to 0, which keeps GetHashCode consistent with Equals whatever fields
    /// differ.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares field by field and returns false at the first difference. Optional scalars must
    /// agree on the has-flag and, when present, on the value, so an unset Distance differs from an
    /// explicit 0. Strings compare by value. A repeated field skips the element walk when both
    /// sides share the same collection object, such as the cached empty one.
    /// </summary>
    public override bool Equals(object obj) {
      Ability other = obj as Ability;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      if (type_ != other.type_) return false;
      if (priority_ != other.priority_) return false;
      if (useChance_ != other.useChance_) return false;
      // Elements are compared in order with their own Equals, so the same TargetSettings in a
      // different order make two abilities unequal.
      if (targetSettings_ != other.targetSettings_) {
        if (targetSettings_.Count != other.targetSettings_.Count) return false;
        for (int ix = 0; ix < targetSettings_.Count; ix++) {
          if (!targetSettings_[ix].Equals(other.targetSettings_[ix])) return false;
        }
      }
      // float.Equals treats two NaN values as equal, so two present NaN distances compare equal
      // here.
      if (hasDistance != other.hasDistance || 
          (hasDistance && !distance_.Equals(other.distance_))) return false;
      if (hasArea != other.hasArea || 
          (hasArea && !area_.Equals(other.area_))) return false;
      if (hasCooldown != other.hasCooldown || 
          (hasCooldown && !cooldown_.Equals(other.cooldown_))) return false;
      if (hasDuration != other.hasDuration || 
          (hasDuration && !duration_.Equals(other.duration_))) return false;
      if (hasEffectDelay != other.hasEffectDelay || 
          (hasEffectDelay && !effectDelay_.Equals(other.effectDelay_))) return false;
      if (animation_ != other.animation_) return false;
      if (targetAnimation_ != other.targetAnimation_) return false;
      if (effectPrefab_ != other.effectPrefab_) return false;
      if (hasMagicBonusModifier != other.hasMagicBonusModifier || 
          (hasMagicBonusModifier && !magicBonusModifier_.Equals(other.magicBonusModifier_))) return false;
      if (description_ != other.description_) return false;
      if (startSounds_ != other.startSounds_) {
        if (startSounds_.Count != other.startSounds_.Count) return false;
        for (int ix = 0; ix < startSounds_.Count; ix++) {
          if (startSounds_[ix] != other.startSounds_[ix]) return false;
        }
      }
      if (resultSounds_ != other.resultSounds_) {
        if (resultSounds_.Count != other.resultSounds_.Count) return false;
        for (int ix = 0; ix < resultSounds_.Count; ix++) {
          if (resultSounds_[ix] != other.resultSounds_[ix]) return false;
        }
      }
      if (hasActivateType != other.hasActivateType ||
          (hasActivateType && !activateType_.Equals(other.activateType_))) return false;
      if (subAbilities_ != other.subAbilities_) {
        if (subAbilities_.Count != other.subAbilities_.Count) return false;
        for (int ix = 0; ix < subAbilities_.Count; ix++) {
          if (subAbilities_[ix] != other.subAbilities_[ix]) return false;
        }
      }
      if (hasStartDelay != other.hasStartDelay ||
          (hasStartDelay && !startDelay_.Equals(other.startDelay_))) return false;
      if (hasShakeCamera != other.hasShakeCamera || 
          (hasShakeCamera && !shakeCamera_.Equals(other.shakeCamera_))) return false;
      if (hasIgnoreMainTarget != other.hasIgnoreMainTarget || 
          (hasIgnoreMainTarget && !ignoreMainTarget_.Equals(other.ignoreMainTarget_))) return false;
      if (landSounds_ != other.landSounds_) {
        if (landSounds_.Count != other.landSounds_.Count) return false;
        for (int ix = 0; ix < landSounds_.Count; ix++) {
          if (landSounds_[ix] != other.landSounds_[ix]) return false;
        }
      }
      // When this side is null, only a null on the other side matches; when it is set,
      // FloatRandom's Equals decides, including against a null other.
      if ((variableUseChance_ == null && other.variableUseChance_ != null) ||
          (variableUseChance_ != null && !variableUseChance_.Equals(other.variableUseChance_))) return false;
      if (hasLandVibration != other.hasLandVibration ||
          (hasLandVibration && !landVibration_.Equals(other.landVibration_))) return false;
      if (hasDropAttackTarget != other.hasDropAttackTarget || 
          (hasDropAttackTarget && !dropAttackTarget_.Equals(other.dropAttackTarget_))) return false;
      if (hasUniqueGroupId != other.hasUniqueGroupId ||
          (hasUniqueGroupId && !uniqueGroupId_.Equals(other.uniqueGroupId_))) return false;
      if ((activateTrigger_ == null && other.activateTrigger_ != null) ||
          (activateTrigger_ != null && !activateTrigger_.Equals(other.activateTrigger_))) return false;
      if (hasAggregateSubAbilityLocalizations != other.hasAggregateSubAbilityLocalizations || 
          (hasAggregateSubAbilityLocalizations && !aggregateSubAbilityLocalizations_.Equals(other.aggregateSubAbilityLocalizations_))) return false;
      if (mercIconId_ != other.mercIconId_) return false;
      if (castEffectPrefab_ != other.castEffectPrefab_) return false;
      if (abilityResultPrefab_ != other.abilityResultPrefab_) return false;
      if (hasRemoveFromTargeting != other.hasRemoveFromTargeting || 
          (hasRemoveFromTargeting && !removeFromTargeting_.Equals(other.removeFromTargeting_))) return false;
      if ((startDelayRandom_ == null && other.startDelayRandom_ != null) ||
          (startDelayRandom_ != null && !startDelayRandom_.Equals(other.startDelayRandom_))) return false;
      if (tags_ != other.tags_) {
        if (tags_.Count != other.tags_.Count) return false;
        for (int ix = 0; ix < tags_.Count; ix++) {
          if (tags_[ix] != other.tags_[ix]) return false;
        }
      }
      if (stopTriggers_ != other.stopTriggers_) {
        if (stopTriggers_.Count != other.stopTriggers_.Count) return false;
        for (int ix = 0; ix < stopTriggers_.Count; ix++) {
          if (!stopTriggers_[ix].Equals(other.stopTriggers_[ix])) return false;
        }
      }
      // After every field declared here matches, the base class's Equals decides on the state it
      // holds.
      if (!base.Equals(other)) return false;
      return true;
    }
    
    /// <summary>
    /// Appends a readable dump of the fields in field-number order. The boolean argument decides
    /// whether a field counts as present: fields 1 to 4 and the strings pass true, optional scalars
    /// pass their has-flag, and messages pass a non-null test.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("type", true, type_, writer);
      PrintField("priority", true, priority_, writer);
      PrintField("useChance", true, useChance_, writer);
      // Repeated fields use the overload without a presence flag, which receives the collection,
      // empty or not.
      PrintField("targetSettings", targetSettings_, writer);
      PrintField("distance", hasDistance, distance_, writer);
      PrintField("area", hasArea, area_, writer);
      PrintField("cooldown", hasCooldown, cooldown_, writer);
      PrintField("duration", hasDuration, duration_, writer);
      PrintField("effectDelay", hasEffectDelay, effectDelay_, writer);
      PrintField("animation", true, animation_, writer);
      PrintField("targetAnimation", true, targetAnimation_, writer);
      PrintField("effectPrefab", true, effectPrefab_, writer);
      PrintField("magicBonusModifier", hasMagicBonusModifier, magicBonusModifier_, writer);
      PrintField("description", true, description_, writer);
      PrintField("startSounds", startSounds_, writer);
      PrintField("resultSounds", resultSounds_, writer);
      PrintField("activateType", hasActivateType, activateType_, writer);
      PrintField("subAbilities", subAbilities_, writer);
      PrintField("startDelay", hasStartDelay, startDelay_, writer);
      PrintField("shakeCamera", hasShakeCamera, shakeCamera_, writer);
      PrintField("ignoreMainTarget", hasIgnoreMainTarget, ignoreMainTarget_, writer);
      PrintField("landSounds", landSounds_, writer);
      PrintField("variableUseChance", variableUseChance_ != null, variableUseChance_, writer);
      PrintField("landVibration", hasLandVibration, landVibration_, writer);
      PrintField("dropAttackTarget", hasDropAttackTarget, dropAttackTarget_, writer);
      PrintField("uniqueGroupId", hasUniqueGroupId, uniqueGroupId_, writer);
      PrintField("activateTrigger", activateTrigger_ != null, activateTrigger_, writer);
      PrintField("aggregateSubAbilityLocalizations", hasAggregateSubAbilityLocalizations, aggregateSubAbilityLocalizations_, writer);
      PrintField("mercIconId", true, mercIconId_, writer);
      PrintField("castEffectPrefab", true, castEffectPrefab_, writer);
      PrintField("abilityResultPrefab", true, abilityResultPrefab_, writer);
      PrintField("removeFromTargeting", hasRemoveFromTargeting, removeFromTargeting_, writer);
      PrintField("startDelayRandom", startDelayRandom_ != null, startDelayRandom_, writer);
      PrintField("tags", tags_, writer);
      PrintField("stopTriggers", stopTriggers_, writer);
      // The base class appends its own part after the fields above.
      base.PrintTo(writer);
    }
  }
  
  #endregion
  
}
