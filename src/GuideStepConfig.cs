/*
 * Defines two protocol buffer message classes for guide configuration. GuideStepConfig holds one
 * step's id, several strings and flags, a float and a list of GuideTextConfig entries;
 * GuideConditionConfig holds a type string and a list of strings. Each class reads itself from a
 * CodedInputStream by switching on wire tags, and writes only the fields that differ from their
 * defaults. CalculateSize returns exactly the byte count WriteTo produces, so the two must change
 * together. Tags a class does not recognise go into an UnknownFieldSet and are written back last,
 * so they survive a read-then-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Message for one guide step, with nineteen numbered fields; a field left at its default (0, 0F,
/// false, "" or an empty list) is not written to the wire and adds nothing to the hash.
/// </summary>
public sealed class GuideStepConfig : pb::IMessage<GuideStepConfig> {
  /// <summary>
  /// The factory gives the parser an empty instance, which it then fills through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<GuideStepConfig> _parser = new pb::MessageParser<GuideStepConfig>(() => new GuideStepConfig());
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged in, which is why every use below checks
  /// for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideStepConfig() {
  }

  /// <summary>
  /// Builds an independent copy: strings are immutable and can be shared, but the list and the
  /// unknown-field set are cloned so later edits to the copy leave the source untouched.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideStepConfig(GuideStepConfig other) : this() {
    id_ = other.id_;
    instanceName_ = other.instanceName_;
    guideDesc_ = other.guideDesc_;
    stepCompleteByShowWindow_ = other.stepCompleteByShowWindow_;
    stepCompleteByHideWindow_ = other.stepCompleteByHideWindow_;
    textType_ = other.textType_;
    gesturesTypeString_ = other.gesturesTypeString_;
    hadGestures_ = other.hadGestures_;
    hadEffect_ = other.hadEffect_;
    stepCompleteNotification_ = other.stepCompleteNotification_;
    notCheckPopup_ = other.notCheckPopup_;
    needGuideEnd_ = other.needGuideEnd_;
    resourceName_ = other.resourceName_;
    // A new RepeatedField is made here, so adding to or removing from the copy's list does not
    // change the source's list.
    textList_ = other.textList_.Clone();
    hadAni_ = other.hadAni_;
    hideArrow_ = other.hideArrow_;
    showGuide_ = other.showGuide_;
    time_ = other.time_;
    hadBackground_ = other.hadBackground_;
    // UnknownFieldSet.Clone returns null when the source is null, which keeps the null-means-none
    // rule.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<GuideStepConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 picks this message's descriptor from the file descriptor's message list, so the
    // order of messages there must not change.
    get { return global::GuideConfigReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideStepConfig Clone() {
    // Clone goes through the copy constructor, so it copies in the same way.
    return new GuideStepConfig(this);
  }

  /// <summary>Field number for the "Id" field.</summary>
  public const int IdFieldNumber = 1;
  /// <summary>
  /// Zero is the default and is skipped by WriteTo, so a step with Id 0 writes no bytes for this
  /// field.
  /// </summary>
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "InstanceName" field.</summary>
  public const int InstanceNameFieldNumber = 2;
  private string instanceName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string InstanceName {
    get { return instanceName_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so this string is never null; WriteTo,
      // CalculateSize and GetHashCode rely on that when they read Length without a null check.
      instanceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "GuideDesc" field.</summary>
  public const int GuideDescFieldNumber = 3;
  private string guideDesc_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GuideDesc {
    get { return guideDesc_; }
    set {
      guideDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "StepCompleteByShowWindow" field.</summary>
  public const int StepCompleteByShowWindowFieldNumber = 4;
  private bool stepCompleteByShowWindow_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool StepCompleteByShowWindow {
    get { return stepCompleteByShowWindow_; }
    set {
      stepCompleteByShowWindow_ = value;
    }
  }

  /// <summary>Field number for the "StepCompleteByHideWindow" field.</summary>
  public const int StepCompleteByHideWindowFieldNumber = 5;
  private bool stepCompleteByHideWindow_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool StepCompleteByHideWindow {
    get { return stepCompleteByHideWindow_; }
    set {
      stepCompleteByHideWindow_ = value;
    }
  }

  /// <summary>Field number for the "TextType" field.</summary>
  public const int TextTypeFieldNumber = 6;
  private string textType_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string TextType {
    get { return textType_; }
    set {
      textType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "GesturesTypeString" field.</summary>
  public const int GesturesTypeStringFieldNumber = 7;
  private string gesturesTypeString_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GesturesTypeString {
    get { return gesturesTypeString_; }
    set {
      gesturesTypeString_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "HadGestures" field.</summary>
  public const int HadGesturesFieldNumber = 8;
  private bool hadGestures_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HadGestures {
    get { return hadGestures_; }
    set {
      hadGestures_ = value;
    }
  }

  /// <summary>Field number for the "HadEffect" field.</summary>
  public const int HadEffectFieldNumber = 9;
  private bool hadEffect_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HadEffect {
    get { return hadEffect_; }
    set {
      hadEffect_ = value;
    }
  }

  /// <summary>Field number for the "StepCompleteNotification" field.</summary>
  public const int StepCompleteNotificationFieldNumber = 10;
  private string stepCompleteNotification_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string StepCompleteNotification {
    get { return stepCompleteNotification_; }
    set {
      stepCompleteNotification_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "NotCheckPopup" field.</summary>
  public const int NotCheckPopupFieldNumber = 11;
  private bool notCheckPopup_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool NotCheckPopup {
    get { return notCheckPopup_; }
    set {
      notCheckPopup_ = value;
    }
  }

  /// <summary>Field number for the "NeedGuideEnd" field.</summary>
  public const int NeedGuideEndFieldNumber = 12;
  private bool needGuideEnd_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool NeedGuideEnd {
    get { return needGuideEnd_; }
    set {
      needGuideEnd_ = value;
    }
  }

  /// <summary>Field number for the "ResourceName" field.</summary>
  public const int ResourceNameFieldNumber = 13;
  private string resourceName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ResourceName {
    get { return resourceName_; }
    set {
      resourceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "TextList" field.</summary>
  public const int TextListFieldNumber = 14;
  /// <summary>
  /// Tag 114 is field 14 shifted left by 3, plus wire type 2 (length-delimited), i.e. 14*8+2; each
  /// list entry is written as its own tagged, length-prefixed message.
  /// </summary>
  private static readonly pb::FieldCodec<global::GuideTextConfig> _repeated_textList_codec
      = pb::FieldCodec.ForMessage(114, global::GuideTextConfig.Parser);
  /// <summary>
  /// The field is readonly and the property has no setter, so callers change the list in place with
  /// Add, Clear or an indexer rather than replacing it.
  /// </summary>
  private readonly pbc::RepeatedField<global::GuideTextConfig> textList_ = new pbc::RepeatedField<global::GuideTextConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::GuideTextConfig> TextList {
    get { return textList_; }
  }

  /// <summary>Field number for the "HadAni" field.</summary>
  public const int HadAniFieldNumber = 15;
  private bool hadAni_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HadAni {
    get { return hadAni_; }
    set {
      hadAni_ = value;
    }
  }

  /// <summary>Field number for the "HideArrow" field.</summary>
  public const int HideArrowFieldNumber = 16;
  private bool hideArrow_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HideArrow {
    get { return hideArrow_; }
    set {
      hideArrow_ = value;
    }
  }

  /// <summary>Field number for the "ShowGuide" field.</summary>
  public const int ShowGuideFieldNumber = 17;
  private bool showGuide_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ShowGuide {
    get { return showGuide_; }
    set {
      showGuide_ = value;
    }
  }

  /// <summary>Field number for the "Time" field.</summary>
  public const int TimeFieldNumber = 18;
  /// <summary>
  /// A 32-bit float sent as wire type 5 (fixed 4 bytes), unlike the varint-encoded int and bools.
  /// </summary>
  private float time_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float Time {
    get { return time_; }
    set {
      time_ = value;
    }
  }

  /// <summary>Field number for the "HadBackground" field.</summary>
  public const int HadBackgroundFieldNumber = 19;
  private bool hadBackground_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HadBackground {
    get { return hadBackground_; }
    set {
      hadBackground_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The `as` cast yields null for any other type, and the typed overload then returns false.
    return Equals(other as GuideStepConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(GuideStepConfig other) {
    // Null is never equal, and the same reference is equal without comparing fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (InstanceName != other.InstanceName) return false;
    if (GuideDesc != other.GuideDesc) return false;
    if (StepCompleteByShowWindow != other.StepCompleteByShowWindow) return false;
    if (StepCompleteByHideWindow != other.StepCompleteByHideWindow) return false;
    if (TextType != other.TextType) return false;
    if (GesturesTypeString != other.GesturesTypeString) return false;
    if (HadGestures != other.HadGestures) return false;
    if (HadEffect != other.HadEffect) return false;
    if (StepCompleteNotification != other.StepCompleteNotification) return false;
    if (NotCheckPopup != other.NotCheckPopup) return false;
    if (NeedGuideEnd != other.NeedGuideEnd) return false;
    if (ResourceName != other.ResourceName) return false;
    // RepeatedField equality compares the count and then each element in order, so the same
    // entries in a different order are not equal.
    if(!textList_.Equals(other.textList_)) return false;
    if (HadAni != other.HadAni) return false;
    if (HideArrow != other.HideArrow) return false;
    if (ShowGuide != other.ShowGuide) return false;
    // Compares the float's bit patterns rather than using ==, so two NaN values with the same bits
    // count as equal here.
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Time, other.Time)) return false;
    if (HadBackground != other.HadBackground) return false;
    // The static object.Equals returns true when both sets are null and calls the set's own Equals
    // otherwise.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Each non-default field is XORed into a start value of 1; default fields are skipped,
    // matching Equals, where a default field equals another default field.
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (InstanceName.Length != 0) hash ^= InstanceName.GetHashCode();
    if (GuideDesc.Length != 0) hash ^= GuideDesc.GetHashCode();
    if (StepCompleteByShowWindow != false) hash ^= StepCompleteByShowWindow.GetHashCode();
    if (StepCompleteByHideWindow != false) hash ^= StepCompleteByHideWindow.GetHashCode();
    if (TextType.Length != 0) hash ^= TextType.GetHashCode();
    if (GesturesTypeString.Length != 0) hash ^= GesturesTypeString.GetHashCode();
    if (HadGestures != false) hash ^= HadGestures.GetHashCode();
    if (HadEffect != false) hash ^= HadEffect.GetHashCode();
    if (StepCompleteNotification.Length != 0) hash ^= StepCompleteNotification.GetHashCode();
    if (NotCheckPopup != false) hash ^= NotCheckPopup.GetHashCode();
    if (NeedGuideEnd != false) hash ^= NeedGuideEnd.GetHashCode();
    if (ResourceName.Length != 0) hash ^= ResourceName.GetHashCode();
    // The list hash is always mixed in, since an empty list hashes consistently on both sides.
    hash ^= textList_.GetHashCode();
    if (HadAni != false) hash ^= HadAni.GetHashCode();
    if (HideArrow != false) hash ^= HideArrow.GetHashCode();
    if (ShowGuide != false) hash ^= ShowGuide.GetHashCode();
    // Uses the same bitwise comparer as Equals, so values that Equals treats as equal give the
    // same hash.
    if (Time != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Time);
    if (HadBackground != false) hash ^= HadBackground.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces a JSON rendering of the message for logs and debugging, not a wire format.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes fields in field-number order; each one is a tag (field number shifted left 3, OR the
  /// wire type) followed by the value, and fields at their default are left out entirely.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      // Tag 8 is field 1 with wire type 0 (varint): 1*8+0.
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (InstanceName.Length != 0) {
      // Tag 18 is field 2 with wire type 2: 2*8+2; WriteString then writes a length prefix and the
      // UTF-8 bytes.
      output.WriteRawTag(18);
      output.WriteString(InstanceName);
    }
    if (GuideDesc.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(GuideDesc);
    }
    if (StepCompleteByShowWindow != false) {
      output.WriteRawTag(32);
      output.WriteBool(StepCompleteByShowWindow);
    }
    if (StepCompleteByHideWindow != false) {
      output.WriteRawTag(40);
      output.WriteBool(StepCompleteByHideWindow);
    }
    if (TextType.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(TextType);
    }
    if (GesturesTypeString.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(GesturesTypeString);
    }
    if (HadGestures != false) {
      output.WriteRawTag(64);
      output.WriteBool(HadGestures);
    }
    if (HadEffect != false) {
      output.WriteRawTag(72);
      output.WriteBool(HadEffect);
    }
    if (StepCompleteNotification.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(StepCompleteNotification);
    }
    if (NotCheckPopup != false) {
      output.WriteRawTag(88);
      output.WriteBool(NotCheckPopup);
    }
    if (NeedGuideEnd != false) {
      output.WriteRawTag(96);
      output.WriteBool(NeedGuideEnd);
    }
    if (ResourceName.Length != 0) {
      output.WriteRawTag(106);
      output.WriteString(ResourceName);
    }
    // Writes one tagged entry per element using the codec's tag 114; an empty list writes nothing.
    textList_.WriteTo(output, _repeated_textList_codec);
    if (HadAni != false) {
      output.WriteRawTag(120);
      output.WriteBool(HadAni);
    }
    if (HideArrow != false) {
      // Field 16 gives tag 16*8+0 = 128, which needs two varint bytes: 128 has its low seven bits
      // zero with the continue bit set, then 1 for the next seven bits.
      output.WriteRawTag(128, 1);
      output.WriteBool(HideArrow);
    }
    if (ShowGuide != false) {
      output.WriteRawTag(136, 1);
      output.WriteBool(ShowGuide);
    }
    if (Time != 0F) {
      // Tag 149 is field 18 with wire type 5 (fixed32): 18*8+5 = 149, sent as the two varint bytes
      // 149, 1, followed by four float bytes.
      output.WriteRawTag(149, 1);
      output.WriteFloat(Time);
    }
    if (HadBackground != false) {
      output.WriteRawTag(152, 1);
      output.WriteBool(HadBackground);
    }
    // Unknown fields go last, after every known field, whatever their original position in the
    // input.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must return exactly the bytes WriteTo emits for the same state; any field added to one method
  /// has to be added to the other with the same default test.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // One tag byte, since fields 1 to 15 have tags below 128, plus the varint size of the value;
      // a negative Id takes ten bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (InstanceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(InstanceName);
    }
    if (GuideDesc.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GuideDesc);
    }
    if (StepCompleteByShowWindow != false) {
      // One tag byte plus one byte for the bool value.
      size += 1 + 1;
    }
    if (StepCompleteByHideWindow != false) {
      size += 1 + 1;
    }
    if (TextType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(TextType);
    }
    if (GesturesTypeString.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GesturesTypeString);
    }
    if (HadGestures != false) {
      size += 1 + 1;
    }
    if (HadEffect != false) {
      size += 1 + 1;
    }
    if (StepCompleteNotification.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(StepCompleteNotification);
    }
    if (NotCheckPopup != false) {
      size += 1 + 1;
    }
    if (NeedGuideEnd != false) {
      size += 1 + 1;
    }
    if (ResourceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ResourceName);
    }
    // Covers the tag, length prefix and body of every list entry; this is zero for an empty list.
    size += textList_.CalculateSize(_repeated_textList_codec);
    if (HadAni != false) {
      size += 1 + 1;
    }
    if (HideArrow != false) {
      // Fields 16 and above have tags of 128 or more, so the tag takes two bytes; the bool takes
      // one.
      size += 2 + 1;
    }
    if (ShowGuide != false) {
      size += 2 + 1;
    }
    if (Time != 0F) {
      // Two tag bytes plus four fixed bytes for the float, giving 6.
      size += 2 + 4;
    }
    if (HadBackground != false) {
      size += 2 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Merges another message into this one using protobuf rules: scalars and strings are overwritten
  /// only when the source holds a non-default value, and lists are appended to.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(GuideStepConfig other) {
    // A null source is ignored rather than raising an error.
    if (other == null) {
      return;
    }
    // Because only non-default values are copied, a merge can never reset a field to 0, false or
    // ""; for example, merging a source with HadEffect false leaves a true HadEffect unchanged.
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.InstanceName.Length != 0) {
      InstanceName = other.InstanceName;
    }
    if (other.GuideDesc.Length != 0) {
      GuideDesc = other.GuideDesc;
    }
    if (other.StepCompleteByShowWindow != false) {
      StepCompleteByShowWindow = other.StepCompleteByShowWindow;
    }
    if (other.StepCompleteByHideWindow != false) {
      StepCompleteByHideWindow = other.StepCompleteByHideWindow;
    }
    if (other.TextType.Length != 0) {
      TextType = other.TextType;
    }
    if (other.GesturesTypeString.Length != 0) {
      GesturesTypeString = other.GesturesTypeString;
    }
    if (other.HadGestures != false) {
      HadGestures = other.HadGestures;
    }
    if (other.HadEffect != false) {
      HadEffect = other.HadEffect;
    }
    if (other.StepCompleteNotification.Length != 0) {
      StepCompleteNotification = other.StepCompleteNotification;
    }
    if (other.NotCheckPopup != false) {
      NotCheckPopup = other.NotCheckPopup;
    }
    if (other.NeedGuideEnd != false) {
      NeedGuideEnd = other.NeedGuideEnd;
    }
    if (other.ResourceName.Length != 0) {
      ResourceName = other.ResourceName;
    }
    // Appends the source's entries after the existing ones; nothing is replaced or removed, so
    // merging the same source twice doubles its entries.
    textList_.Add(other.textList_);
    if (other.HadAni != false) {
      HadAni = other.HadAni;
    }
    if (other.HideArrow != false) {
      HideArrow = other.HideArrow;
    }
    if (other.ShowGuide != false) {
      ShowGuide = other.ShowGuide;
    }
    if (other.Time != 0F) {
      Time = other.Time;
    }
    if (other.HadBackground != false) {
      HadBackground = other.HadBackground;
    }
    // Returns the combined set, or null when both sides have none.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until the input ends, setting the matching field for each; a field that appears
  /// more than once keeps the last value, and list entries accumulate.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unrecognised tags are read into the unknown-field set instead of being dropped, which
          // keeps them for WriteTo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // Tag 8 is field 1 as a varint, matching the tag WriteTo uses.
          Id = input.ReadInt32();
          break;
        }
        case 18: {
          InstanceName = input.ReadString();
          break;
        }
        case 26: {
          GuideDesc = input.ReadString();
          break;
        }
        case 32: {
          StepCompleteByShowWindow = input.ReadBool();
          break;
        }
        case 40: {
          StepCompleteByHideWindow = input.ReadBool();
          break;
        }
        case 50: {
          TextType = input.ReadString();
          break;
        }
        case 58: {
          GesturesTypeString = input.ReadString();
          break;
        }
        case 64: {
          HadGestures = input.ReadBool();
          break;
        }
        case 72: {
          HadEffect = input.ReadBool();
          break;
        }
        case 82: {
          StepCompleteNotification = input.ReadString();
          break;
        }
        case 88: {
          NotCheckPopup = input.ReadBool();
          break;
        }
        case 96: {
          NeedGuideEnd = input.ReadBool();
          break;
        }
        case 106: {
          ResourceName = input.ReadString();
          break;
        }
        case 114: {
          // Each occurrence of tag 114 adds one GuideTextConfig entry parsed from the
          // length-delimited bytes that follow.
          textList_.AddEntriesFrom(input, _repeated_textList_codec);
          break;
        }
        case 120: {
          HadAni = input.ReadBool();
          break;
        }
        // ReadTag decodes the two bytes 128, 1 back into the single tag value 128, so the case
        // uses the decoded number rather than the raw bytes.
        case 128: {
          HideArrow = input.ReadBool();
          break;
        }
        case 136: {
          ShowGuide = input.ReadBool();
          break;
        }
        // Tag 149 is field 18 with wire type 5, read as four fixed bytes into a float.
        case 149: {
          Time = input.ReadFloat();
          break;
        }
        case 152: {
          // Tag 152 is field 19 with wire type 0: 19*8+0 = 152.
          HadBackground = input.ReadBool();
          break;
        }
      }
    }
  }

}

/// <summary>
/// 条件数据类型别
/// </summary>
public sealed class GuideConditionConfig : pb::IMessage<GuideConditionConfig> {
  /// <summary>
  /// The parser for GuideConditionConfig, a message with a string Type (field 1) and a repeated
  /// string List (field 2); the summary above names it as a condition data category.
  /// </summary>
  private static readonly pb::MessageParser<GuideConditionConfig> _parser = new pb::MessageParser<GuideConditionConfig>(() => new GuideConditionConfig());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideConditionConfig() {
  }

  /// <summary>
  /// Copies Type by reference, since strings are immutable, and gives the copy its own List and
  /// unknown-field set.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideConditionConfig(GuideConditionConfig other) : this() {
    type_ = other.type_;
    list_ = other.list_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<GuideConditionConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2 selects this message's descriptor in the shared file descriptor, so message order
    // there must stay fixed.
    get { return global::GuideConfigReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideConditionConfig Clone() {
    return new GuideConditionConfig(this);
  }

  /// <summary>Field number for the "Type" field.</summary>
  public const int TypeFieldNumber = 1;
  private string type_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Type {
    get { return type_; }
    set {
      // Rejects null with ArgumentNullException, keeping Type non-null for the Length checks
      // below.
      type_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "List" field.</summary>
  public const int ListFieldNumber = 2;
  /// <summary>
  /// Tag 18 is field 2 with wire type 2; each string in the list is written as its own tag, length
  /// and bytes, not as one packed block.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_list_codec
      = pb::FieldCodec.ForString(18);
  /// <summary>
  /// Readonly with a getter only; callers edit the list in place.
  /// </summary>
  private readonly pbc::RepeatedField<string> list_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> List {
    get { return list_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as GuideConditionConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(GuideConditionConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Type != other.Type) return false;
    // Compares List element by element in order, using ordinal string equality.
    if(!list_.Equals(other.list_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // An empty Type contributes nothing, matching WriteTo, which also skips it.
    if (Type.Length != 0) hash ^= Type.GetHashCode();
    hash ^= list_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Type.Length != 0) {
      // Tag 10 is field 1 with wire type 2: 1*8+2.
      output.WriteRawTag(10);
      output.WriteString(Type);
    }
    // Writes one tag-18 entry per string; an empty string still produces an entry with length 0,
    // and an empty list writes nothing.
    list_.WriteTo(output, _repeated_list_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Type.Length != 0) {
      // One tag byte plus the length prefix and UTF-8 bytes of Type.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Type);
    }
    // Sums the tag, length and bytes of every list element, matching what WriteTo emits.
    size += list_.CalculateSize(_repeated_list_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(GuideConditionConfig other) {
    // A null source leaves this message unchanged.
    if (other == null) {
      return;
    }
    // An empty source Type does not overwrite a non-empty one here.
    if (other.Type.Length != 0) {
      Type = other.Type;
    }
    // Appends the source's strings after the existing ones, keeping duplicates.
    list_.Add(other.list_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Stops when ReadTag returns 0 at the end of the input.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unknown tags are kept so WriteTo can write them back.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // A repeated tag 10 leaves the last value read.
          Type = input.ReadString();
          break;
        }
        case 18: {
          // Each tag-18 occurrence appends one string, so entries keep the order they had on the
          // wire.
          list_.AddEntriesFrom(input, _repeated_list_codec);
          break;
        }
      }
    }
  }

}

#endregion

#endregion Designer generated code
