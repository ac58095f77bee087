/*
 * Checks the sign-in flow, activation code checking, paging strategies and settings round trips of
 * Renmevik.ViewModel.Session. SignInFlow runs through QuietSignInFlow against a Session helper.
 * Its mocked session manager raises each answer event from inside the called method, so every flow
 * step gets its answer before the call returns. Keys builds activation codes with freshly
 * generated RSA key pairs, in the form ActivationHelpers checks. The paging strategies work
 * against a mocked content lister and are driven by plain calls or by its ContentCount change
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Moq;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 042 (Renmevik.ViewModel.Session) without PresentationCore: the sign-in flow (on stubs/MicroFlow)
    /// against the session manager its caller hands in, the activation code check, and the paging
    /// strategies. The view models derive from 043's ViewModelBase and do not load under Mono; nor do
    /// the flow's direct and saved-login paths, whose activities read SignInViewModel's dev-server prefix.
    /// </summary>
    public class ViewModelSessionTests
    {
        /// <summary>The session the program hands to SignInFlow: a session manager that answers at once.</summary>
        private sealed class Session
        {
            /// <summary>
            /// Calls records each SignIn the flow makes, so the tests can count them and read the
            /// email used.
            /// </summary>
            public readonly Mock<ISessionManager> Manager = new Mock<ISessionManager>();
            public readonly Mock<ISessionContext> Context = new Mock<ISessionContext>();
            public readonly List<string> Calls = new List<string>();

            public Session()
            {
                // Server becomes a stored property, so a value the flow sets reads back.
                Manager.SetupProperty(m => m.Server);
                // The flow reaches the manager through the SessionContext it is given.
                Context.Setup(c => c.SessionManager).Returns(Manager.Object);
            }

            public void AnswerSignIn(SignInResponse response, Exception error = null)
            {
                // Only the ExternalLoginInfo overload answers; the tests verify that the LoginInfo
                // overload is never called.
                Manager.Setup(m => m.SignIn(It.IsAny<ExternalLoginInfo>())).Callback<ExternalLoginInfo>(info =>
                {
                    Calls.Add("SignIn " + info.UserEmail);
                    // The event arguments are sender, response and error, in that order. Raising
                    // inside the callback delivers the answer before SignIn returns.
                    Manager.Raise(m => m.SignInResponse += null, Manager.Object, response, error);
                });
            }
        }

        /// <summary>
        /// The status is stored as its int value, and the user is account 7 unless another is
        /// given.
        /// </summary>
        private static SignInResponse Response(SignInOperationStatusEnum status, bool hasLicense, int accountId = 7)
        {
            return new SignInResponse
            {
                OperationStatusAsInt = (int)status,
                SignedInUserInfo = new UserInfo { AccountId = accountId, HasLicense = hasLicense },
            };
        }

        private static ExternalLoginInfo External()
        {
            return new ExternalLoginInfo { UserEmail = "joe@example.org" };
        }

        /// <summary>Runs the flow to its end; a fault that no handler took fails the test.</summary>
        private static void Run(SignInFlow flow)
        {
            // Wait returns false after ten seconds, so a flow that never ends fails the test
            // instead of hanging it.
            Assert.True(flow.RunAsync().Wait(TimeSpan.FromSeconds(10)), "the flow did not end");
        }

        [Fact]
        public void SignInFlow_External_SignsInWithTheExternalAccount_AndKeepsTheResponse()
        {
            var session = new Session();
            var response = Response(SignInOperationStatusEnum.SignInOk, hasLicense: false);
            session.AnswerSignIn(response);
            // The external account wins over a username and password.
            var flow = new QuietSignInFlow { ExternalLoginInfo = External(), Username = "joe", Password = "pw", SessionContext = session.Context.Object };

            Run(flow);

            // There is one external sign-in with the external email, and the username and password
            // went unused.
            Assert.Equal(new[] { "SignIn joe@example.org" }, session.Calls);
            Assert.Same(response, flow.SignInResponse.CurrentValue);
            // The response has no license, so no activation is created.
            session.Manager.Verify(m => m.SignIn(It.IsAny<LoginInfo>()), Times.Never());
            session.Manager.Verify(m => m.CreateActivation(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Guid>()), Times.Never());
        }

        [Fact]
        public void SignInFlow_Anonymous_RefreshesTheToken_AndSignsNobodyIn()
        {
            var session = new Session();
            // RefreshToken announces a SecurityToken change straight away, as a finished refresh
            // would.
            session.Manager.SetupGet(m => m.SecurityToken).Returns("token");
            session.Manager.Setup(m => m.RefreshToken()).Callback(() =>
                session.Manager.Raise(m => m.PropertyChanged += null, new PropertyChangedEventArgs("SecurityToken")));
            // Anonymous wins over the username and password.
            var flow = new QuietSignInFlow { SignInAnonymously = true, Username = "joe", Password = "pw", SessionContext = session.Context.Object };

            Run(flow);

            session.Manager.Verify(m => m.RefreshToken(), Times.Once());
            session.Manager.Verify(m => m.SignIn(It.IsAny<LoginInfo>()), Times.Never());
            // Anonymous sign-in leaves no response.
            Assert.Null(flow.SignInResponse.CurrentValue);
        }

        [Fact]
        public void SignInFlow_Failures_EndInTheFaultHandler_WithoutActivation()
        {
            // The service answers with an exception: the flow ends normally with no response.
            var session = new Session();
            // A null response is paired with a TimeoutException.
            session.AnswerSignIn(null, new TimeoutException());
            var flow = new QuietSignInFlow { ExternalLoginInfo = External(), SessionContext = session.Context.Object };
            Run(flow);
            // The flow asked once and did not retry.
            Assert.Single(session.Calls);
            Assert.Null(flow.SignInResponse.CurrentValue);

            // No credentials at all: straight to the fault handler, the server is not asked.
            var empty = new Session();
            // A username with an empty password counts as no credentials.
            var noInput = new QuietSignInFlow { Username = "joe", Password = "", SessionContext = empty.Context.Object };
            Run(noInput);
            empty.Manager.Verify(m => m.SignIn(It.IsAny<LoginInfo>()), Times.Never());
        }

        [Fact]
        public void SignInFlow_LicensedUserWithoutActivationCode_CreatesAnActivation()
        {
            var session = new Session();
            session.AnswerSignIn(Response(SignInOperationStatusEnum.SignInOk, hasLicense: true));
            var productId = Guid.NewGuid();
            var result = new CreateActivationResult { OperationStatus = CreateActivationOperationStatusEnum.CreateActivationOk, ActivationCode = "code" };
            // Only these exact arguments raise CreateActivationResult, so the flow must pass on
            // the device id, device name and product id from its own properties.
            session.Manager.Setup(m => m.CreateActivation("device", "tablet", productId)).Callback(() =>
                session.Manager.Raise(m => m.CreateActivationResult += null, session.Manager.Object, result));
            // The activation settings mock answers default values, so it holds no saved code.
            var flow = new QuietSignInFlow
            {
                ExternalLoginInfo = External(), SessionContext = session.Context.Object,
                ActivationSettings = new Mock<IActivationSettings>().Object, ActivationProductPublicKey = "unused",
                DeviceId = "device", DeviceName = "tablet", ProductId = productId,
            };

            Run(flow);

            // The flow keeps the exact result object it was handed.
            Assert.Same(result, flow.CreateActivationResult.CurrentValue);
        }

        [Fact]
        public void ActivationHelpers_RefusesACodeNotSignedByTheProduct_AndAnswersNoFeature()
        {
            var signer = new Keys();
            // This is a code refreshed every 30 days and usable offline until 90 days from now,
            // for device "device" and account 7.
            var code = signer.Code(TimeSpan.FromDays(30), DateTime.UtcNow.AddDays(90), "device", 7);
            var helpers = new ActivationHelpers();

            // A second Keys has its own product key pair, so the signer's signature cannot verify
            // against it.
            Assert.Equal(VerifyActivationCodeOperationStatusEnum.SignatureCheckFailed, helpers.VerifyActivationCode(code, new Keys().ProductPublicKey).OperationStatus);
            // VerifyFeature answers Guid.Empty for the very feature, key, device and account that
            // the code was signed with.
            Assert.Equal(Guid.Empty, helpers.VerifyFeature(Keys.FeatureId, signer.FeaturePublicKey, "device", 7));
            // Text that is not an encoded code gets a different status from a failed signature.
            Assert.Equal(VerifyActivationCodeOperationStatusEnum.VerifyActivationCodeNotOk,
                helpers.VerifyActivationCode("not a code", signer.ProductPublicKey).OperationStatus);
        }

        [Fact]
        public void ReplacePagingStrategy_PagesThroughTheList_AndClampsTheLastPage()
        {
            var lister = new Mock<IContentListerViewModel>();
            lister.SetupGet(l => l.HasContentData).Returns(true);
            // There are 10 items a page, so 25 items make ceil(25 / 10) = 3 pages, with indices 0
            // to 2.
            var strategy = new ReplacePagingStrategy(lister.Object, 10);
            strategy.ChangeTotalItemCount(25);

            Assert.Equal(3, strategy.TotalPageCount);
            Assert.False(strategy.CanDecrementPageIndex());
            strategy.GoToLastPage();
            Assert.Equal(2, strategy.CurrentPageIndex);
            // The last page starts at item 20 and ends at index 24, the last item, rather than at
            // 29.
            Assert.Equal(20, strategy.GetNextStartItemIndex());
            Assert.Equal(24, strategy.GetNextEndItemIndex());
            Assert.False(strategy.CanIncrementPageIndex());
            // Index 7 is past the last page.
            Assert.False(strategy.CanSelectPage(7));
            // There was one clear and one display in all, so only the move to the last page
            // reloaded the list.
            lister.Verify(l => l.ClearContent(), Times.Once());
            lister.Verify(l => l.DisplayContent(), Times.Once());

            // Page 2 at 10 a page is page 1 at 20 a page.
            strategy.ChangeItemPerPage(20);
            // Item 20 at 20 items a page falls on page index 20 / 20 = 1.
            Assert.Equal(1, strategy.CurrentPageIndex);
            // 25 items at 20 a page make two pages, fewer than the 5 allowed.
            Assert.Equal(new long[] { 0, 1 }, strategy.GetPageIndexList(5));
        }

        [Fact]
        public void AddPagingStrategy_FetchesTheNextBlock_UpToTheLastItem()
        {
            var lister = new Mock<IContentListerViewModel>();
            // Blocks of 10 items are added to the list instead of pages being replaced.
            var strategy = new AddPagingStrategy(lister.Object, 10);
            strategy.ChangeTotalItemCount(25);

            // With no content loaded yet, items are still to be added, and the first block is
            // items 0 to 9.
            Assert.True(strategy.ShouldAddItems());
            Assert.Equal(0, strategy.GetNextStartItemIndex());
            Assert.Equal(9, strategy.GetNextEndItemIndex());

            lister.SetupGet(l => l.ContentCount).Returns(20);
            // The strategy rereads ContentCount when the lister announces a change. The next block
            // starts at 20 and stops at index 24, the last of 25.
            lister.Raise(l => l.PropertyChanged += null, new PropertyChangedEventArgs("ContentCount"));
            Assert.Equal(20, strategy.GetNextStartItemIndex());
            Assert.Equal(24, strategy.GetNextEndItemIndex());
            Assert.True(strategy.CanIncrementPageIndex());

            lister.SetupGet(l => l.ContentCount).Returns(25);
            lister.Raise(l => l.PropertyChanged += null, new PropertyChangedEventArgs("ContentCount"));
            // All 25 items are loaded, so there is nothing more to fetch.
            Assert.False(strategy.CanIncrementPageIndex());
            // Added blocks cannot be stepped back through, so going back throws.
            Assert.Throws<NotSupportedException>(() => strategy.DecrementPageIndex());
        }

        [Fact]
        public void Settings_SavedAndLoadedAsTheSettingsPersisterDoes_KeepTheirValues()
        {
            // XmlVersionableSettingsPersister (043, on ViewModelBase) writes the concrete type with
            // XmlSerializer, reads it back and validates it.
            var saved = new EasyCaptureSettings { ShowHelp = true, RecordingProfile = RecordingProfileEnum.Custom, RecordingWidth = 1280, DefaultBrandedChannel = 42 };
            saved.ShowIntro = false;
            // An older version, which Validate raises to "1.0" while keeping every value checked
            // below.
            saved.Version = "0.9";
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(EasyCaptureSettings));
            var text = new StringWriter();
            serializer.Serialize(text, saved);

            var loaded = (EasyCaptureSettings)serializer.Deserialize(new StringReader(text.ToString()));
            // Validate runs after reading, as the persister does.
            loaded.Validate();

            Assert.True(loaded.ShowHelp);
            Assert.False(loaded.ShowIntro);
            Assert.Equal(RecordingProfileEnum.Custom, loaded.RecordingProfile);
            Assert.Equal(1280, loaded.RecordingWidth);
            Assert.Equal(42, loaded.DefaultBrandedChannel);
            Assert.Equal("1.0", loaded.Version);
            // A version that is not a number makes Validate throw.
            Assert.Throws<ArgumentException>(() => new RenmevikPlayerSettings { Version = "one" }.Validate());
        }

        /// <summary>
        /// SignInFlow as the program builds it, without its execution logger: SignInFlowLogger writes
        /// through 043's ViewModelBase.SystemUIHandlerStatic, which needs PresentationCore.
        /// </summary>
        private sealed class QuietSignInFlow : SignInFlow
        {
            /// <summary>
            /// Returning null gives the flow no execution logger.
            /// </summary>
            protected override MicroFlow.ILogger CreateFlowExecutionLogger()
            {
                return null;
            }
        }

        /// <summary>The platform's side of an activation: a product key and a feature key.</summary>
        private sealed class Keys
        {
            /// <summary>
            /// These are static, so every Keys shares one feature id and value, generated once per
            /// process.
            /// </summary>
            public static readonly Guid FeatureId = Guid.NewGuid();
            public static readonly Guid FeatureValue = Guid.NewGuid();

            /// <summary>
            /// Each Keys has its own 1024-bit pairs: one signs the code, the other signs each
            /// feature.
            /// </summary>
            private readonly RSACryptoServiceProvider m_product = new RSACryptoServiceProvider(1024);
            private readonly RSACryptoServiceProvider m_feature = new RSACryptoServiceProvider(1024);

            /// <summary>
            /// ToXmlString(false) exports only the public parts, which is all a verifier holds.
            /// </summary>
            public string ProductPublicKey { get { return m_product.ToXmlString(false); } }

            public string FeaturePublicKey { get { return m_feature.ToXmlString(false); } }

            /// <summary>
            /// The feature signature covers the id, device, account and value joined by '|'. The
            /// product signature covers the serialized ActivationCodeData. The signed envelope is
            /// then serialized again and Base64-encoded.
            /// </summary>
            public string Code(TimeSpan refreshPeriod, DateTime offlineUsageEnd, string deviceId, int accountId)
            {
                // For device "device" and account 7 this reads FeatureId|device|7|FeatureValue,
                // with both Guids in their string form.
                var signedText = string.Join("|", FeatureId, deviceId, accountId, FeatureValue);
                var data = Write(new ActivationCodeData
                {
                    RefreshPeriod = refreshPeriod,
                    OfflineUsageEndTime = offlineUsageEnd,
                    Features = new List<ActivationFeature>
                    {
                        new ActivationFeature { FeatureId = FeatureId, Value = FeatureValue, Signature = m_feature.SignData(Encoding.UTF8.GetBytes(signedText), "SHA256") },
                    },
                });
                // The product key signs the exact data bytes placed in the envelope, so a verifier
                // must check those bytes as they stand.
                return Convert.ToBase64String(Write(new ActivationCode { Data = data, Signature = m_product.SignData(data, "SHA256") }));
            }

            /// <summary>
            /// Serializes with DataContractSerializer into memory; ToArray copies out every written
            /// byte.
            /// </summary>
            private static byte[] Write<T>(T value)
            {
                using (var stream = new MemoryStream())
                {
                    new DataContractSerializer(typeof(T)).WriteObject(stream, value);
                    return stream.ToArray();
                }
            }
        }
    }
}
