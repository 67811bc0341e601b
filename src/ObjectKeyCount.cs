/*
 * Defines two Protocol Buffers message types built on Google.Protobuf: ObjectKeyCount, a key with
 * a double count, and ObjectConfig, a ten-field object definition. Both follow the proto3 pattern,
 * so a field at its default (empty string, zero, false) is left out of WriteTo, CalculateSize,
 * GetHashCode and MergeFrom. Any tag the read switch does not know is kept in _unknownFields and
 * written back out. ObjectKeyCount can also be built from a dictionary and looks up its
 * ObjectConfig by key, while ObjectConfig lazily resolves its two URLs and its resource instance
 * and caches them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

public sealed class ObjectKeyCount : IMessage<ObjectKeyCount> {
    /// <summary>
    /// One shared instance with key resourceDollar and count 0; Key and Count have public setters,
    /// so a change to it is seen by every user of this field.
    /// </summary>
    public static readonly ObjectKeyCount ZeroDollar = new ObjectKeyCount("resourceDollar", 0);

    /// <summary>
    /// Parser factory that starts each parse from an empty message; the static Parser property
    /// hands it out.
    /// </summary>
    private static readonly MessageParser<ObjectKeyCount> _parser = new MessageParser<ObjectKeyCount>(() => new ObjectKeyCount());

    /// <summary>
    /// Holds fields read by MergeFrom(CodedInputStream) whose tags are not 10 or 17; it stays null
    /// until one is seen, and WriteTo appends it after the known fields.
    /// </summary>
    private UnknownFieldSet _unknownFields;

    /// <summary>
    /// Wire tags below are the field number shifted left three bits plus the wire type, so Key
    /// (field 1, length-delimited type 2) is 10 and Count (field 2, 64-bit type 1) is 17.
    /// </summary>
    public const int KeyFieldNumber = 1;
    public const int CountFieldNumber = 2;

    private string key_ = string.Empty;
    private double count_;

    public ObjectKeyCount(System.Collections.Generic.Dictionary<string, object> dict) {
        Key = DictionaryConvert.stringValue(dict, "key");
        Count = ObjectConvert.toDouble(DictionaryConvert.objectValue(dict, "count"));
    }
    public ObjectKeyCount(string key, double count) {
        Key = key;
        Count = count;
    }

    [DebuggerNonUserCode]
    public ObjectKeyCount() {
    }

    /// <summary>
    /// Used by Clone: strings are immutable, so sharing them is enough, and the unknown-field set
    /// is cloned so the two messages never share it.
    /// </summary>
    [DebuggerNonUserCode]
    public ObjectKeyCount(ObjectKeyCount other) : this() {
        key_ = other.key_;
        count_ = other.count_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// The cast truncates toward zero, e.g. 2.9 gives 2 and -1.5 gives -1.
    /// </summary>
    public int IntCount {
        get {
            return (int)Count;
        }
    }

    /// <summary>
    /// Sets both fields through their setters, so a null key throws here as it does in the
    /// constructors.
    /// </summary>
    public void RealodData(string key, double count) {
        Key = key;
        Count = count;
    }

    /// <summary>
    /// Looked up through ObjectDataHandler with the current Key on every access; nothing is cached
    /// here.
    /// </summary>
    public ObjectConfig ObjectConfig {
        get { return ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(Key); }
    }

    [DebuggerNonUserCode]
    public static MessageParser<ObjectKeyCount> Parser {
        get { return _parser; }
    }

    /// <summary>
    /// Index 0 is this message's position in the ObjectConfigReflection file descriptor and
    /// ObjectConfig uses index 1, so the order must match the schema.
    /// </summary>
    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor {
        get { return ObjectConfigReflection.Descriptor.MessageTypes[0]; }
    }

    [DebuggerNonUserCode]
    MessageDescriptor IMessage.Descriptor {
        get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public ObjectKeyCount Clone() {
        return new ObjectKeyCount(this);
    }

    /// <summary>
    /// CheckNotNull throws ArgumentNullException on null, so Key is never null and the Key.Length
    /// checks elsewhere can rely on that.
    /// </summary>
    [DebuggerNonUserCode]
    public string Key {
        get { return key_; }
        set { key_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public double Count {
        get { return count_; }
        set { count_ = value; }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
        return Equals(other as ObjectKeyCount);
    }

    /// <summary>
    /// Count is compared bit for bit, so NaN equals NaN and 0.0 differs from -0.0, unlike the ==
    /// operator.
    /// </summary>
    [DebuggerNonUserCode]
    public bool Equals(ObjectKeyCount other) {
        if (ReferenceEquals(other, null)) return false;
        if (ReferenceEquals(other, this)) return true;
        if (Key != other.Key) return false;
        if (!ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Count, other.Count)) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// XORs the hashes of non-default fields into a start value of 1; a field at its default adds
    /// nothing, so equal messages hash alike.
    /// </summary>
    [DebuggerNonUserCode]
    public override int GetHashCode() {
        int hash = 1;
        if (Key.Length != 0) hash ^= Key.GetHashCode();
        if (Count != 0D) hash ^= ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Count);
        if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
        return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes Key, then Count, then the kept unknown fields, skipping defaults; e.g. key gold with
    /// count 5 becomes tag 10, length 4, the four bytes, then tag 17 and the eight little-endian
    /// bytes of 5.0.
    /// </summary>
    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output) {
        if (Key.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Key);
        }
        if (Count != 0D) {
            output.WriteRawTag(17);
            output.WriteDouble(Count);
        }
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
        int size = 0;
        if (Key.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Key);
        // A double always takes 8 bytes on the wire, plus 1 byte for tag 17.
        if (Count != 0D) size += 1 + 8;
        if (_unknownFields != null) size += _unknownFields.CalculateSize();
        return size;
    }

    /// <summary>
    /// Only non-default fields of other overwrite this one, so merging can never clear a field:
    /// merging an empty key with count 3 into key a, count 1 gives key a, count 3. A null other is
    /// ignored.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(ObjectKeyCount other) {
        if (other == null) return;
        if (other.Key.Length != 0) Key = other.Key;
        if (other.Count != 0D) Count = other.Count;
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads until ReadTag returns 0 at end of input; a repeated tag overwrites the earlier value,
    /// and a Count sent with another wire type has a different tag and lands in _unknownFields.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
            switch (tag) {
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 10:
                    Key = input.ReadString();
                    break;
                case 17:
                    Count = input.ReadDouble();
                    break;
            }
        }
    }
}

/// <summary>
/// Ten-field object definition plus three caches that are not serialized, filled by FullUrl,
/// FullShowUrl and Inst.
/// </summary>
public sealed class ObjectConfig : IMessage<ObjectConfig>
{
    private static readonly MessageParser<ObjectConfig> _parser = new MessageParser<ObjectConfig>(() => new ObjectConfig());

    private UnknownFieldSet _unknownFields;

    /// <summary>
    /// Wire tags follow the same shift-plus-type rule: strings use type 2 (Key 10, Type 18, Title
    /// 50, Desc 58, Tips 66, Url 74, ShowUrl 82) and the varint fields use type 0 (Fid 24, Salable
    /// 32, RewardId 40).
    /// </summary>
    public const int KeyFieldNumber = 1;
    public const int TypeFieldNumber = 2;
    public const int FidFieldNumber = 3;
    public const int SalableFieldNumber = 4;
    public const int RewardIdFieldNumber = 5;
    public const int TitleFieldNumber = 6;
    public const int DescFieldNumber = 7;
    public const int TipsFieldNumber = 8;
    public const int UrlFieldNumber = 9;
    public const int ShowUrlFieldNumber = 10;

    private string key_ = string.Empty;
    private string type_ = string.Empty;
    private int fid_;
    private bool salable_;
    private int rewardId_;
    private string title_ = string.Empty;
    private string desc_ = string.Empty;
    private string tips_ = string.Empty;
    private string url_ = string.Empty;
    private string showUrl_ = string.Empty;

    [DebuggerNonUserCode]
    public ObjectConfig()
    {
    }

    /// <summary>
    /// Copies only the schema fields and the unknown fields; _fullUrl, _fullShowUrl and _inst start
    /// empty in the copy and are rebuilt on first access.
    /// </summary>
    [DebuggerNonUserCode]
    public ObjectConfig(ObjectConfig other) : this()
    {
        key_ = other.key_;
        type_ = other.type_;
        fid_ = other.fid_;
        salable_ = other.salable_;
        rewardId_ = other.rewardId_;
        title_ = other.title_;
        desc_ = other.desc_;
        tips_ = other.tips_;
        url_ = other.url_;
        showUrl_ = other.showUrl_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    string _fullUrl;
    /// <summary>
    /// Resolves Url once and caches it: values starting with CacheUtils.URL_PREFIX go through
    /// FairyGUI's NormalizeURL, others through FileUtils.GetFullPath. An empty Url returns null,
    /// and once a value is cached, later changes to Url, including through MergeFrom, do not change
    /// it.
    /// </summary>
    public string FullUrl
    {
        get
        {
            if (string.IsNullOrEmpty(_fullUrl) && !string.IsNullOrEmpty(Url))
            {
                // Ordinal comparison makes the prefix test exact and independent of culture.
                if (Url.StartsWith(CacheUtils.URL_PREFIX, System.StringComparison.Ordinal))
                {
                    _fullUrl = FairyGUI.UIPackage.NormalizeURL(Url);
                }
                else
                {
                    _fullUrl = SingletonData<FileUtils>.Instance.GetFullPath(Url);
                }
            }
            return _fullUrl;
        }
    }
    string _fullShowUrl = null;
    /// <summary>
    /// Same lazy resolution as FullUrl, applied to ShowUrl with its own cache.
    /// </summary>
    public string FullShowUrl
    {
        get
        {
            if (string.IsNullOrEmpty(_fullShowUrl) && !string.IsNullOrEmpty(ShowUrl))
            {
                if (ShowUrl.StartsWith(CacheUtils.URL_PREFIX, System.StringComparison.Ordinal))
                {
                    _fullShowUrl = FairyGUI.UIPackage.NormalizeURL(ShowUrl);
                }
                else
                {
                    _fullShowUrl = SingletonData<FileUtils>.Instance.GetFullPath(ShowUrl);
                }
            }
            return _fullShowUrl;
        }
    }

    /// <summary>
    /// Cache behind Inst, cleared only by CleanCache.
    /// </summary>
    private IObject _inst = null;

    /// <summary>
    /// Fetched on first access; for any Type other than resource _inst stays null, so each access
    /// tries again and returns null.
    /// </summary>
    public IObject Inst
    {
        get
        {
            if (_inst == null)
                ReloadInstance();
            return _inst;
        }
    }

    /// <summary>
    /// Null when Inst is null or does not implement IObjectCount.
    /// </summary>
    public IObjectCount numerableInst
    {
        get { return Inst as IObjectCount; }
    }

    private void ReloadInstance()
    {
        // Case-sensitive ordinal match; for resource entries Fid is the id passed to
        // ResourceDataHandler.GetCacheData.
        if (Type.Equals("resource"))
            _inst = DataHandler<ResourceDataHandler>.Instance.GetCacheData(Fid);
    }

    /// <summary>
    /// Drops the cached instance so the next Inst access fetches it again.
    /// </summary>
    public void CleanCache()
    {
        _inst = null;
    }

    [DebuggerNonUserCode]
    public static MessageParser<ObjectConfig> Parser
    {
        get { return _parser; }
    }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor
    {
        get { return ObjectConfigReflection.Descriptor.MessageTypes[1]; }
    }

    [DebuggerNonUserCode]
    MessageDescriptor IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public ObjectConfig Clone()
    {
        return new ObjectConfig(this);
    }

    [DebuggerNonUserCode]
    public string Key
    {
        get { return key_; }
        set { key_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public string Type
    {
        get { return type_; }
        set { type_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public int Fid
    {
        get { return fid_; }
        set { fid_ = value; }
    }

    [DebuggerNonUserCode]
    public bool Salable
    {
        get { return salable_; }
        set { salable_ = value; }
    }

    [DebuggerNonUserCode]
    public int RewardId
    {
        get { return rewardId_; }
        set { rewardId_ = value; }
    }

    [DebuggerNonUserCode]
    public string Title
    {
        get { return title_; }
        set { title_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public string Desc
    {
        get { return desc_; }
        set { desc_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public string Tips
    {
        get { return tips_; }
        set { tips_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public string Url
    {
        get { return url_; }
        set { url_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public string ShowUrl
    {
        get { return showUrl_; }
        set { showUrl_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other)
    {
        return Equals(other as ObjectConfig);
    }

    /// <summary>
    /// Fields are compared in schema order, returning at the first difference.
    /// </summary>
    [DebuggerNonUserCode]
    public bool Equals(ObjectConfig other)
    {
        if (ReferenceEquals(other, null)) return false;
        if (ReferenceEquals(other, this)) return true;
        if (Key != other.Key) return false;
        if (Type != other.Type) return false;
        if (Fid != other.Fid) return false;
        if (Salable != other.Salable) return false;
        if (RewardId != other.RewardId) return false;
        if (Title != other.Title) return false;
        if (Desc != other.Desc) return false;
        if (Tips != other.Tips) return false;
        if (Url != other.Url) return false;
        if (ShowUrl != other.ShowUrl) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode()
    {
        int hash = 1;
        if (Key.Length != 0) hash ^= Key.GetHashCode();
        if (Type.Length != 0) hash ^= Type.GetHashCode();
        if (Fid != 0) hash ^= Fid.GetHashCode();
        if (Salable != false) hash ^= Salable.GetHashCode();
        if (RewardId != 0) hash ^= RewardId.GetHashCode();
        if (Title.Length != 0) hash ^= Title.GetHashCode();
        if (Desc.Length != 0) hash ^= Desc.GetHashCode();
        if (Tips.Length != 0) hash ^= Tips.GetHashCode();
        if (Url.Length != 0) hash ^= Url.GetHashCode();
        if (ShowUrl.Length != 0) hash ^= ShowUrl.GetHashCode();
        if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
        return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString()
    {
        return JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Fields are written in field-number order, each only when non-default; Fid and RewardId are
    /// varints, so a negative value takes ten bytes.
    /// </summary>
    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output)
    {
        if (Key.Length != 0)
        {
            output.WriteRawTag(10);
            output.WriteString(Key);
        }
        if (Type.Length != 0)
        {
            output.WriteRawTag(18);
            output.WriteString(Type);
        }
        if (Fid != 0)
        {
            output.WriteRawTag(24);
            output.WriteInt32(Fid);
        }
        if (Salable != false)
        {
            output.WriteRawTag(32);
            output.WriteBool(Salable);
        }
        if (RewardId != 0)
        {
            output.WriteRawTag(40);
            output.WriteInt32(RewardId);
        }
        if (Title.Length != 0)
        {
            output.WriteRawTag(50);
            output.WriteString(Title);
        }
        if (Desc.Length != 0)
        {
            output.WriteRawTag(58);
            output.WriteString(Desc);
        }
        if (Tips.Length != 0)
        {
            output.WriteRawTag(66);
            output.WriteString(Tips);
        }
        if (Url.Length != 0)
        {
            output.WriteRawTag(74);
            output.WriteString(Url);
        }
        if (ShowUrl.Length != 0)
        {
            output.WriteRawTag(82);
            output.WriteString(ShowUrl);
        }
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(output);
        }
    }

    [DebuggerNonUserCode]
    public int CalculateSize()
    {
        // Each tag fits in one byte because every field number is at most 15, hence the 1 added
        // per field.
        int size = 0;
        if (Key.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Key);
        if (Type.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Type);
        if (Fid != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Fid);
        // A bool is one varint byte after its one-byte tag.
        if (Salable != false) size += 1 + 1;
        if (RewardId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(RewardId);
        if (Title.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Title);
        if (Desc.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Desc);
        if (Tips.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Tips);
        if (Url.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Url);
        if (ShowUrl.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(ShowUrl);
        if (_unknownFields != null) size += _unknownFields.CalculateSize();
        return size;
    }

    /// <summary>
    /// Same rule as ObjectKeyCount: only non-default fields of other overwrite, so Salable can be
    /// merged to true but never back to false. The cached URLs and instance are left as they are.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(ObjectConfig other)
    {
        if (other == null) return;
        if (other.Key.Length != 0) Key = other.Key;
        if (other.Type.Length != 0) Type = other.Type;
        if (other.Fid != 0) Fid = other.Fid;
        if (other.Salable != false) Salable = other.Salable;
        if (other.RewardId != 0) RewardId = other.RewardId;
        if (other.Title.Length != 0) Title = other.Title;
        if (other.Desc.Length != 0) Desc = other.Desc;
        if (other.Tips.Length != 0) Tips = other.Tips;
        if (other.Url.Length != 0) Url = other.Url;
        if (other.ShowUrl.Length != 0) ShowUrl = other.ShowUrl;
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Unknown tags, including a known field sent with an unexpected wire type, are kept in
    /// _unknownFields and written back by WriteTo.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 10:
                    Key = input.ReadString();
                    break;
                case 18:
                    Type = input.ReadString();
                    break;
                case 24:
                    Fid = input.ReadInt32();
                    break;
                case 32:
                    Salable = input.ReadBool();
                    break;
                case 40:
                    RewardId = input.ReadInt32();
                    break;
                case 50:
                    Title = input.ReadString();
                    break;
                case 58:
                    Desc = input.ReadString();
                    break;
                case 66:
                    Tips = input.ReadString();
                    break;
                case 74:
                    Url = input.ReadString();
                    break;
                case 82:
                    ShowUrl = input.ReadString();
                    break;
            }
        }
    }
}
