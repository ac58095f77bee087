/*
 * Protobuf message with a single string field, Value, stored as field 1. It carries the usual
 * message surface: copying, equality, hashing, size calculation, binary write and parse, and a
 * descriptor. It also adds a constructor that takes the id and an Invalid sentinel. Wire fields it
 * does not recognise are kept in _unknownFields, so parsing and then writing keeps them intact.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TaggingSessionService {

  #region Messages
  public sealed class rpcGameId : pb::IMessage<rpcGameId>, pb::IBufferMessage {
    /// <summary>
    /// This holds fields read from the wire that have no matching member. It stays null until such
    /// a field is seen.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// The argument goes through the Value setter, so a null id throws.
    /// </summary>
    public rpcGameId(string eventId) {
      this.Value = eventId;
    }

    /// <summary>
    /// Each access builds a new instance from the string form of a default Guid. Compare it with
    /// Equals or by Value, not by reference.
    /// </summary>
    public static rpcGameId Invalid {
      get {
        global::System.Guid invalid = new global::System.Guid();
        return new rpcGameId(invalid.ToString());
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public rpcGameId() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public rpcGameId(rpcGameId other) : this() {
      // The backing field is copied directly, which is safe because strings are immutable. Unknown
      // fields are cloned so the copy does not share them.
      value_ = other.value_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public rpcGameId Clone() {
      return new rpcGameId(this);
    }

    /// <summary>Field number for the "value" field.</summary>
    public const int ValueFieldNumber = 1;
    private string value_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Value {
      get { return value_; }
      set {
        // Null is rejected, so Value is never null and the Length checks below cannot fail.
        value_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as rpcGameId);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(rpcGameId other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two messages are equal only if both Value and the preserved unknown fields match.
      if (Value != other.Value) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and mixes in Value only when it is non-empty. This matches the rule
      // that an empty string is the field's default and is not written.
      if (Value.Length != 0) hash ^= Value.GetHashCode();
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
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 10 is field 1 with the length-delimited wire type: (1 << 3) | 2. An empty Value is
      // skipped, so an empty message writes zero bytes.
      if (Value.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Value);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Value.Length != 0) {
        // One byte for the tag plus the length prefix and the UTF-8 bytes. For example, "abc"
        // takes 1 + (1 + 3) = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Value);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(rpcGameId other) {
      if (other == null) {
        return;
      }
      // An empty Value in other never overwrites a non-empty one, because empty is
      // indistinguishable from unset.
      if (other.Value.Length != 0) {
        Value = other.Value;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reading continues until ReadTag returns 0 at the end of input. A repeated tag 10
      // overwrites Value, so the last occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any unrecognised tag is stored rather than dropped, so InternalWriteTo can write it
            // back.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            Value = input.ReadString();
            break;
          }
        }
      }
    }


    #region Static members

    /// <summary>
    /// The parser creates an empty instance and then merges the input into it.
    /// </summary>
    private static readonly pb::MessageParser<rpcGameId> _parser = new pb::MessageParser<rpcGameId>(() => new rpcGameId());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<rpcGameId> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor comes from the shared TaggingSessionServiceReflection file descriptor by
      // position. The index must match this message's place in that list.
      get { return global::TaggingSessionService.TaggingSessionServiceReflection.Descriptor.MessageTypes[22]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    #endregion
  }



  #endregion

}
#endregion Designer generated code
