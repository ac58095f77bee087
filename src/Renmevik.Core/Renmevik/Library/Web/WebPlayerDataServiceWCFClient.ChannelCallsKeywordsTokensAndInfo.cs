/*
 * Implements the asynchronous Begin/End methods of the WebPlayerDataServiceWCF contract on the
 * channel class nested inside the client, passing each one to ChannelBase's BeginInvoke or
 * EndInvoke by operation name. A Begin method copies its arguments into an object array in the
 * contract's parameter order, starts the remote call, and returns the IAsyncResult. The matching
 * End method takes that handle, waits for completion through EndInvoke, and casts the returned
 * object to the operation's result type. The operations cover keyword management for documents and
 * segments, mail and error reporting, test payloads, security tokens, user rights, and channel,
 * collection and match lookups. This code keeps no state of its own; a Begin and its End are
 * linked only by the shared operation string and the IAsyncResult passed from one to the other.
 */
namespace Renmevik.Library.Web {

    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {

        private partial class WebPlayerDataServiceWCFClientChannel : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.ChannelBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {

            /// <summary>
            /// Starts the SegmentKeywordManagerSetOptions call without blocking. The three
            /// arguments go into an object array in the contract's parameter order, and the base
            /// channel sends them under the operation name given as a string. The callback runs
            /// when the reply arrives, and asyncState comes back as AsyncState on the returned
            /// handle.
            /// </summary>
            public System.IAsyncResult BeginSegmentKeywordManagerSetOptions(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = editionContext;
                _args[1] = keyword;
                // The enum value is boxed into an object slot. The array index, not the local
                // name, decides which contract parameter it fills, so index 2 must remain the
                // third parameter of the operation.
                _args[2] = requiredOption;
                // The operation name is a plain string matched against the contract at runtime. A
                // misspelling, or a contract method renamed without updating this string, is not
                // caught by the compiler.
                System.IAsyncResult _result = base.BeginInvoke("SegmentKeywordManagerSetOptions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the call started by BeginSegmentKeywordManagerSetOptions and must receive
            /// the handle that Begin returned. EndInvoke waits until the operation finishes and
            /// rethrows any fault or communication error, so even this void method has to be
            /// called.
            /// </summary>
            public void EndSegmentKeywordManagerSetOptions(System.IAsyncResult result) {
                // The array is zero-length because the operation has no out or ref parameters for
                // EndInvoke to copy back into it.
                object[] _args = new object[0];
                base.EndInvoke("SegmentKeywordManagerSetOptions", _args, result);
            }
            
            /// <summary>
            /// Puts the edition context at index 0 and the new keyword at index 1, then starts
            /// DocumentKeywordManagerAddKeyword. The segment variant below has the same shape and
            /// differs only in the operation string.
            /// </summary>
            public System.IAsyncResult BeginDocumentKeywordManagerAddKeyword(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = newKeyword;
                System.IAsyncResult _result = base.BeginInvoke("DocumentKeywordManagerAddKeyword", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Finishes the document add-keyword call. Nothing is returned, so the only result a
            /// caller can observe is success or the exception that EndInvoke rethrows.
            /// </summary>
            public void EndDocumentKeywordManagerAddKeyword(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DocumentKeywordManagerAddKeyword", _args, result);
            }
            
            /// <summary>
            /// Uses the same argument layout as the document version. Both operations take
            /// identical types, so swapping the two operation strings would still compile but would
            /// send the keyword to the other manager.
            /// </summary>
            public System.IAsyncResult BeginSegmentKeywordManagerAddKeyword(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = newKeyword;
                System.IAsyncResult _result = base.BeginInvoke("SegmentKeywordManagerAddKeyword", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends the segment add-keyword call. The operation string must match the one used in
            /// the Begin call, or EndInvoke cannot pair the handle with the right operation.
            /// </summary>
            public void EndSegmentKeywordManagerAddKeyword(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SegmentKeywordManagerAddKeyword", _args, result);
            }
            
            /// <summary>
            /// Sends keywordPrefixToDelete as the second argument. How that prefix is matched
            /// against stored keywords is decided by the service, not here.
            /// </summary>
            public System.IAsyncResult BeginDocumentKeywordManagerDeleteKeywordTree(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = keywordPrefixToDelete;
                System.IAsyncResult _result = base.BeginInvoke("DocumentKeywordManagerDeleteKeywordTree", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the document tree deletion. It returns nothing, but any failure reported
            /// by the service surfaces as an exception here.
            /// </summary>
            public void EndDocumentKeywordManagerDeleteKeywordTree(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DocumentKeywordManagerDeleteKeywordTree", _args, result);
            }
            
            /// <summary>
            /// Segment counterpart of the tree deletion, with the same two slots: context first,
            /// prefix second.
            /// </summary>
            public System.IAsyncResult BeginSegmentKeywordManagerDeleteKeywordTree(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = keywordPrefixToDelete;
                System.IAsyncResult _result = base.BeginInvoke("SegmentKeywordManagerDeleteKeywordTree", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends the segment tree deletion. It has no return value, so EndInvoke's result is
            /// discarded.
            /// </summary>
            public void EndSegmentKeywordManagerDeleteKeywordTree(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SegmentKeywordManagerDeleteKeywordTree", _args, result);
            }
            
            /// <summary>
            /// Takes three arguments: the context, the old prefix at index 1 and the new prefix at
            /// index 2. Both prefixes have the Keyword type, so swapping indexes 1 and 2 would
            /// compile yet ask the service to rename in the opposite direction.
            /// </summary>
            public System.IAsyncResult BeginDocumentKeywordManagerModifyKeywordPrefix(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = editionContext;
                _args[1] = oldKeywordPrefix;
                _args[2] = newKeywordPrefix;
                System.IAsyncResult _result = base.BeginInvoke("DocumentKeywordManagerModifyKeywordPrefix", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the KeywordManagerRawItem array produced by the operation. EndInvoke returns
            /// a plain object; the explicit cast throws InvalidCastException if the reply has any
            /// other type, and a null reply passes through as null.
            /// </summary>
            public Renmevik.Library.Base.KeywordManagerRawItem[] EndDocumentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.KeywordManagerRawItem[] _result = ((Renmevik.Library.Base.KeywordManagerRawItem[])(base.EndInvoke("DocumentKeywordManagerModifyKeywordPrefix", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same three-slot layout as the document prefix change (context, old, new), sent under
            /// the segment operation name.
            /// </summary>
            public System.IAsyncResult BeginSegmentKeywordManagerModifyKeywordPrefix(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = editionContext;
                _args[1] = oldKeywordPrefix;
                _args[2] = newKeywordPrefix;
                System.IAsyncResult _result = base.BeginInvoke("SegmentKeywordManagerModifyKeywordPrefix", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to a KeywordManagerRawItem array exactly as the document variant
            /// does, so callers can handle both replies the same way.
            /// </summary>
            public Renmevik.Library.Base.KeywordManagerRawItem[] EndSegmentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.KeywordManagerRawItem[] _result = ((Renmevik.Library.Base.KeywordManagerRawItem[])(base.EndInvoke("SegmentKeywordManagerModifyKeywordPrefix", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The bool alsoRequired is boxed into slot 1. The value travels as given, and the
            /// service applies its meaning.
            /// </summary>
            public System.IAsyncResult BeginDocumentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = alsoRequired;
                System.IAsyncResult _result = base.BeginInvoke("DocumentKeywordManagerDeleteUnassignedKeywords", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the document cleanup call. It has no return value, so success is signalled
            /// only by the absence of an exception.
            /// </summary>
            public void EndDocumentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DocumentKeywordManagerDeleteUnassignedKeywords", _args, result);
            }
            
            /// <summary>
            /// Mirrors the document cleanup: context at index 0, flag at index 1, sent under the
            /// segment operation name.
            /// </summary>
            public System.IAsyncResult BeginSegmentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = alsoRequired;
                System.IAsyncResult _result = base.BeginInvoke("SegmentKeywordManagerDeleteUnassignedKeywords", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends the segment cleanup and rethrows any service error. It returns nothing.
            /// </summary>
            public void EndSegmentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SegmentKeywordManagerDeleteUnassignedKeywords", _args, result);
            }
            
            /// <summary>
            /// Passes six arguments in a fixed order: from, to, subject and body, then the two
            /// flags. The first four are all strings, so swapping indexes 0 and 1 would compile and
            /// send the mail from the recipient to the sender.
            /// </summary>
            public System.IAsyncResult BeginSendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = from;
                _args[1] = to;
                _args[2] = subject;
                _args[3] = body;
                // Slots 4 and 5 both hold boxed bools. Their order must match the contract,
                // because exchanging them would compile without any warning.
                _args[4] = bcc;
                _args[5] = sendCopyToAuthor;
                System.IAsyncResult _result = base.BeginInvoke("SendMail", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the mail request. No value comes back, so a delivery problem reported by
            /// the service appears only as an exception from EndInvoke.
            /// </summary>
            public void EndSendMail(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SendMail", _args, result);
            }
            
            /// <summary>
            /// Sends the WPException object and a log context string to the service. The exception
            /// travels as a data argument and is not thrown here.
            /// </summary>
            public System.IAsyncResult BeginReportErrorOnServer(Renmevik.Library.Web.WPException exception, string logContext, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = exception;
                _args[1] = logContext;
                System.IAsyncResult _result = base.BeginInvoke("ReportErrorOnServer", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the reply to bool. An unboxing cast needs a boxed bool, so a null or
            /// differently typed result throws instead of yielding false.
            /// </summary>
            public bool EndReportErrorOnServer(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("ReportErrorOnServer", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Packs two longs and the token at indexes 0 to 2. userId and channelId are both boxed
            /// longs, so only these indexes keep them in the right order.
            /// </summary>
            public System.IAsyncResult BeginGetEmailListTest(long userId, long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = userId;
                _args[1] = channelId;
                _args[2] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetEmailListTest", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to an array of UserInfo from the DCPSecurity namespace. A null reply
            /// stays null, so callers must check for it before iterating.
            /// </summary>
            public Renmevik.DCPSecurity.Base.UserInfo[] EndGetEmailListTest(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.DCPSecurity.Base.UserInfo[] _result = ((Renmevik.DCPSecurity.Base.UserInfo[])(base.EndInvoke("GetEmailListTest", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The operation has no parameters, so an empty argument array is sent and only the
            /// callback and state accompany the call. The GetTest pairs that follow all use this
            /// shape.
            /// </summary>
            public System.IAsyncResult BeginGetTestString(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTestString", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the string reply. A reference cast, so a null reply is returned as null.
            /// </summary>
            public string EndGetTestString(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetTestString", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts a parameterless request whose reply is a single SceneBasic.
            /// </summary>
            public System.IAsyncResult BeginGetTestSceneBasic(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTestSceneBasic", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to SceneBasic. InvalidCastException would signal that the service
            /// returned a different type for this operation name.
            /// </summary>
            public Renmevik.Library.Base.SceneBasic EndGetTestSceneBasic(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SceneBasic _result = ((Renmevik.Library.Base.SceneBasic)(base.EndInvoke("GetTestSceneBasic", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the parameterless request for an array of SceneBasic.
            /// </summary>
            public System.IAsyncResult BeginGetTestSceneBasicArray(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTestSceneBasicArray", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the SceneBasic array as cast. The cast does not copy the array's elements.
            /// </summary>
            public Renmevik.Library.Base.SceneBasic[] EndGetTestSceneBasicArray(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SceneBasic[] _result = ((Renmevik.Library.Base.SceneBasic[])(base.EndInvoke("GetTestSceneBasicArray", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the parameterless request whose reply is a single SegmentBasic.
            /// </summary>
            public System.IAsyncResult BeginGetTestSegmentBasic(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTestSegmentBasic", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to SegmentBasic. Null passes through unchanged.
            /// </summary>
            public Renmevik.Library.Base.SegmentBasic EndGetTestSegmentBasic(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SegmentBasic _result = ((Renmevik.Library.Base.SegmentBasic)(base.EndInvoke("GetTestSegmentBasic", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the parameterless request for a SegmentExtended.
            /// </summary>
            public System.IAsyncResult BeginGetTestSegmentExtended(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTestSegmentExtended", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to SegmentExtended, a separate type from the SegmentBasic returned
            /// just above.
            /// </summary>
            public Renmevik.Library.Base.SegmentExtended EndGetTestSegmentExtended(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SegmentExtended _result = ((Renmevik.Library.Base.SegmentExtended)(base.EndInvoke("GetTestSegmentExtended", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the parameterless request for a keyword, whose reply arrives as a
            /// KeywordWrapper rather than a bare Keyword.
            /// </summary>
            public System.IAsyncResult BeginGetTestKeyword(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTestKeyword", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to KeywordWrapper. The caller unwraps it if it needs the keyword inside.
            /// </summary>
            public Renmevik.Library.Base.KeywordWrapper EndGetTestKeyword(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.KeywordWrapper _result = ((Renmevik.Library.Base.KeywordWrapper)(base.EndInvoke("GetTestKeyword", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the parameterless request for a keyword list.
            /// </summary>
            public System.IAsyncResult BeginGetTestKeywordList(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTestKeywordList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the KeywordListWrapper. A null reply passes through as null.
            /// </summary>
            public Renmevik.Library.Base.KeywordListWrapper EndGetTestKeywordList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.KeywordListWrapper _result = ((Renmevik.Library.Base.KeywordListWrapper)(base.EndInvoke("GetTestKeywordList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Requesting the anonymous token needs no arguments. The token comes back as a string
            /// from EndGetAnonymousToken.
            /// </summary>
            public System.IAsyncResult BeginGetAnonymousToken(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetAnonymousToken", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the token string exactly as the service sent it.
            /// </summary>
            public string EndGetAnonymousToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetAnonymousToken", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends username then password as two strings. The compiler cannot tell them apart, so
            /// the indexes alone fix which value is which.
            /// </summary>
            public System.IAsyncResult BeginCreateSecurityToken(string username, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = username;
                _args[1] = password;
                System.IAsyncResult _result = base.BeginInvoke("CreateSecurityToken", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to CreateSecurityTokenResult. The automatic and per-domain variants
            /// below return the same type, so a caller can handle all three replies alike.
            /// </summary>
            public Renmevik.DCPSecurity.Base.CreateSecurityTokenResult EndCreateSecurityToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.DCPSecurity.Base.CreateSecurityTokenResult _result = ((Renmevik.DCPSecurity.Base.CreateSecurityTokenResult)(base.EndInvoke("CreateSecurityToken", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes a single string, automaticLoginId, at index 0 instead of a username and
            /// password.
            /// </summary>
            public System.IAsyncResult BeginCreateAutomaticSecurityToken(string automaticLoginId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = automaticLoginId;
                System.IAsyncResult _result = base.BeginInvoke("CreateAutomaticSecurityToken", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a CreateSecurityTokenResult, cast the same way as the credential-based
            /// variant.
            /// </summary>
            public Renmevik.DCPSecurity.Base.CreateSecurityTokenResult EndCreateAutomaticSecurityToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.DCPSecurity.Base.CreateSecurityTokenResult _result = ((Renmevik.DCPSecurity.Base.CreateSecurityTokenResult)(base.EndInvoke("CreateAutomaticSecurityToken", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// channelId is boxed as a long at index 0, with domain as a string at index 1.
            /// </summary>
            public System.IAsyncResult BeginCreateSecurityTokenForDomain(long channelId, string domain, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = channelId;
                _args[1] = domain;
                System.IAsyncResult _result = base.BeginInvoke("CreateSecurityTokenForDomain", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Third way to obtain a CreateSecurityTokenResult, keyed by channel and domain.
            /// </summary>
            public Renmevik.DCPSecurity.Base.CreateSecurityTokenResult EndCreateSecurityTokenForDomain(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.DCPSecurity.Base.CreateSecurityTokenResult _result = ((Renmevik.DCPSecurity.Base.CreateSecurityTokenResult)(base.EndInvoke("CreateSecurityTokenForDomain", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The token string is the only argument.
            /// </summary>
            public System.IAsyncResult BeginSecurityTokenIsValid(string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("SecurityTokenIsValid", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the reply to bool. A null reply throws rather than being read as invalid.
            /// </summary>
            public bool EndSecurityTokenIsValid(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("SecurityTokenIsValid", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the token to be revoked as the only argument.
            /// </summary>
            public System.IAsyncResult BeginRevokeSecurityToken(string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("RevokeSecurityToken", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the revocation. It returns nothing, so a caller learns of a failure only
            /// through the exception EndInvoke rethrows.
            /// </summary>
            public void EndRevokeSecurityToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RevokeSecurityToken", _args, result);
            }
            
            /// <summary>
            /// Parameterless request for the service's version string.
            /// </summary>
            public System.IAsyncResult BeginGetWebServiceVersion(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetWebServiceVersion", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the version string unchanged. Any comparison against it is left to the
            /// caller.
            /// </summary>
            public string EndGetWebServiceVersion(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetWebServiceVersion", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The token is the only argument, unlike the lookups below where it follows one or
            /// more ids.
            /// </summary>
            public System.IAsyncResult BeginGetUserInfo(string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetUserInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to a single UserInfo, the element type of the array returned by
            /// EndGetEmailListTest.
            /// </summary>
            public Renmevik.DCPSecurity.Base.UserInfo EndGetUserInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.DCPSecurity.Base.UserInfo _result = ((Renmevik.DCPSecurity.Base.UserInfo)(base.EndInvoke("GetUserInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The token sits last, after the channel id. Every call in this code that takes a
            /// securityToken puts it in the last slot, with any ids before it.
            /// </summary>
            public System.IAsyncResult BeginGetUserChannelRights(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = channelId;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetUserChannelRights", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to UserChannelRights. A null reply is returned as null.
            /// </summary>
            public Renmevik.DCPSecurity.Base.UserChannelRights EndGetUserChannelRights(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.DCPSecurity.Base.UserChannelRights _result = ((Renmevik.DCPSecurity.Base.UserChannelRights)(base.EndInvoke("GetUserChannelRights", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Two longs (channel, then collection) come before the token. Because both ids are
            /// longs, swapping indexes 0 and 1 would compile.
            /// </summary>
            public System.IAsyncResult BeginGetUserCollectionRights(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetUserCollectionRights", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns UserCollectionRights, cast from the reply object.
            /// </summary>
            public Renmevik.DCPSecurity.Base.UserCollectionRights EndGetUserCollectionRights(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.DCPSecurity.Base.UserCollectionRights _result = ((Renmevik.DCPSecurity.Base.UserCollectionRights)(base.EndInvoke("GetUserCollectionRights", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Channel id at index 0 and token at index 1, the same layout as GetUserChannelRights.
            /// </summary>
            public System.IAsyncResult BeginGetVideoPlayerSettings(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = channelId;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetVideoPlayerSettings", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to VideoPlayerSettings from the Library.Web namespace.
            /// </summary>
            public Renmevik.Library.Web.VideoPlayerSettings EndGetVideoPlayerSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Web.VideoPlayerSettings _result = ((Renmevik.Library.Web.VideoPlayerSettings)(base.EndInvoke("GetVideoPlayerSettings", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes only the DCPReference, with no token, unlike the access checks that follow.
            /// </summary>
            public System.IAsyncResult BeginContentExistsInDatabase(Renmevik.Library.Base.DCPReference contentReference, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = contentReference;
                System.IAsyncResult _result = base.BeginInvoke("ContentExistsInDatabase", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the reply to bool, which throws if the reply is null or of another type.
            /// </summary>
            public bool EndContentExistsInDatabase(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("ContentExistsInDatabase", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Reference at index 0 and token at index 1. The same layout is used by
            /// CheckContentAccess, HasPublicReadAccessRights and GetLimitedSharingUrl.
            /// </summary>
            public System.IAsyncResult BeginHasReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = contentReference;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("HasReadAccessRights", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the bool answer for this reference and token.
            /// </summary>
            public bool EndHasReadAccessRights(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("HasReadAccessRights", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same arguments as the read-access check, but the reply is a ContentAccessFlags value
            /// instead of a bool.
            /// </summary>
            public System.IAsyncResult BeginCheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = contentReference;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("CheckContentAccess", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to ContentAccessFlags. The flags come back as the service set them.
            /// </summary>
            public Renmevik.Library.Web.ContentAccessFlags EndCheckContentAccess(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Web.ContentAccessFlags _result = ((Renmevik.Library.Web.ContentAccessFlags)(base.EndInvoke("CheckContentAccess", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the reference and token under the public read-access operation name.
            /// </summary>
            public System.IAsyncResult BeginHasPublicReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = contentReference;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("HasPublicReadAccessRights", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the bool reply, so null or a different type fails at the cast.
            /// </summary>
            public bool EndHasPublicReadAccessRights(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("HasPublicReadAccessRights", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Reference and token, in the same order as the access checks above.
            /// </summary>
            public System.IAsyncResult BeginGetLimitedSharingUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = contentReference;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetLimitedSharingUrl", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the URL as a string. A null reply is returned as null.
            /// </summary>
            public string EndGetLimitedSharingUrl(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetLimitedSharingUrl", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Channel id, then token.
            /// </summary>
            public System.IAsyncResult BeginGetChannelInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = channelId;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetChannelInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to ChannelBasic. The extended lookup below uses the same arguments
            /// but returns ChannelExtended.
            /// </summary>
            public Renmevik.Library.Base.ChannelBasic EndGetChannelInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.ChannelBasic _result = ((Renmevik.Library.Base.ChannelBasic)(base.EndInvoke("GetChannelInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same two arguments as GetChannelInfo, sent under a different operation name.
            /// </summary>
            public System.IAsyncResult BeginGetChannelExtendedInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = channelId;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetChannelExtendedInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the ChannelExtended reply.
            /// </summary>
            public Renmevik.Library.Base.ChannelExtended EndGetChannelExtendedInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.ChannelExtended _result = ((Renmevik.Library.Base.ChannelExtended)(base.EndInvoke("GetChannelExtendedInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Channel id at index 0, collection id at index 1 and token at index 2.
            /// </summary>
            public System.IAsyncResult BeginGetCollectionInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetCollectionInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to CollectionBasic.
            /// </summary>
            public Renmevik.Library.Base.CollectionBasic EndGetCollectionInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.CollectionBasic _result = ((Renmevik.Library.Base.CollectionBasic)(base.EndInvoke("GetCollectionInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same three-slot layout as GetCollectionInfo.
            /// </summary>
            public System.IAsyncResult BeginGetCollectionExtendedInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetCollectionExtendedInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns CollectionExtended, cast from the reply.
            /// </summary>
            public Renmevik.Library.Base.CollectionExtended EndGetCollectionExtendedInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.CollectionExtended _result = ((Renmevik.Library.Base.CollectionExtended)(base.EndInvoke("GetCollectionExtendedInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// channelId and matchId are both longs at indexes 0 and 1, so their order must follow
            /// the contract.
            /// </summary>
            public System.IAsyncResult BeginGetSourceCollectionIdList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = channelId;
                _args[1] = matchId;
                _args[2] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetSourceCollectionIdList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the long array of ids. A null reply stays null after the cast.
            /// </summary>
            public long[] EndGetSourceCollectionIdList(System.IAsyncResult result) {
                object[] _args = new object[0];
                long[] _result = ((long[])(base.EndInvoke("GetSourceCollectionIdList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same arguments as GetSourceCollectionIdList, but the reply carries full collection
            /// objects rather than ids.
            /// </summary>
            public System.IAsyncResult BeginGetSourceCollectionList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = channelId;
                _args[1] = matchId;
                _args[2] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetSourceCollectionList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to a CollectionBasic array.
            /// </summary>
            public Renmevik.Library.Base.CollectionBasic[] EndGetSourceCollectionList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.CollectionBasic[] _result = ((Renmevik.Library.Base.CollectionBasic[])(base.EndInvoke("GetSourceCollectionList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes four arguments: three long ids (channel, collection, match) at indexes 0 to 2
            /// and the token at index 3. All three ids share a type, so only the indexes keep them
            /// in order.
            /// </summary>
            public System.IAsyncResult BeginGetMatchInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = matchId;
                _args[3] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetMatchInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to MatchBasic.
            /// </summary>
            public Renmevik.Library.Base.MatchBasic EndGetMatchInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.MatchBasic _result = ((Renmevik.Library.Base.MatchBasic)(base.EndInvoke("GetMatchInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same four-slot layout as GetMatchInfo, sent under the extended operation name.
            /// </summary>
            public System.IAsyncResult BeginGetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = matchId;
                _args[3] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetMatchExtendedInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns MatchExtended, cast from the reply.
            /// </summary>
            public Renmevik.Library.Base.MatchExtended EndGetMatchExtendedInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.MatchExtended _result = ((Renmevik.Library.Base.MatchExtended)(base.EndInvoke("GetMatchExtendedInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same three ids and token as the match lookups, under the IsMatchFavorite operation
            /// name.
            /// </summary>
            public System.IAsyncResult BeginIsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = matchId;
                _args[3] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("IsMatchFavorite", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the reply to bool. A null reply throws rather than reading as false.
            /// </summary>
            public bool EndIsMatchFavorite(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("IsMatchFavorite", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The whole long array goes into slot 0 as one element rather than being spread out.
            /// For example, a list of three ids still gives an _args length of 2.
            /// </summary>
            public System.IAsyncResult BeginGetMatchInfoListFromId(long[] matchIdList, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = matchIdList;
                _args[1] = securityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetMatchInfoListFromId", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a MatchBasic array, the same element type that EndGetMatchInfoList returns.
            /// </summary>
            public Renmevik.Library.Base.MatchBasic[] EndGetMatchInfoListFromId(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.MatchBasic[] _result = ((Renmevik.Library.Base.MatchBasic[])(base.EndInvoke("GetMatchInfoListFromId", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes six arguments: channel and collection ids, the SearchContext, startIndex and
            /// endIndex, then the token. The two bounds are longs at slots 3 and 4, so swapping
            /// them would compile; the service decides how the range is read.
            /// </summary>
            public System.IAsyncResult BeginGetMatchInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = searchcontext;
                _args[3] = startIndex;
                _args[4] = endIndex;
                _args[5] = securityToken;
                // Returns the handle for this paged request. The result is read by
                // EndGetMatchInfoList below.
                System.IAsyncResult _result = base.BeginInvoke("GetMatchInfoList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to a MatchBasic array.
            /// </summary>
            public Renmevik.Library.Base.MatchBasic[] EndGetMatchInfoList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.MatchBasic[] _result = ((Renmevik.Library.Base.MatchBasic[])(base.EndInvoke("GetMatchInfoList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes the same leading arguments as GetMatchInfoList without the two bounds, so the
            /// search context sits at index 2 and the token at index 3.
            /// </summary>
            public System.IAsyncResult BeginGetMatchInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = searchcontext;
                _args[3] = securityToken;
                // Returns the handle for the count request, under the GetMatchInfoCount operation
                // name.
                System.IAsyncResult _result = base.BeginInvoke("GetMatchInfoCount", _args, callback, asyncState);
                return _result;
            }
        }
    }
}
