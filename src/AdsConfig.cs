/*
 * Defines four protobuf messages for ad settings and the one file descriptor they share.
 * AdsConfigRoot holds an optional AdsInitData and an optional AdsConfig, and AdsConfig holds a
 * list of AdsPropertyConfig entries beside five int32 settings. Parsing enters through
 * MergeFrom(CodedInputStream), which dispatches on wire tags and descends into nested messages
 * with ReadMessage. Serializing goes through CalculateSize and WriteTo, which must agree on which
 * fields are emitted. Every int32 field follows proto3 rules: zero is never written and never
 * overwrites a value on merge, and each message's Descriptor indexes into the descriptor that
 * AdsConfigReflection builds once.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
/// <summary>Holder for reflection information generated from AdsConfig.proto</summary>
public static class AdsConfigReflection {

  #region Descriptor
  /// <summary>File descriptor for AdsConfig.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    // The static constructor has already set this field before any static member of the class is
    // first used, so callers never see it null.
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Decodes the embedded base64 descriptor bytes and binds them to the four message classes. The
  /// entries below are in the order AdsInitData, AdsPropertyConfig, AdsConfig, AdsConfigRoot,
  /// matching the MessageTypes indexes 0 to 3 that each class's Descriptor property reads.
  /// Reordering either side would pair a class with the wrong descriptor.
  /// </summary>
  static AdsConfigReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cg9BZHNDb25maWcucHJvdG8iOwoLQWRzSW5pdERhdGESEwoLYnV5Rm9vZFRp",
          "bWUYASABKAUSFwoPdXBncmFkZUZvb2RUaW1lGAIgASgFInIKEUFkc1Byb3Bl",
          "cnR5Q29uZmlnEhcKD2xpbWl0QWRCdXlMZXZlbBgBIAEoBRIWCg5saW1pdERp",
          "ZmZMZXZlbBgCIAEoBRIVCg11cGdyYWRlTGV2ZWwxGAMgASgFEhUKDXVwZ3Jh",
          "ZGVMZXZlbDIYBCABKAUitgEKCUFkc0NvbmZpZxIYChBidXlGb29kTGltaXRU",
          "aW1lGAEgASgFEhwKFHVwZ3JhZGVGb29kTGltaXRUaW1lGAIgASgFEhkKEWxp",
          "bWl0R2VtQnV5TGV2ZWwxGAMgASgFEhkKEWxpbWl0R2VtQnV5TGV2ZWwyGAQg",
          "ASgFEhUKDXVwZ3JhZGVDb3N0SWQYBSABKAUSJAoIcHJvcGVydHkYBiADKAsy",
          "Ei5BZHNQcm9wZXJ0eUNvbmZpZyJLCg1BZHNDb25maWdSb290Eh4KCGluaXRE",
          "YXRhGAEgASgLMgwuQWRzSW5pdERhdGESGgoGY29uZmlnGAIgASgLMgouQWRz",
          "Q29uZmlnYgZwcm90bzM="));
    // The empty dependency array means the descriptor imports no other proto file. Each name array
    // lists the C# property names in field-number order. The three trailing nulls mean no oneofs,
    // nested enums or nested types, and the outer null means no file-level enums.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::AdsInitData), global::AdsInitData.Parser, new[]{ "BuyFoodTime", "UpgradeFoodTime" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::AdsPropertyConfig), global::AdsPropertyConfig.Parser, new[]{ "LimitAdBuyLevel", "LimitDiffLevel", "UpgradeLevel1", "UpgradeLevel2" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::AdsConfig), global::AdsConfig.Parser, new[]{ "BuyFoodLimitTime", "UpgradeFoodLimitTime", "LimitGemBuyLevel1", "LimitGemBuyLevel2", "UpgradeCostId", "Property" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::AdsConfigRoot), global::AdsConfigRoot.Parser, new[]{ "InitData", "Config" }, null, null, null)
        }));
  }
  #endregion

}
#region Messages

/// <summary>
/// 视频作为报销获取奖励的数据描述
/// [PropertyDescription("表格序号表")]
/// </summary>
public sealed partial class AdsInitData : pb::IMessage<AdsInitData>
{
  /// <summary>
  /// A single parser shared by all callers; its factory returns a new AdsInitData for every parse,
  /// so parsed results never share an instance.
  /// </summary>
  private static readonly pb::MessageParser<AdsInitData> _parser = new pb::MessageParser<AdsInitData>(() => new AdsInitData());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AdsInitData> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 is this message, the first type registered in AdsConfigReflection.
    get { return global::AdsConfigReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsInitData() {
    // OnConstruction is a partial hook that another part of the class may implement. The copy
    // constructor also reaches it through this().
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsInitData(AdsInitData other) : this() {
    // Both fields are plain ints, so after these two assignments the copy holds all the state and
    // shares nothing with the source.
    buyFoodTime_ = other.buyFoodTime_;
    upgradeFoodTime_ = other.upgradeFoodTime_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsInitData Clone() {
    return new AdsInitData(this);
  }

  /// <summary>Field number for the "buyFoodTime" field.</summary>
  public const int BuyFoodTimeFieldNumber = 1;
  /// <summary>
  /// Zero doubles as unset: WriteTo, CalculateSize, MergeFrom and GetHashCode all skip a zero
  /// value, so a field set to 0 and a field never set behave the same.
  /// </summary>
  private int buyFoodTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BuyFoodTime {
    get { return buyFoodTime_; }
    set {
      buyFoodTime_ = value;
    }
  }

  /// <summary>Field number for the "upgradeFoodTime" field.</summary>
  public const int UpgradeFoodTimeFieldNumber = 2;
  private int upgradeFoodTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UpgradeFoodTime {
    get { return upgradeFoodTime_; }
    set {
      upgradeFoodTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as-cast turns null or any object of another type into null, and the typed overload then
    // answers false.
    return Equals(other as AdsInitData);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AdsInitData other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // Same reference is equal at once; otherwise the fields are compared by value, so two separate
    // instances holding the same numbers are equal.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (BuyFoodTime != other.BuyFoodTime) return false;
    if (UpgradeFoodTime != other.UpgradeFoodTime) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each non-zero field, using int.GetHashCode, which returns the value
    // itself. For example, BuyFoodTime 3 and UpgradeFoodTime 0 give 1 ^ 3 = 2, and an instance
    // with both fields at zero hashes to 1.
    int hash = 1;
    if (BuyFoodTime != 0) hash ^= BuyFoodTime.GetHashCode();
    if (UpgradeFoodTime != 0) hash ^= UpgradeFoodTime.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text for logs and debugging through JsonFormatter; this is not the binary wire
    // format that WriteTo produces.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 8 is field 1 with wire type 0 (varint), that is (1 << 3) | 0. A zero value is omitted,
    // and proto3 readers treat the missing field as 0.
    if (BuyFoodTime != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(BuyFoodTime);
    }
    if (UpgradeFoodTime != 0) {
      // Tag 16 is (2 << 3) | 0: field 2 as a varint.
      output.WriteRawTag(16);
      output.WriteInt32(UpgradeFoodTime);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must mirror WriteTo field for field. Each non-zero field costs one tag byte, because tags
    // below 128 fit in a single varint byte, plus the varint length of its value. For example,
    // BuyFoodTime 300 needs two varint bytes, so that field adds 3. A negative int32 is always
    // encoded as ten bytes, so it adds 11.
    int size = 0;
    if (BuyFoodTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuyFoodTime);
    }
    if (UpgradeFoodTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UpgradeFoodTime);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AdsInitData other) {
    // A null source is a no-op, not an error.
    if (other == null) {
      return;
    }
    // Only non-zero source values overwrite. A source field of 0 leaves this instance's value in
    // place, so a merge can never reset a field to zero.
    if (other.BuyFoodTime != 0) {
      BuyFoodTime = other.BuyFoodTime;
    }
    if (other.UpgradeFoodTime != 0) {
      UpgradeFoodTime = other.UpgradeFoodTime;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, or at the limit of the enclosing length-delimited
    // message when this is a nested read; that ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    // The low three bits of a tag hold the wire type, and wire type 4 marks the end of a group.
    if ((tag & 7) == 4) {
      // Abort on any end group tag.
      return;
    }
    switch(tag) {
        default:
          // Any tag not listed below, including fields this type does not declare, is skipped, and
          // its data is not kept on the object.
          input.SkipLastField();
          break;
        case 8: {
          // If the same tag appears twice, the later value overwrites the earlier one, so the last
          // occurrence in the stream wins.
          BuyFoodTime = input.ReadInt32();
          break;
        }
        case 16: {
          UpgradeFoodTime = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// 广告显示属性
/// [PropertyDescription("表格序号表")]
/// </summary>
public sealed partial class AdsPropertyConfig : pb::IMessage<AdsPropertyConfig>
{
  /// <summary>
  /// This is also the parser that AdsConfig's repeated-field codec uses to build each entry of its
  /// Property list.
  /// </summary>
  private static readonly pb::MessageParser<AdsPropertyConfig> _parser = new pb::MessageParser<AdsPropertyConfig>(() => new AdsPropertyConfig());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AdsPropertyConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 is the second type registered in AdsConfigReflection.
    get { return global::AdsConfigReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsPropertyConfig() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsPropertyConfig(AdsPropertyConfig other) : this() {
    // Four int copies; the new instance is fully independent of the source.
    limitAdBuyLevel_ = other.limitAdBuyLevel_;
    limitDiffLevel_ = other.limitDiffLevel_;
    upgradeLevel1_ = other.upgradeLevel1_;
    upgradeLevel2_ = other.upgradeLevel2_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsPropertyConfig Clone() {
    return new AdsPropertyConfig(this);
  }

  /// <summary>Field number for the "limitAdBuyLevel" field.</summary>
  public const int LimitAdBuyLevelFieldNumber = 1;
  /// <summary>
  /// As with every int field in this message, zero means absent, both on the wire and during
  /// merges.
  /// </summary>
  private int limitAdBuyLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int LimitAdBuyLevel {
    get { return limitAdBuyLevel_; }
    set {
      limitAdBuyLevel_ = value;
    }
  }

  /// <summary>Field number for the "limitDiffLevel" field.</summary>
  public const int LimitDiffLevelFieldNumber = 2;
  private int limitDiffLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int LimitDiffLevel {
    get { return limitDiffLevel_; }
    set {
      limitDiffLevel_ = value;
    }
  }

  /// <summary>Field number for the "upgradeLevel1" field.</summary>
  public const int UpgradeLevel1FieldNumber = 3;
  private int upgradeLevel1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UpgradeLevel1 {
    get { return upgradeLevel1_; }
    set {
      upgradeLevel1_ = value;
    }
  }

  /// <summary>Field number for the "upgradeLevel2" field.</summary>
  public const int UpgradeLevel2FieldNumber = 4;
  private int upgradeLevel2_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UpgradeLevel2 {
    get { return upgradeLevel2_; }
    set {
      upgradeLevel2_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AdsPropertyConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AdsPropertyConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Checks all four fields in declaration order and returns false at the first mismatch.
    if (LimitAdBuyLevel != other.LimitAdBuyLevel) return false;
    if (LimitDiffLevel != other.LimitDiffLevel) return false;
    if (UpgradeLevel1 != other.UpgradeLevel1) return false;
    if (UpgradeLevel2 != other.UpgradeLevel2) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Example: LimitAdBuyLevel 2, UpgradeLevel1 4 and the other two fields at zero give 1 ^ 2 ^ 4
    // = 7. Fields with equal values can cancel out under XOR, which only causes collisions, never
    // a wrong Equals result.
    int hash = 1;
    if (LimitAdBuyLevel != 0) hash ^= LimitAdBuyLevel.GetHashCode();
    if (LimitDiffLevel != 0) hash ^= LimitDiffLevel.GetHashCode();
    if (UpgradeLevel1 != 0) hash ^= UpgradeLevel1.GetHashCode();
    if (UpgradeLevel2 != 0) hash ^= UpgradeLevel2.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Writes fields in field-number order with tags 8, 16, 24 and 32, which are field numbers 1 to
    // 4 shifted left by three with varint wire type 0.
    if (LimitAdBuyLevel != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(LimitAdBuyLevel);
    }
    if (LimitDiffLevel != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(LimitDiffLevel);
    }
    if (UpgradeLevel1 != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(UpgradeLevel1);
    }
    if (UpgradeLevel2 != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(UpgradeLevel2);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Each non-zero field adds one tag byte plus its varint size. With all four fields set to
    // values from 1 to 127, the total is 4 × (1 + 1) = 8 bytes.
    int size = 0;
    if (LimitAdBuyLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LimitAdBuyLevel);
    }
    if (LimitDiffLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LimitDiffLevel);
    }
    if (UpgradeLevel1 != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UpgradeLevel1);
    }
    if (UpgradeLevel2 != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UpgradeLevel2);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AdsPropertyConfig other) {
    if (other == null) {
      return;
    }
    // Each field is merged on its own: a zero in the source leaves only that target field
    // untouched.
    if (other.LimitAdBuyLevel != 0) {
      LimitAdBuyLevel = other.LimitAdBuyLevel;
    }
    if (other.LimitDiffLevel != 0) {
      LimitDiffLevel = other.LimitDiffLevel;
    }
    if (other.UpgradeLevel1 != 0) {
      UpgradeLevel1 = other.UpgradeLevel1;
    }
    if (other.UpgradeLevel2 != 0) {
      UpgradeLevel2 = other.UpgradeLevel2;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    if ((tag & 7) == 4) {
      // Abort on any end group tag.
      return;
    }
    // Tags 24 and 32 carry fields 3 and 4. Since dispatch is by tag value, fields may arrive in
    // any order.
    switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          LimitAdBuyLevel = input.ReadInt32();
          break;
        }
        case 16: {
          LimitDiffLevel = input.ReadInt32();
          break;
        }
        case 24: {
          UpgradeLevel1 = input.ReadInt32();
          break;
        }
        case 32: {
          UpgradeLevel2 = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// 广告转化化视频功能的configure
/// [PropertyDescription("键值配置表")]
/// </summary>
public sealed partial class AdsConfig : pb::IMessage<AdsConfig>
{
  /// <summary>
  /// Shared parser; AdsConfigRoot's ReadMessage path fills an existing instance instead of calling
  /// it.
  /// </summary>
  private static readonly pb::MessageParser<AdsConfig> _parser = new pb::MessageParser<AdsConfig>(() => new AdsConfig());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AdsConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2 is the third type registered in AdsConfigReflection.
    get { return global::AdsConfigReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsConfig() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsConfig(AdsConfig other) : this() {
    // The five ints are copied directly. The property list is cloned into a new RepeatedField, so
    // adding or removing entries on the copy does not change the source's list.
    buyFoodLimitTime_ = other.buyFoodLimitTime_;
    upgradeFoodLimitTime_ = other.upgradeFoodLimitTime_;
    limitGemBuyLevel1_ = other.limitGemBuyLevel1_;
    limitGemBuyLevel2_ = other.limitGemBuyLevel2_;
    upgradeCostId_ = other.upgradeCostId_;
    property_ = other.property_.Clone();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsConfig Clone() {
    return new AdsConfig(this);
  }

  /// <summary>Field number for the "buyFoodLimitTime" field.</summary>
  public const int BuyFoodLimitTimeFieldNumber = 1;
  private int buyFoodLimitTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BuyFoodLimitTime {
    get { return buyFoodLimitTime_; }
    set {
      buyFoodLimitTime_ = value;
    }
  }

  /// <summary>Field number for the "upgradeFoodLimitTime" field.</summary>
  public const int UpgradeFoodLimitTimeFieldNumber = 2;
  private int upgradeFoodLimitTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UpgradeFoodLimitTime {
    get { return upgradeFoodLimitTime_; }
    set {
      upgradeFoodLimitTime_ = value;
    }
  }

  /// <summary>Field number for the "limitGemBuyLevel1" field.</summary>
  public const int LimitGemBuyLevel1FieldNumber = 3;
  private int limitGemBuyLevel1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int LimitGemBuyLevel1 {
    get { return limitGemBuyLevel1_; }
    set {
      limitGemBuyLevel1_ = value;
    }
  }

  /// <summary>Field number for the "limitGemBuyLevel2" field.</summary>
  public const int LimitGemBuyLevel2FieldNumber = 4;
  private int limitGemBuyLevel2_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int LimitGemBuyLevel2 {
    get { return limitGemBuyLevel2_; }
    set {
      limitGemBuyLevel2_ = value;
    }
  }

  /// <summary>Field number for the "upgradeCostId" field.</summary>
  public const int UpgradeCostIdFieldNumber = 5;
  private int upgradeCostId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UpgradeCostId {
    get { return upgradeCostId_; }
    set {
      upgradeCostId_ = value;
    }
  }

  /// <summary>Field number for the "property" field.</summary>
  public const int PropertyFieldNumber = 6;
  /// <summary>
  /// Codec for field 6. Tag 50 is (6 &lt;&lt; 3) | 2, where wire type 2 means length-delimited, and
  /// each element is parsed with AdsPropertyConfig.Parser. WriteTo, CalculateSize and the stream
  /// MergeFrom all use this one codec, so the tag stays consistent across them.
  /// </summary>
  private static readonly pb::FieldCodec<global::AdsPropertyConfig> _repeated_property_codec
      = pb::FieldCodec.ForMessage(50, global::AdsPropertyConfig.Parser);
  /// <summary>
  /// Readonly: the list object is never replaced and starts empty rather than null, so callers
  /// change it in place through Property.
  /// </summary>
  private readonly pbc::RepeatedField<global::AdsPropertyConfig> property_ = new pbc::RepeatedField<global::AdsPropertyConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::AdsPropertyConfig> Property {
    get { return property_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AdsConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AdsConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (BuyFoodLimitTime != other.BuyFoodLimitTime) return false;
    if (UpgradeFoodLimitTime != other.UpgradeFoodLimitTime) return false;
    if (LimitGemBuyLevel1 != other.LimitGemBuyLevel1) return false;
    if (LimitGemBuyLevel2 != other.LimitGemBuyLevel2) return false;
    if (UpgradeCostId != other.UpgradeCostId) return false;
    // RepeatedField equality compares the counts and then each element in order using
    // AdsPropertyConfig.Equals, so the same entries in a different order are not equal.
    if(!property_.Equals(other.property_)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (BuyFoodLimitTime != 0) hash ^= BuyFoodLimitTime.GetHashCode();
    if (UpgradeFoodLimitTime != 0) hash ^= UpgradeFoodLimitTime.GetHashCode();
    if (LimitGemBuyLevel1 != 0) hash ^= LimitGemBuyLevel1.GetHashCode();
    if (LimitGemBuyLevel2 != 0) hash ^= LimitGemBuyLevel2.GetHashCode();
    if (UpgradeCostId != 0) hash ^= UpgradeCostId.GetHashCode();
    // The list's hash is always mixed in, even for an empty list, unlike the int fields, which are
    // skipped at zero.
    hash ^= property_.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Scalar fields 1 to 5 use tags 8 to 40 in steps of 8, and each one is omitted when it is
    // zero.
    if (BuyFoodLimitTime != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(BuyFoodLimitTime);
    }
    if (UpgradeFoodLimitTime != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(UpgradeFoodLimitTime);
    }
    if (LimitGemBuyLevel1 != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(LimitGemBuyLevel1);
    }
    if (LimitGemBuyLevel2 != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(LimitGemBuyLevel2);
    }
    if (UpgradeCostId != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(UpgradeCostId);
    }
    // Writes one length-prefixed record with tag 50 for each list entry; an empty list writes
    // nothing.
    property_.WriteTo(output, _repeated_property_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (BuyFoodLimitTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuyFoodLimitTime);
    }
    if (UpgradeFoodLimitTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UpgradeFoodLimitTime);
    }
    if (LimitGemBuyLevel1 != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LimitGemBuyLevel1);
    }
    if (LimitGemBuyLevel2 != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LimitGemBuyLevel2);
    }
    if (UpgradeCostId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UpgradeCostId);
    }
    // For each entry, adds the tag byte, the length prefix and that entry's own CalculateSize.
    size += property_.CalculateSize(_repeated_property_codec);
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AdsConfig other) {
    if (other == null) {
      return;
    }
    if (other.BuyFoodLimitTime != 0) {
      BuyFoodLimitTime = other.BuyFoodLimitTime;
    }
    if (other.UpgradeFoodLimitTime != 0) {
      UpgradeFoodLimitTime = other.UpgradeFoodLimitTime;
    }
    if (other.LimitGemBuyLevel1 != 0) {
      LimitGemBuyLevel1 = other.LimitGemBuyLevel1;
    }
    if (other.LimitGemBuyLevel2 != 0) {
      LimitGemBuyLevel2 = other.LimitGemBuyLevel2;
    }
    if (other.UpgradeCostId != 0) {
      UpgradeCostId = other.UpgradeCostId;
    }
    // Appends the source's entries after the existing ones instead of replacing them. Merging the
    // same source twice therefore leaves each of its entries in the list twice.
    property_.Add(other.property_);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    if ((tag & 7) == 4) {
      // Abort on any end group tag.
      return;
    }
    switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          BuyFoodLimitTime = input.ReadInt32();
          break;
        }
        case 16: {
          UpgradeFoodLimitTime = input.ReadInt32();
          break;
        }
        case 24: {
          LimitGemBuyLevel1 = input.ReadInt32();
          break;
        }
        case 32: {
          LimitGemBuyLevel2 = input.ReadInt32();
          break;
        }
        case 40: {
          UpgradeCostId = input.ReadInt32();
          break;
        }
        case 50: {
          // Each record with tag 50 becomes one new entry at the end of the list; the list grows
          // across records and is never cleared here.
          property_.AddEntriesFrom(input, _repeated_property_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// 根
/// </summary>
public sealed partial class AdsConfigRoot : pb::IMessage<AdsConfigRoot>
{
  private static readonly pb::MessageParser<AdsConfigRoot> _parser = new pb::MessageParser<AdsConfigRoot>(() => new AdsConfigRoot());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AdsConfigRoot> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 3 is the last type registered in AdsConfigReflection.
    get { return global::AdsConfigReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsConfigRoot() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsConfigRoot(AdsConfigRoot other) : this() {
    // Nested messages are cloned when present and stay null when absent, so the copy never holds
    // the same nested instance as the source.
    initData_ = other.initData_ != null ? other.initData_.Clone() : null;
    config_ = other.config_ != null ? other.config_.Clone() : null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdsConfigRoot Clone() {
    return new AdsConfigRoot(this);
  }

  /// <summary>Field number for the "initData" field.</summary>
  public const int InitDataFieldNumber = 1;
  /// <summary>
  /// Null means the field is absent; message fields have no zero default. WriteTo, CalculateSize
  /// and GetHashCode test for null instead of zero.
  /// </summary>
  private global::AdsInitData initData_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::AdsInitData InitData {
    get { return initData_; }
    set {
      // The assigned instance is stored as is, not copied, and assigning null clears the field.
      initData_ = value;
    }
  }

  /// <summary>Field number for the "config" field.</summary>
  public const int ConfigFieldNumber = 2;
  private global::AdsConfig config_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::AdsConfig Config {
    get { return config_; }
    set {
      config_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AdsConfigRoot);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AdsConfigRoot other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles null on either side: two nulls are equal, one null is not equal, and
    // otherwise AdsInitData.Equals compares the field values.
    if (!object.Equals(InitData, other.InitData)) return false;
    if (!object.Equals(Config, other.Config)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // An absent nested message adds nothing to the hash, while a present one with all fields zero
    // still XORs in its own hash of 1.
    if (initData_ != null) hash ^= InitData.GetHashCode();
    if (config_ != null) hash ^= Config.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (initData_ != null) {
      // Tag 10 is field 1 with wire type 2. WriteMessage writes the nested message's size as a
      // varint prefix and then its fields.
      output.WriteRawTag(10);
      output.WriteMessage(InitData);
    }
    if (config_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Config);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (initData_ != null) {
      // ComputeMessageSize counts the length prefix plus the nested content; the extra 1 is the
      // tag byte. An empty AdsInitData still costs 2 bytes: the tag and a zero-length prefix.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitData);
    }
    if (config_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Config);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AdsConfigRoot other) {
    if (other == null) {
      return;
    }
    // A present source field is merged into this root's nested message, which is created empty if
    // needed. Fields the source leaves at zero therefore keep this root's values instead of being
    // wiped.
    if (other.initData_ != null) {
      if (initData_ == null) {
        initData_ = new global::AdsInitData();
      }
      InitData.MergeFrom(other.InitData);
    }
    if (other.config_ != null) {
      if (config_ == null) {
        config_ = new global::AdsConfig();
      }
      Config.MergeFrom(other.Config);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    if ((tag & 7) == 4) {
      // Abort on any end group tag.
      return;
    }
    switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          // The nested instance is created only if it is absent, so a second occurrence of tag 10
          // merges into the first one instead of replacing it.
          if (initData_ == null) {
            initData_ = new global::AdsInitData();
          }
          // ReadMessage reads the length prefix, limits the stream to that many bytes and runs the
          // nested MergeFrom, whose loop ends at that limit.
          input.ReadMessage(initData_);
          break;
        }
        case 18: {
          if (config_ == null) {
            config_ = new global::AdsConfig();
          }
          input.ReadMessage(config_);
          break;
        }
      }
    }
  }

}

#endregion
#endregion Designer generated code
