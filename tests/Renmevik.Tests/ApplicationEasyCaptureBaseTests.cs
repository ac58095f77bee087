using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Moq;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.DCPSecurity.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Publisher;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 044 (Renmevik.Application.EasyCaptureBase) without PresentationCore: the settings as the XML
    /// settings persister stores them, the configuration gates, the myRenmevik subscription, and
    /// the channel status and destination of a publication. The controller, the application view
    /// model and the wizards derive from 043's ViewModelBase and do not load under Mono.
    /// </summary>
    public class ApplicationEasyCaptureBaseTests
    {
        /// <summary>
        /// What XmlVersionableSettingsPersister does: serialize, deserialize, then Validate.
        /// </summary>
        private static T SaveAndLoad<T>(T settings, out string xml) where T : IVersionableSettings
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, settings);
                xml = writer.ToString();
            }
            T loaded;
            using (var reader = new StringReader(xml))
            {
                loaded = (T)serializer.Deserialize(reader);
            }
            // Validate runs after deserializing, so tests see values as Validate leaves them; a
            // LoginSettings saved with version 0.9 reads back as 1.0.
            loaded.Validate();
            return loaded;
        }

        [Fact]
        public void LoginSettings_KeepTheCredentialsEncryptedOnly_AndReadThemBack()
        {
            var settings = new LoginSettings
            {
                Username = "coach@example.org",
                Password = "s3cret",
                AutomaticLoginId = "auto-42",
                AccountId = 1234,
                DefaultChannel = 7,
                DefaultCollection = 8,
                Version = "0.9",
            };

            string xml;
            LoginSettings loaded = SaveAndLoad(settings, out xml);

            // The user name, password and account id must not appear as plain text in the XML;
            // only their encrypted forms are stored, yet they read back unchanged.
            Assert.DoesNotContain("coach@example.org", xml);
            Assert.DoesNotContain("s3cret", xml);
            Assert.DoesNotContain("1234", xml);
            Assert.Equal("coach@example.org", loaded.Username);
            Assert.Equal("s3cret", loaded.Password);
            Assert.Equal(1234, loaded.AccountId);
            Assert.Equal("auto-42", loaded.AutomaticLoginId);
            Assert.Equal(7, loaded.DefaultChannel);
            Assert.Equal(8, loaded.DefaultCollection);
            Assert.Equal("1.0", loaded.Version);

            // An empty user name is stored empty; an id that does not decrypt reads 0.
            loaded.Username = null;
            Assert.Equal(string.Empty, loaded.EncryptedUsername);
            loaded.EncryptedAccountId = "not encrypted";
            Assert.Equal(0, loaded.AccountId);
            // This drops the remembered channel 7 and collection 8 back to -1 for both.
            loaded.SetDefaultValueForChannelAndCollection();
            Assert.Equal(-1, loaded.DefaultChannel);
            Assert.Equal(-1, loaded.DefaultCollection);
        }

        [Fact]
        public void ActivationSettings_RoundTripTheActivation_AndHaveNoAccountUntilOneIsSet()
        {
            // A new ActivationSettings reports -1 as its account id until one is set.
            Assert.Equal(-1, new ActivationSettings().AccountId);

            var settings = new ActivationSettings
            {
                AccountId = 55,
                DeviceId = "device-1",
                SerializedActivationCode = "code",
                ActivationRequestTime = new DateTime(2024, 3, 1, 10, 0, 0),
            };
            string xml;
            ActivationSettings loaded = SaveAndLoad(settings, out xml);

            // Checked as >55< rather than 55, since the encrypted text or the stored time could
            // hold those digits by chance; only a plain element value of 55 is ruled out.
            Assert.DoesNotContain(">55<", xml);
            Assert.Equal(55, loaded.AccountId);
            Assert.Equal("device-1", loaded.DeviceId);
            Assert.Equal("code", loaded.SerializedActivationCode);
            Assert.Equal(new DateTime(2024, 3, 1, 10, 0, 0), loaded.ActivationRequestTime);
        }

        [Fact]
        public void SubscriptionSettings_RestoredForAnotherAccount_AreCleared_AndStayQuietWithoutAnAccount()
        {
            var settings = new myRenmevikSubscriptionSettings();
            var raised = new List<string>();
            settings.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // With no account set yet, setting IsValid raises nothing.
            settings.IsValid = true;
            Assert.Empty(raised);

            // Setting AccountId raises no PropertyChanged of its own; the other four are reported
            // in the order they are set.
            settings.AccountId = 10;
            settings.ChannelId = 99;
            settings.HasSubscription = true;
            settings.IsValid = true;
            settings.ExpirationDate = new DateTime(2030, 1, 1);
            Assert.Equal(new[] { "ChannelId", "HasSubscription", "IsValid", "ExpirationDate" }, raised);

            string xml;
            myRenmevikSubscriptionSettings loaded = SaveAndLoad(settings, out xml);
            Assert.Equal(99, loaded.ChannelId);
            Assert.True(loaded.IsValid);
            Assert.Equal(new DateTime(2030, 1, 1), loaded.ExpirationDate);

            // The restored values belong to whoever saved them: another account starts clean.
            loaded.AccountId = 11;
            Assert.False(loaded.IsValid);
            Assert.False(loaded.HasSubscription);
            Assert.Equal(-1, loaded.ChannelId);
            Assert.Equal(DateTime.MinValue, loaded.ExpirationDate);
        }

        /// <summary>
        /// Every mocked subscription belongs to account 10; only IsValid differs between callers.
        /// </summary>
        private static Mock<ImyRenmevikSubscription> Subscription(bool isValid)
        {
            var subscription = new Mock<ImyRenmevikSubscription>();
            subscription.SetupGet(x => x.IsValid).Returns(isValid);
            subscription.SetupGet(x => x.AccountId).Returns(10);
            return subscription;
        }

        [Fact]
        public void ApplicationConfiguration_GatesTheSpacesAndFeatures_OnBrandingAndAValidSubscription()
        {
            // Unbranded, cloud and camera are on even without a valid subscription, and the spaces
            // are the flags 1 | 2 = 3.
            var invalid = Subscription(false);
            var unbranded = new ApplicationConfiguration(invalid.Object);
            Assert.True(unbranded.CloudEnabled);
            Assert.True(unbranded.CameraEnabled);
            Assert.False(unbranded.ShowFavoritesMenu);
            Assert.False(unbranded.AllowDownload);
            Assert.False(unbranded.ForceLogin);
            Assert.Equal(1 | 2, unbranded.AvailableSpaces);

            // Branded with an invalid subscription, only space 16 is left, cloud is off, and login
            // is forced until anonymous login is allowed.
            var branded = new ApplicationConfiguration(invalid.Object) { IsBranded = true, IsUnlockable = true };
            Assert.False(branded.CloudEnabled);
            Assert.True(branded.ForceLogin);
            Assert.Equal(16, branded.AvailableSpaces);
            branded.AllowAnonymousLogin = true;
            Assert.False(branded.ForceLogin);

            var valid = Subscription(true);
            // A valid subscription on a branded, unlockable configuration opens all five spaces: 1
            // | 2 | 4 | 8 | 16 = 31.
            var unlocked = new ApplicationConfiguration(valid.Object) { IsBranded = true, IsUnlockable = true };
            Assert.True(unlocked.CloudEnabled);
            Assert.True(unlocked.AllowShareLink);
            Assert.Equal(1 | 2 | 4 | 8 | 16, unlocked.AvailableSpaces);
            // Without IsUnlockable a valid subscription gains nothing: still only space 16 and no
            // TV export.
            var locked = new ApplicationConfiguration(valid.Object) { IsBranded = true };
            Assert.False(locked.AllowExportToTv);
            Assert.Equal(16, locked.AvailableSpaces);

            // The licensed features need an activation; none is set here, so they stay off.
            Assert.False(unlocked.AllowLaunchApplication);
            Assert.False(unlocked.AllowEditRemoteDocument);
            Assert.False(unlocked.AllowIPCamera);
            // The constructor accepts a null subscription; the scratch pad is on unbranded and off
            // once branded and unlockable.
            Assert.True(new ApplicationConfiguration(null).AllowScratchPad);
            Assert.False(new ApplicationConfiguration(null) { IsBranded = true, IsUnlockable = true }.AllowScratchPad);

            // A change of validity tells the bindings that every gate may have moved.
            var raised = new List<string>();
            branded.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            invalid.Raise(x => x.PropertyChanged += null, new PropertyChangedEventArgs("IsValid"));
            Assert.Contains("AvailableSpaces", raised);
            Assert.Contains("CloudEnabled", raised);
            raised.Clear();
            // A change of any other subscription property, such as ChannelId, raises nothing.
            invalid.Raise(x => x.PropertyChanged += null, new PropertyChangedEventArgs("ChannelId"));
            Assert.Empty(raised);
        }

        private static Mock<ISessionManager> Session(bool loggedIn, UserInfo userInfo)
        {
            var session = new Mock<ISessionManager>();
            session.SetupGet(x => x.IsUserLoggedIn).Returns(loggedIn);
            session.SetupGet(x => x.UserInfo).Returns(userInfo);
            return session;
        }

        [Fact]
        public void Subscription_FollowsTheLoggedInUser_AndIsNeverValidWithoutAChannelStatus()
        {
            // PersonalChannelId is 0 and no channel status is set, so the subscription stays
            // invalid with ChannelId -1 despite a current licence.
            var user = new UserInfo { AccountId = 77, PersonalChannelId = 0, HasLicense = true, HasLicenseExpired = false };
            var session = Session(true, user);
            var subscription = new myRenmevikSubscription(session.Object) { Settings = new myRenmevikSubscriptionSettings() };
            var raised = new List<string>();
            subscription.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // Nothing is read from the session until it raises UserInfo; that event makes the
            // subscription take account 77 and report IsConnectedTo.
            session.Raise(x => x.PropertyChanged += null, new PropertyChangedEventArgs("UserInfo"));

            Assert.Equal(77, subscription.AccountId);
            Assert.True(subscription.IsConnectedTo);
            Assert.True(subscription.HasSubscription);
            Assert.False(subscription.IsValid);
            Assert.Equal(-1, subscription.ChannelId);
            Assert.Contains("IsConnectedTo", raised);

            // An expired licence is reported as such.
            user.HasLicenseExpired = true;
            // The expiry is picked up by RefreshSubscriptionStatus, so it is called after the user
            // object changes.
            subscription.RefreshSubscriptionStatus();
            Assert.True(subscription.HasExpired);
            Assert.False(subscription.IsValid);

            // Logging out forgets the account and everything it had.
            session.SetupGet(x => x.IsUserLoggedIn).Returns(false);
            session.Raise(x => x.PropertyChanged += null, new PropertyChangedEventArgs("IsUserLoggedIn"));
            // After logout the account id is 0, not the -1 the settings classes use for no
            // account.
            Assert.Equal(0, subscription.AccountId);
            Assert.False(subscription.IsConnectedTo);
            Assert.False(subscription.HasSubscription);
            Assert.False(subscription.HasExpired);
        }

        [Fact]
        public void ChannelManager_AllowsUploadingOnlyToAnOkChannelThatAllowsIt_AndTellsWhyNot()
        {
            var manager = new Mock<IChannelManager>();
            var viewModel = new ChannelManagerViewModel(manager.Object);
            // With no channel status from the manager, uploading is off and the status reads
            // ChannelIsOk.
            Assert.False(viewModel.CanUploadTo);
            Assert.Equal(ChannelStatusStateEnum.ChannelIsOk, viewModel.ChannelStatus);

            // CanUpload is true here, yet uploading stays off because the state is
            // QuotaHasBeenReached.
            var status = new ChannelStatus { State = ChannelStatusStateEnum.QuotaHasBeenReached, CanUpload = true, CanExpandQuota = true };
            manager.SetupGet(x => x.ChannelStatus).Returns(status);
            var raised = new List<string>();
            viewModel.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            manager.Raise(x => x.PropertyChanged += null, new PropertyChangedEventArgs("ChannelStatus"));

            Assert.Contains("CanUploadTo", raised);
            Assert.False(viewModel.CanUploadTo);
            Assert.Equal(ChannelStatusStateEnum.QuotaHasBeenReached, viewModel.ChannelStatus);
            Assert.True(viewModel.CanExpandQuota);
            Assert.False(viewModel.CanExtendValidity);

            // The view model reads the status object live: changing its fields moves CanUploadTo
            // with no new event raised.
            status.State = ChannelStatusStateEnum.ChannelIsOk;
            Assert.True(viewModel.CanUploadTo);
            status.CanUpload = false;
            Assert.False(viewModel.CanUploadTo);

            viewModel.Refresh();
            manager.Verify(x => x.Reset(), Times.Once());
        }

        /// <summary>
        /// Mocks the library retrievers; each collection retriever files itself under the pool id
        /// it is asked for, so a test can see which channels were queried and answer for one.
        /// </summary>
        private sealed class Platform
        {
            public readonly Mock<ISessionContext> Context = new Mock<ISessionContext>();
            public readonly Mock<IChannelListDataRetriever> Channels = new Mock<IChannelListDataRetriever>();
            public readonly Dictionary<long, Mock<ICollectionListDataRetriever>> Collections = new Dictionary<long, Mock<ICollectionListDataRetriever>>();
            public ContentPoolInfoServiceKind ChannelKind;

            public Platform()
            {
                var factory = new Mock<ILibraryDataRetrieverFactory>();
                factory.Setup(x => x.CreateChannelListDataRetriever()).Returns(Channels.Object);
                // A new retriever per call, so each channel's request gets its own.
                factory.Setup(x => x.CreateCollectionListDataRetriever()).Returns(() =>
                {
                    var retriever = new Mock<ICollectionListDataRetriever>();
                    retriever.Setup(x => x.RetrieveCollection(It.IsAny<ContentPoolInfoServiceKind>(), It.IsAny<ISessionManager>(), It.IsAny<long>(), It.IsAny<long>(), It.IsAny<long>()))
                        .Callback<ContentPoolInfoServiceKind, ISessionManager, long, long, long>((kind, session, poolId, start, end) => Collections[poolId] = retriever);
                    return retriever.Object;
                });
                // The service kind of the last channel request is kept for the test to check.
                Channels.Setup(x => x.RetrieveChannelList(It.IsAny<ContentPoolInfoServiceKind>(), It.IsAny<ISessionManager>(), It.IsAny<long>(), It.IsAny<long>()))
                    .Callback<ContentPoolInfoServiceKind, ISessionManager, long, long>((kind, session, start, end) => ChannelKind = kind);
                Context.SetupGet(x => x.LibraryDataRetrieverFactory).Returns(factory.Object);
                Context.SetupGet(x => x.SessionManager).Returns(new Mock<ISessionManager>().Object);
            }

            /// <summary>
            /// Raises ChannelListRetrieved as a server answer would; no ids gives an empty list.
            /// </summary>
            public void AnswerChannels(params long[] ids)
            {
                var list = new List<ContentPoolShortInfo>();
                foreach (long id in ids)
                    list.Add(new ContentPoolShortInfo { Id = id, Name = "Channel " + id });
                Channels.Raise(x => x.ChannelListRetrieved += null, (IEnumerable<ContentPoolShortInfo>)list);
            }

            public void AnswerCollections(long channelId, params long[] ids)
            {
                var list = new List<PoolCollectionInfo>();
                foreach (long id in ids)
                    list.Add(new PoolCollectionInfo { PoolId = channelId, CollectionId = id, CollectionName = "Collection " + id });
                // The dictionary indexer throws KeyNotFoundException when this channel's
                // collections were never asked for.
                Collections[channelId].Raise(x => x.CollectionListRetrieved += null, (IEnumerable<PoolCollectionInfo>)list);
            }
        }

        [Fact]
        public void UploadDestination_ChoosesTheRememberedChannelAndCollection_OrElseTheFirstOnes()
        {
            var platform = new Platform();
            var destination = new UploadDestinationViewModel();
            // Channel 20 and collection 202 are remembered before any list is asked for.
            destination.SetDefaultDestination(20, 202);
            destination.InitPresenterContext(platform.Context.Object);
            // Chaining off keeps the lister from asking every channel's collections, so only the
            // destination channel's are queried.
            destination.ChannelListerViewModel.ChainCollectionRetrieval = false;

            destination.ChannelListerViewModel.RetrieveChannelList();
            Assert.True(destination.ChannelListerViewModel.IsRetrievingData);
            Assert.Equal(ContentPoolInfoServiceKind.DocumentUploadToChannels, platform.ChannelKind);
            // Channel 20 is chosen over 10, the first in the answer, because it is remembered.
            platform.AnswerChannels(10, 20);

            Assert.False(destination.ChannelListerViewModel.IsRetrievingData);
            Assert.Equal(20, destination.DestinationChannel.Id);
            // Only the destination channel's collections are asked for, without chaining.
            Assert.Equal(new long[] { 20 }, new List<long>(platform.Collections.Keys).ToArray());
            platform.AnswerCollections(20, 201, 202);
            Assert.Equal(202, destination.DestinationCollection.Id);

            // Another channel: its collections, and the first one as none is remembered there.
            destination.DestinationChannel = destination.ChannelListerViewModel.UploadableChannelList[0];
            // Index 0 is channel 10; switching clears the collection until that channel's list
            // arrives, then its first one, 101, is chosen.
            Assert.Null(destination.DestinationCollection);
            platform.AnswerCollections(10, 101, 102);
            Assert.Equal(101, destination.DestinationCollection.Id);

            // A search narrows the list without changing the destination; clearing it lists all.
            var lister = destination.DestinationChannel.UploadableCollectionListViewModel;
            lister.SearchText = "102";
            Assert.Single(lister.CollectionList);
            Assert.Equal(101, destination.DestinationCollection.Id);
            lister.ClearSearch();
            Assert.Equal(2, lister.CollectionList.Count);
        }

        [Fact]
        public void UploadDestination_WithoutAChannel_OffersTheTrialChannelOnlyWhenAsked()
        {
            var platform = new Platform();
            var destination = new UploadDestinationViewModel();
            destination.InitPresenterContext(platform.Context.Object);
            destination.ChannelListerViewModel.RetrieveChannelList();
            // An empty answer leaves no destination while the trial channel is not listed.
            platform.AnswerChannels();
            Assert.Empty(destination.ChannelListerViewModel.UploadableChannelList);
            Assert.Null(destination.DestinationChannel);

            // With ListTrialChannel an empty answer gives a trial proxy, which has no collection
            // lister, no channel manager and no collection.
            destination.ChannelListerViewModel.ListTrialChannel = true;
            destination.ChannelListerViewModel.RetrieveChannelList();
            platform.AnswerChannels();
            Assert.True(destination.DestinationChannel.IsTrialProxy);
            Assert.Null(destination.DestinationChannel.UploadableCollectionListViewModel);
            Assert.Null(((IChannelManagerViewModelProvider)destination.DestinationChannel).ChannelManagerViewModel);
            Assert.Null(destination.DestinationCollection);
        }
    }
}
