/*
 * Wire-format enums for activity, game time state and game time type, each reserving zero for an
 * unknown value. Because zero is reserved, each named value sits one above its match in the domain
 * enums, so None is 1 here but 0 in ActivityReport.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TaggingSessionService {
  #region Enums
  public enum rpcActivityReport {
    /// <summary>
    /// Zero is the proto3 default, so an unset activity field reads as ActivityUnknown rather than
    /// None.
    /// </summary>
    [pbr::OriginalName("ActivityUnknown")] ActivityUnknown = 0,
    [pbr::OriginalName("None")] None = 1,
    [pbr::OriginalName("Listening")] Listening = 2,
    [pbr::OriginalName("Watching")] Watching = 3,
    [pbr::OriginalName("Recording")] Recording = 4,
  }

  public enum rpcGameTimeState {
    [pbr::OriginalName("GameTimeState_Unknown")] GameTimeStateUnknown = 0,
    [pbr::OriginalName("Started")] Started = 1,
    [pbr::OriginalName("Paused")] Paused = 2,
    [pbr::OriginalName("Resumed")] Resumed = 3,
    [pbr::OriginalName("Stopped")] Stopped = 4,
  }

  public enum rpcGameTimeType {
    [pbr::OriginalName("GameTimeType_Unknown")] GameTimeTypeUnknown = 0,
    [pbr::OriginalName("CountUp")] CountUp = 1,
    [pbr::OriginalName("CountDown")] CountDown = 2,
  }
  #endregion
}

#endregion Designer generated code
