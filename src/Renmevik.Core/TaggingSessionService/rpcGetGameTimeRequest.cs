/*
 * Defines a protobuf request message holding two strings, a registration token and a game time id.
 * Writing runs from WriteTo into InternalWriteTo, which emits only non-empty fields, and
 * CalculateSize follows the same rule. Reading runs through Parser or MergeFrom(CodedInputStream)
 * into InternalMergeFrom, which keeps reading tags and stores any it does not recognize in
 * _unknownFields so they are written back out. Equality and hashing cover both strings and the
 * unknown fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TaggingSessionService {
  #region Messages
  /// <summary>
  /// RPC calls
  /// </summary>
  public sealed class rpcGetGameTimeRequest : pb::IMessage<rpcGetGameTimeRequest>
      , pb::IBufferMessage {
    /// <summary>
    /// Each parse creates a fresh empty instance and fills it through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<rpcGetGameTimeRequest> _parser = new pb::MessageParser<rpcGetGameTimeRequest>(() => new rpcGetGameTimeRequest());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in, and every use checks for null
    /// first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public static pb::MessageParser<rpcGetGameTimeRequest> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is taken by its position in the reflection descriptor's message type list.
      get { return global::TaggingSessionService.TaggingSessionServiceReflection.Descriptor.MessageTypes[43]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public rpcGetGameTimeRequest() {
    }

    public rpcGetGameTimeRequest(rpcGetGameTimeRequest other) : this() {
      registrationToken_ = other.registrationToken_;
      gameTimeId_ = other.gameTimeId_;
      // Strings are immutable, so copying the references is enough, while the unknown fields are
      // cloned so the copy does not share that set.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public rpcGetGameTimeRequest Clone() {
      return new rpcGetGameTimeRequest(this);
    }

    /// <summary>Field number for the "RegistrationToken" field.</summary>
    public const int RegistrationTokenFieldNumber = 1;
    /// <summary>
    /// Defaults to empty rather than null, and an empty value counts as unset and is not written.
    /// </summary>
    private string registrationToken_ = "";
    public string RegistrationToken {
      get { return registrationToken_; }
      set {
        // A null value is rejected here, so Length can be read elsewhere without a null check.
        registrationToken_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GameTimeId" field.</summary>
    public const int GameTimeIdFieldNumber = 2;
    private string gameTimeId_ = "";
    public string GameTimeId {
      get { return gameTimeId_; }
      set {
        gameTimeId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as rpcGetGameTimeRequest);
    }
    public bool Equals(rpcGetGameTimeRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (RegistrationToken != other.RegistrationToken) return false;
      if (GameTimeId != other.GameTimeId) return false;
      // Two null unknown-field sets compare equal, so messages without unknown fields are compared
      // by their strings alone.
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      // Empty strings add nothing to the hash, matching the fact that they are not serialized.
      if (RegistrationToken.Length != 0) hash ^= RegistrationToken.GetHashCode();
      if (GameTimeId.Length != 0) hash ^= GameTimeId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (RegistrationToken.Length != 0) {
        // Tag 10 is field 1 with the length-delimited wire type: (1 << 3) | 2.
        output.WriteRawTag(10);
        output.WriteString(RegistrationToken);
      }
      if (GameTimeId.Length != 0) {
        // Tag 18 is field 2 with the length-delimited wire type: (2 << 3) | 2.
        output.WriteRawTag(18);
        output.WriteString(GameTimeId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (RegistrationToken.Length != 0) {
        // Adds one byte for the tag plus the length prefix and the UTF-8 bytes, so "abc" costs 1 +
        // 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RegistrationToken);
      }
      if (GameTimeId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GameTimeId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(rpcGetGameTimeRequest other) {
      if (other == null) {
        return;
      }
      // Only non-empty values overwrite, so merging in a message with empty fields keeps this
      // message's values.
      if (other.RegistrationToken.Length != 0) {
        RegistrationToken = other.RegistrationToken;
      }
      if (other.GameTimeId.Length != 0) {
        GameTimeId = other.GameTimeId;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are kept rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field appears again, the later value replaces the earlier one.
            RegistrationToken = input.ReadString();
            break;
          }
          case 18: {
            GameTimeId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion
}


#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
