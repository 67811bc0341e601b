/*
 * A Protocol Buffers message holding a reward id as field 1 and a repeated list of ObjectKeyCount
 * entries as field 2. It follows the library's IMessage pattern: the static parser creates empty
 * instances and fills them through MergeFrom(CodedInputStream), and WriteTo and CalculateSize
 * cover the same fields. Unknown fields are kept through copying, merging and serialization.
 * FirstReward returns the first list entry.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

	public sealed class RewardConfig : IMessage<RewardConfig> {
		public const int EmptyRewardId = 1;

		private UnknownFieldSet _unknownFields;
		public const int IdFieldNumber = 1;
		private int id_;

		public const int ListFieldNumber = 2;
		private readonly RepeatedField<ObjectKeyCount> list_ = new RepeatedField<ObjectKeyCount>();

		public RewardConfig() {
	}
    /// <summary>
    /// Copy constructor; the list and the unknown fields are cloned rather than shared.
    /// </summary>
    public RewardConfig(RewardConfig other) : this() {
        id_ = other.id_;
		list_ = other.list_.Clone();
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
      }

		public static MessageParser<RewardConfig> Parser { get { return _parser; } }

		public static MessageDescriptor Descriptor {
			get { return RewardConfigReflection.Descriptor.MessageTypes[0]; }
		}

		MessageDescriptor IMessage.Descriptor {
			get { return Descriptor; }
		}

		public RewardConfig Clone() {
			return new RewardConfig(this);
		}

		public int Id {
			get { return id_; }
			set {
				id_ = value;
			}
		}

		public RepeatedField<ObjectKeyCount> List {
			get { return list_; }
		}

		public override bool Equals(object other) {
			return Equals(other as RewardConfig);
		}

		public bool Equals(RewardConfig other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// Compares field by field; list equality compares the elements in order.
			if (Id != other.Id) return false;
			if(!list_.Equals(other.list_)) return false;
			return Equals(_unknownFields, other._unknownFields);
		}

		public override int GetHashCode() {
			int hash = 1;
			// An id of 0 leaves the hash unchanged, in line with WriteTo, which skips it.
			if (Id != 0) hash ^= Id.GetHashCode();
			hash ^= list_.GetHashCode();
			if (_unknownFields != null) {
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}

		public override string ToString() {
			return JsonFormatter.ToDiagnosticString(this);
		}

		public void WriteTo(CodedOutputStream output) {
			// Tag 8 is field 1 with the varint wire type (1 << 3 | 0); an id of 0 is the proto3
			// default and is not written.
			if (Id != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(Id);
			}
			list_.WriteTo(output, _repeated_list_codec);
			if (_unknownFields != null) {
				_unknownFields.WriteTo(output);
			}
		}

		public int CalculateSize() {
			int size = 0;
			if (Id != 0) {
				// One byte for the tag plus the varint size; for example, id 300 takes 1 + 2 = 3
				// bytes.
				size += 1 + CodedOutputStream.ComputeInt32Size(Id);
			}
			size += list_.CalculateSize(_repeated_list_codec);
			if (_unknownFields != null) {
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		public void MergeFrom(RewardConfig other) {
			if (other == null) {
				return;
			}
			// Merging keeps this id when the other id is 0, and appends the other list's entries
			// after this one's.
			if (other.Id != 0) {
				Id = other.Id;
			}
			list_.Add(other.list_);
			_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		public void MergeFrom(CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
			switch(tag) {
					default:
						// Unrecognised tags are kept rather than dropped, so they are written back
						// out by WriteTo.
						_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					case 8: {
						Id = input.ReadInt32();
						break;
					}
					// Tag 18 is field 2 with the length-delimited wire type (2 << 3 | 2).
					case 18: {
						list_.AddEntriesFrom(input, _repeated_list_codec);
						break;
					}
				}
			}
		}
		
		public ObjectKeyCount FirstReward {
			get { 
				// Throws when the list is empty.
				return List[0];
			}
		}

		private static readonly MessageParser<RewardConfig> _parser = new MessageParser<RewardConfig>(() => new RewardConfig());
		/// <summary>
		/// The element codec for the list, using the same tag 18.
		/// </summary>
		private static readonly FieldCodec<ObjectKeyCount> _repeated_list_codec
			= FieldCodec.ForMessage(18, ObjectKeyCount.Parser);

	}
