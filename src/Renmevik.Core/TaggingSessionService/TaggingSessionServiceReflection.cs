#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TaggingSessionService {

  /// <summary>Holder for reflection information generated from Services/Proto/TaggingSessionService.proto</summary>
  public static partial class TaggingSessionServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for Services/Proto/TaggingSessionService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field that the static constructor fills. The runtime runs that constructor
      // before the first access to any static member, so a caller never sees the field unassigned.
      // If initialization threw, this access throws TypeInitializationException instead of
      // returning null.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only once, in the static constructor, and read in this class only by the Descriptor
    /// property. The field is assigned after FromGeneratedCode returns, so a failed build leaves it
    /// unset rather than half-built.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs at most once per application domain, on the first use of the class. The two steps
    /// depend on each other: the bytes must be decoded before FromGeneratedCode can parse them. An
    /// exception at either step, such as a FormatException from bad Base64 or any exception thrown
    /// while building the descriptor, is cached by the runtime. Every later access then rethrows it
    /// as TypeInitializationException, so the class cannot recover until the process restarts.
    /// </summary>
    static TaggingSessionServiceReflection() {
      // The fragments are joined with string.Concat before decoding, so each one is just a slice
      // of a single Base64 text. Moving a split point is harmless, but dropping, editing or
      // reordering a fragment changes the decoded bytes. The joined text must be valid Base64, or
      // FromBase64String throws FormatException. The bytes it yields are the serialized descriptor
      // that FromGeneratedCode parses, so they must stay in step with the type table below, entry
      // for entry.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CipTZXJ2aWNlcy9Qcm90by9UYWdnaW5nU2Vzc2lvblNlcnZpY2UucHJvdG8S",
            "FVRhZ2dpbmdTZXNzaW9uU2VydmljZSIKCghycGNFbXB0eSIlChRycGNTdWJz",
            "Y3JpcHRpb25Ub2tlbhINCgV2YWx1ZRgBIAEoCSJNChVycGNTZXNzaW9uSW5m",
            "b3JtYXRpb24SEQoJc2Vzc2lvbklkGAEgASgJEgwKBG5hbWUYAiABKAkSEwoL",
            "ZGVzY3JpcHRpb24YAyABKAkiHQoMcnBjU2Vzc2lvbklkEg0KBXZhbHVlGAEg",
            "ASgJIpUBChFycGNUYWdnaW5nU2Vzc2lvbhJIChJzZXNzaW9uRGVzY3JpcHRp",
            "b24YASABKAsyLC5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjU2Vzc2lvbklu",
            "Zm9ybWF0aW9uEjYKCXNlc3Npb25JZBgCIAEoCzIjLlRhZ2dpbmdTZXNzaW9u",
            "U2VydmljZS5ycGNTZXNzaW9uSWQiUAoScnBjVGFnZ2luZ1Nlc3Npb25zEjoK",
            "CFNlc3Npb25zGAEgAygLMiguVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY1Rh",
            "Z2dpbmdTZXNzaW9uIrcBChZycGNTZXJ2aWNlTm90aWZpY2F0aW9uEkQKCWNv",
            "bm5lY3RlZBgBIAEoCzIvLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNDb25u",
            "ZWN0ZWROb3RpZmljYXRpb25IABJHChJzZXNzaW9uTGlzdENoYW5nZWQYAiAB",
            "KAsyKS5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjVGFnZ2luZ1Nlc3Npb25z",
            "SABCDgoMbm90aWZpY2F0aW9uInMKFnJwY1JlZ2lzdHJhdGlvblJlcXVlc3QS",
            "EQoJc2Vzc2lvbklkGAEgASgJEkYKEWNsaWVudEluZm9ybWF0aW9uGAIgASgL",
            "MisuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY0NsaWVudEluZm9ybWF0aW9u",
            "IiUKFHJwY1JlZ2lzdHJhdGlvblRva2VuEg0KBXZhbHVlGAEgASgJIlAKFHJw",
            "Y0NsaWVudEluZm9ybWF0aW9uEgwKBE5hbWUYASABKAkSFAoMVmVyc2lvbk1h",
            "am9yGAIgASgFEhQKDFZlcnNpb25NaW5vchgDIAEoBSJ2ChBycGNTZXNzaW9u",
            "Q2xpZW50EgoKAklkGAEgASgJEkAKC2luZm9ybWF0aW9uGAIgASgLMisuVGFn",
            "Z2luZ1Nlc3Npb25TZXJ2aWNlLnJwY0NsaWVudEluZm9ybWF0aW9uEhQKDGlz",
            "U3Vic2NyaWJlZBgDIAEoCCJQChFycGNTZXNzaW9uQ2xpZW50cxI7CgpjbGll",
            "bnRMaXN0GAEgAygLMicuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY1Nlc3Np",
            "b25DbGllbnQiLQoOcnBjU2Vzc2lvblRpbWUSDAoEdGltZRgBIAEoAxINCgVz",
            "Y2FsZRgCIAEoAyIiChFycGNUYWdnaW5nRXZlbnRJZBINCgV2YWx1ZRgBIAEo",
            "CSJ8ChJycGNBZGRFdmVudFJlcXVlc3QSGQoRcmVnaXN0cmF0aW9uVG9rZW4Y",
            "ASABKAkSSwoQZXZlbnRJbmZvcm1hdGlvbhgCIAEoCzIxLlRhZ2dpbmdTZXNz",
            "aW9uU2VydmljZS5ycGNUYWdnaW5nRXZlbnRJbmZvcm1hdGlvbiJwChVycGNV",
            "cGRhdGVFdmVudFJlcXVlc3QSGQoRcmVnaXN0cmF0aW9uVG9rZW4YASABKAkS",
            "PAoMdGFnZ2luZ0V2ZW50GAIgASgLMiYuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNl",
            "LnJwY1RhZ2dpbmdFdmVudCJFChdycGNJZGVudGlmeUV2ZW50UmVxdWVzdBIZ",
            "ChFyZWdpc3RyYXRpb25Ub2tlbhgBIAEoCRIPCgdldmVudElkGAIgASgJIlgK",
            "E3JwY0dldEV2ZW50c1JlcXVlc3QSGQoRcmVnaXN0cmF0aW9uVG9rZW4YASAB",
            "KAkSEgoKbG93ZXJCb3VuZBgCIAEoAxISCgp1cHBlckJvdW5kGAMgASgDIh4K",
            "DnJwY0tleXdvcmRMaXN0EgwKBGxpc3QYASADKAkipwEKGnJwY1RhZ2dpbmdF",
            "dmVudEluZm9ybWF0aW9uEg0KBWxhYmVsGAEgASgJEhMKC2Rlc2NyaXB0aW9u",
            "GAIgASgJEg0KBWNvbG9yGAMgASgJEg0KBWN1ZUluGAQgASgDEg4KBmN1ZU91",
            "dBgFIAEoAxI3CghrZXl3b3JkcxgGIAMoCzIlLlRhZ2dpbmdTZXNzaW9uU2Vy",
            "dmljZS5ycGNLZXl3b3JkTGlzdCJqCg9ycGNUYWdnaW5nRXZlbnQSCgoCaWQY",
            "ASABKAkSSwoQZXZlbnRJbmZvcm1hdGlvbhgCIAEoCzIxLlRhZ2dpbmdTZXNz",
            "aW9uU2VydmljZS5ycGNUYWdnaW5nRXZlbnRJbmZvcm1hdGlvbiIcCgtycGNG",
            "aWx0ZXJJZBINCgV2YWx1ZRgBIAEoCSJ4ChNycGNBZGRGaWx0ZXJSZXF1ZXN0",
            "EhkKEXJlZ2lzdHJhdGlvblRva2VuGAEgASgJEkYKEWZpbHRlckluZm9ybWF0",
            "aW9uGAIgASgLMisuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY0ZpbHRlcklu",
            "Zm9ybWF0aW9uImsKGHJwY0lkZW50aWZ5RmlsdGVyUmVxdWVzdBIZChFyZWdp",
            "c3RyYXRpb25Ub2tlbhgBIAEoCRI0CghmaWx0ZXJJZBgCIAEoCzIiLlRhZ2dp",
            "bmdTZXNzaW9uU2VydmljZS5ycGNGaWx0ZXJJZCJfCglycGNGaWx0ZXISCgoC",
            "aWQYASABKAkSRgoRZmlsdGVySW5mb3JtYXRpb24YAiABKAsyKy5UYWdnaW5n",
            "U2Vzc2lvblNlcnZpY2UucnBjRmlsdGVySW5mb3JtYXRpb24ilAEKFHJwY0Zp",
            "bHRlckluZm9ybWF0aW9uEksKCGtleXdvcmRzGAEgAygLMjkuVGFnZ2luZ1Nl",
            "c3Npb25TZXJ2aWNlLnJwY0ZpbHRlckluZm9ybWF0aW9uLktleXdvcmRzRW50",
            "cnkaLwoNS2V5d29yZHNFbnRyeRILCgNrZXkYASABKAkSDQoFdmFsdWUYAiAB",
            "KAk6AjgBIkcKEnJwY0dldEZpbHRlcnNSZXBseRIxCgdmaWx0ZXJzGAEgAygL",
            "MiAuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY0ZpbHRlciLrBAoWcnBjU2Vz",
            "c2lvbk5vdGlmaWNhdGlvbhJECgljb25uZWN0ZWQYASABKAsyLy5UYWdnaW5n",
            "U2Vzc2lvblNlcnZpY2UucnBjQ29ubmVjdGVkTm90aWZpY2F0aW9uSAASTAoN",
            "c2Vzc2lvbkNsb3NlZBgCIAEoCzIzLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5y",
            "cGNTZXNzaW9uQ2xvc2VkTm90aWZpY2F0aW9uSAASVAoRY2xpZW50TGlzdENo",
            "YW5nZWQYAyABKAsyNy5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjQ2xpZW50",
            "TGlzdENoYW5nZWROb3RpZmljYXRpb25IABJUChF0YWdnaW5nRXZlbnRBZGRl",
            "ZBgEIAEoCzI3LlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNUYWdnaW5nRXZl",
            "bnRBZGRlZE5vdGlmaWNhdGlvbkgAElgKE3RhZ2dpbmdFdmVudFJlbW92ZWQY",
            "BSABKAsyOS5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjVGFnZ2luZ0V2ZW50",
            "UmVtb3ZlZE5vdGlmaWNhdGlvbkgAElgKE3RhZ2dpbmdFdmVudFVwZGF0ZWQY",
            "BiABKAsyOS5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjVGFnZ2luZ0V2ZW50",
            "VXBkYXRlZE5vdGlmaWNhdGlvbkgAEk0KC2ZpbHRlckFkZGVkGAcgASgLMjYu",
            "VGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY0V2ZW50RmlsdGVyQWRkZWROb3Rp",
            "ZmljYXRpb25IAEIOCgxub3RpZmljYXRpb24iGgoYcnBjQ29ubmVjdGVkTm90",
            "aWZpY2F0aW9uIh4KHHJwY1Nlc3Npb25DbG9zZWROb3RpZmljYXRpb24iXQog",
            "cnBjQ2xpZW50TGlzdENoYW5nZWROb3RpZmljYXRpb24SOQoHY2xpZW50cxgB",
            "IAEoCzIoLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNTZXNzaW9uQ2xpZW50",
            "cyJgCiBycGNUYWdnaW5nRXZlbnRBZGRlZE5vdGlmaWNhdGlvbhI8Cgx0YWdn",
            "aW5nRXZlbnQYASABKAsyJi5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjVGFn",
            "Z2luZ0V2ZW50IjUKInJwY1RhZ2dpbmdFdmVudFJlbW92ZWROb3RpZmljYXRp",
            "b24SDwoHZXZlbnRJZBgBIAEoCSJiCiJycGNUYWdnaW5nRXZlbnRVcGRhdGVk",
            "Tm90aWZpY2F0aW9uEjwKDHRhZ2dpbmdFdmVudBgBIAEoCzImLlRhZ2dpbmdT",
            "ZXNzaW9uU2VydmljZS5ycGNUYWdnaW5nRXZlbnQiUwofcnBjRXZlbnRGaWx0",
            "ZXJBZGRlZE5vdGlmaWNhdGlvbhIwCgZmaWx0ZXIYASABKAsyIC5UYWdnaW5n",
            "U2Vzc2lvblNlcnZpY2UucnBjRmlsdGVyMsUQChhycGNUYWdnaW5nU2Vzc2lv",
            "blNlcnZpY2USUQoLSXNSZWFjaGFibGUSHy5UYWdnaW5nU2Vzc2lvblNlcnZp",
            "Y2UucnBjRW1wdHkaHy5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjRW1wdHki",
            "ABJrChRDcmVhdGVUYWdnaW5nU2Vzc2lvbhIsLlRhZ2dpbmdTZXNzaW9uU2Vy",
            "dmljZS5ycGNTZXNzaW9uSW5mb3JtYXRpb24aIy5UYWdnaW5nU2Vzc2lvblNl",
            "cnZpY2UucnBjU2Vzc2lvbklkIgASXQoTQ2xvc2VUYWdnaW5nU2Vzc2lvbhIj",
            "LlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNTZXNzaW9uSWQaHy5UYWdnaW5n",
            "U2Vzc2lvblNlcnZpY2UucnBjRW1wdHkiABJrChtHZXRBdmFpbGFibGVUYWdn",
            "aW5nU2Vzc2lvbnMSHy5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjRW1wdHka",
            "KS5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjVGFnZ2luZ1Nlc3Npb25zIgAS",
            "dAoSU3Vic2NyaWJlVG9TZXJ2aWNlEisuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNl",
            "LnJwY1N1YnNjcmlwdGlvblRva2VuGi0uVGFnZ2luZ1Nlc3Npb25TZXJ2aWNl",
            "LnJwY1NlcnZpY2VOb3RpZmljYXRpb24iADABEmgKFlVuc3Vic2NyaWJlRnJv",
            "bVNlcnZpY2USKy5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjU3Vic2NyaXB0",
            "aW9uVG9rZW4aHy5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjRW1wdHkiABJr",
            "CgtKb2luU2Vzc2lvbhItLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNSZWdp",
            "c3RyYXRpb25SZXF1ZXN0GisuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY1Jl",
            "Z2lzdHJhdGlvblRva2VuIgASXgoMTGVhdmVTZXNzaW9uEisuVGFnZ2luZ1Nl",
            "c3Npb25TZXJ2aWNlLnJwY1JlZ2lzdHJhdGlvblRva2VuGh8uVGFnZ2luZ1Nl",
            "c3Npb25TZXJ2aWNlLnJwY0VtcHR5IgASbAoRR2V0U2Vzc2lvbkNsaWVudHMS",
            "Ky5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjUmVnaXN0cmF0aW9uVG9rZW4a",
            "KC5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjU2Vzc2lvbkNsaWVudHMiABJ0",
            "ChJTdWJzY3JpYmVUb1Nlc3Npb24SKy5UYWdnaW5nU2Vzc2lvblNlcnZpY2Uu",
            "cnBjUmVnaXN0cmF0aW9uVG9rZW4aLS5UYWdnaW5nU2Vzc2lvblNlcnZpY2Uu",
            "cnBjU2Vzc2lvbk5vdGlmaWNhdGlvbiIAMAESaAoWVW5zdWJzY3JpYmVGcm9t",
            "U2Vzc2lvbhIrLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNSZWdpc3RyYXRp",
            "b25Ub2tlbhofLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNFbXB0eSIAEmYK",
            "DkdldFNlc3Npb25UaW1lEisuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY1Jl",
            "Z2lzdHJhdGlvblRva2VuGiUuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY1Nl",
            "c3Npb25UaW1lIgASaAoPQWRkVGFnZ2luZ0V2ZW50EikuVGFnZ2luZ1Nlc3Np",
            "b25TZXJ2aWNlLnJwY0FkZEV2ZW50UmVxdWVzdBooLlRhZ2dpbmdTZXNzaW9u",
            "U2VydmljZS5ycGNUYWdnaW5nRXZlbnRJZCIAEmcKElJlbW92ZVRhZ2dpbmdF",
            "dmVudBIuLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNJZGVudGlmeUV2ZW50",
            "UmVxdWVzdBofLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNFbXB0eSIAEmUK",
            "ElVwZGF0ZVRhZ2dpbmdFdmVudBIsLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5y",
            "cGNVcGRhdGVFdmVudFJlcXVlc3QaHy5UYWdnaW5nU2Vzc2lvblNlcnZpY2Uu",
            "cnBjRW1wdHkiABJrCg9HZXRUYWdnaW5nRXZlbnQSLi5UYWdnaW5nU2Vzc2lv",
            "blNlcnZpY2UucnBjSWRlbnRpZnlFdmVudFJlcXVlc3QaJi5UYWdnaW5nU2Vz",
            "c2lvblNlcnZpY2UucnBjVGFnZ2luZ0V2ZW50IgASagoQR2V0VGFnZ2luZ0V2",
            "ZW50cxIqLlRhZ2dpbmdTZXNzaW9uU2VydmljZS5ycGNHZXRFdmVudHNSZXF1",
            "ZXN0GiYuVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY1RhZ2dpbmdFdmVudCIA",
            "MAESXQoJQWRkRmlsdGVyEiouVGFnZ2luZ1Nlc3Npb25TZXJ2aWNlLnJwY0Fk",
            "ZEZpbHRlclJlcXVlc3QaIi5UYWdnaW5nU2Vzc2lvblNlcnZpY2UucnBjRmls",
            "dGVySWQiABJgCglHZXRGaWx0ZXISLy5UYWdnaW5nU2Vzc2lvblNlcnZpY2Uu",
            "cnBjSWRlbnRpZnlGaWx0ZXJSZXF1ZXN0GiAuVGFnZ2luZ1Nlc3Npb25TZXJ2",
            "aWNlLnJwY0ZpbHRlciIAEmYKCkdldEZpbHRlcnMSKy5UYWdnaW5nU2Vzc2lv",
            "blNlcnZpY2UucnBjUmVnaXN0cmF0aW9uVG9rZW4aKS5UYWdnaW5nU2Vzc2lv",
            "blNlcnZpY2UucnBjR2V0RmlsdGVyc1JlcGx5IgBCSQojY29tLmRhcnRmaXNo",
            "LnNlcnZpY2UudGFnZ2luZ3Nlc3Npb25CGlRhZ2dpbmdTZXNzaW9uU2Vydmlj",
            "ZVByb3RvUAGiAgNUR1NiBnByb3RvMw=="));
      // No dependency descriptors are passed, and the leading null in the outer
      // GeneratedClrTypeInfo registers no top-level enums. The 35 inner entries are paired with
      // the descriptor's messages by position. Each entry gives the type, its parser, property
      // names in field order, oneof names, nested enums and nested messages. So rpcSessionTime's
      // first field binds to Time and its second to Scale. rpcEmpty, rpcConnectedNotification and
      // rpcSessionClosedNotification pass null names because they have no fields. Both
      // notification wrappers name one oneof, Notification. The single null nested slot in
      // rpcFilterInformation stands for the entry message behind its Keywords map, which has no
      // class of its own.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcEmpty), global::TaggingSessionService.rpcEmpty.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcSubscriptionToken), global::TaggingSessionService.rpcSubscriptionToken.Parser, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcSessionInformation), global::TaggingSessionService.rpcSessionInformation.Parser, new[]{ "SessionId", "Name", "Description" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcSessionId), global::TaggingSessionService.rpcSessionId.Parser, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcTaggingSession), global::TaggingSessionService.rpcTaggingSession.Parser, new[]{ "SessionDescription", "SessionId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcTaggingSessions), global::TaggingSessionService.rpcTaggingSessions.Parser, new[]{ "Sessions" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcServiceNotification), global::TaggingSessionService.rpcServiceNotification.Parser, new[]{ "Connected", "SessionListChanged" }, new[]{ "Notification" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcRegistrationRequest), global::TaggingSessionService.rpcRegistrationRequest.Parser, new[]{ "SessionId", "ClientInformation" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcRegistrationToken), global::TaggingSessionService.rpcRegistrationToken.Parser, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcClientInformation), global::TaggingSessionService.rpcClientInformation.Parser, new[]{ "Name", "VersionMajor", "VersionMinor" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcSessionClient), global::TaggingSessionService.rpcSessionClient.Parser, new[]{ "Id", "Information", "IsSubscribed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcSessionClients), global::TaggingSessionService.rpcSessionClients.Parser, new[]{ "ClientList" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcSessionTime), global::TaggingSessionService.rpcSessionTime.Parser, new[]{ "Time", "Scale" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcTaggingEventId), global::TaggingSessionService.rpcTaggingEventId.Parser, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcAddEventRequest), global::TaggingSessionService.rpcAddEventRequest.Parser, new[]{ "RegistrationToken", "EventInformation" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcUpdateEventRequest), global::TaggingSessionService.rpcUpdateEventRequest.Parser, new[]{ "RegistrationToken", "TaggingEvent" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcIdentifyEventRequest), global::TaggingSessionService.rpcIdentifyEventRequest.Parser, new[]{ "RegistrationToken", "EventId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcGetEventsRequest), global::TaggingSessionService.rpcGetEventsRequest.Parser, new[]{ "RegistrationToken", "LowerBound", "UpperBound" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcKeywordList), global::TaggingSessionService.rpcKeywordList.Parser, new[]{ "List" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcTaggingEventInformation), global::TaggingSessionService.rpcTaggingEventInformation.Parser, new[]{ "Label", "Description", "Color", "CueIn", "CueOut", "Keywords" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcTaggingEvent), global::TaggingSessionService.rpcTaggingEvent.Parser, new[]{ "Id", "EventInformation" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcFilterId), global::TaggingSessionService.rpcFilterId.Parser, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcAddFilterRequest), global::TaggingSessionService.rpcAddFilterRequest.Parser, new[]{ "RegistrationToken", "FilterInformation" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcIdentifyFilterRequest), global::TaggingSessionService.rpcIdentifyFilterRequest.Parser, new[]{ "RegistrationToken", "FilterId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcFilter), global::TaggingSessionService.rpcFilter.Parser, new[]{ "Id", "FilterInformation" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcFilterInformation), global::TaggingSessionService.rpcFilterInformation.Parser, new[]{ "Keywords" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcGetFiltersReply), global::TaggingSessionService.rpcGetFiltersReply.Parser, new[]{ "Filters" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcSessionNotification), global::TaggingSessionService.rpcSessionNotification.Parser, new[]{ "Connected", "SessionClosed", "ClientListChanged", "TaggingEventAdded", "TaggingEventRemoved", "TaggingEventUpdated", "FilterAdded" }, new[]{ "Notification" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcConnectedNotification), global::TaggingSessionService.rpcConnectedNotification.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcSessionClosedNotification), global::TaggingSessionService.rpcSessionClosedNotification.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcClientListChangedNotification), global::TaggingSessionService.rpcClientListChangedNotification.Parser, new[]{ "Clients" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcTaggingEventAddedNotification), global::TaggingSessionService.rpcTaggingEventAddedNotification.Parser, new[]{ "TaggingEvent" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcTaggingEventRemovedNotification), global::TaggingSessionService.rpcTaggingEventRemovedNotification.Parser, new[]{ "EventId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcTaggingEventUpdatedNotification), global::TaggingSessionService.rpcTaggingEventUpdatedNotification.Parser, new[]{ "TaggingEvent" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TaggingSessionService.rpcEventFilterAddedNotification), global::TaggingSessionService.rpcEventFilterAddedNotification.Parser, new[]{ "Filter" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
