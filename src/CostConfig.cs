/*
 * Protobuf message holding an int Id (field 1) and a repeated list of ObjectKeyCount entries
 * (field 2). WriteTo, CalculateSize and MergeFrom(CodedInputStream) must stay in step on the same
 * tags: 8 for Id as a varint and 18 for each list entry as a length-delimited message. Tags the
 * parser does not know go into _unknownFields, which WriteTo writes back out, so they survive a
 * parse and write. Clone and the copy constructor copy the list and the unknown fields, so the
 * copy does not share them with the source.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class CostConfig : pb::IMessage<CostConfig> {
  public const int EmptyCostId = 1;
  private static readonly pb::MessageParser<CostConfig> _parser = new pb::MessageParser<CostConfig>(() => new CostConfig());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CostConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CostConfig(CostConfig other) : this() {
    id_ = other.id_;
    // The list is cloned so that adding to or removing from the copy does not change the source's
    // list.
    list_ = other.list_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<CostConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::CostConfigReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CostConfig Clone() {
    return new CostConfig(this);
  }

  /// <summary>
  /// Tag 18 is (field 2 &lt;&lt; 3) | wire type 2, meaning a length-delimited message.
  /// </summary>
  private static readonly pb::FieldCodec<global::ObjectKeyCount> _repeated_list_codec
      = pb::FieldCodec.ForMessage(18, global::ObjectKeyCount.Parser);
  private readonly pbc::RepeatedField<global::ObjectKeyCount> list_ = new pbc::RepeatedField<global::ObjectKeyCount>();
  /// <summary>
  /// Throws on an empty list, so callers need at least one entry.
  /// </summary>
  public ObjectKeyCount FirstCost { get { return List[0]; } }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "list" field.</summary>
  public const int ListFieldNumber = 2;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::ObjectKeyCount> List {
    get { return list_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as CostConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(CostConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if(!list_.Equals(other.list_)) return false;
    // Unknown fields count toward equality, so two messages with the same Id and list but
    // different unread data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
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
    // An Id of 0 is not written, so a stored 0 and a missing Id read back the same way.
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    list_.WriteTo(output, _repeated_list_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // One byte for tag 8 plus the varint length. For example, Id 300 takes 2 bytes, giving 3 in
      // all. A negative Id takes 10 varint bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    size += list_.CalculateSize(_repeated_list_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(CostConfig other) {
    if (other == null) {
      return;
    }
    // A zero Id in other leaves this Id unchanged. Lists are appended rather than replaced, so
    // merging lists of 2 and 3 entries gives 5.
    if (other.Id != 0) {
      Id = other.Id;
    }
    list_.Add(other.list_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unmatched tags are kept rather than dropped, so WriteTo can emit them again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 18: {
          // Each occurrence of tag 18 appends one entry, so entries accumulate across the stream.
          list_.AddEntriesFrom(input, _repeated_list_codec);
          break;
        }
      }
    }
  }

}

#endregion
