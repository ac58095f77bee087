/*
 * Drives two publisher view models through Moq doubles instead of live services. The first test
 * hands the upload destination a mocked session context. That context's factory returns one mocked
 * channel retriever, and the test raises that retriever's ChannelListRetrieved event itself, so
 * the list arrives at once. It then checks that the lister's pick and the destination stay one and
 * the same object. The second test feeds ChannelManagerViewModel only through the mocked manager's
 * PropertyChanged and ChannelStatusRetrieveFailed events, and records which property names the
 * view model raises in turn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Moq;
using Renmevik.DCPSecurity.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Publisher;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 046's publish screen channel view (ChannelAdapter.cs's SelectedChannelView) through the 044
    /// view models it binds: the channel picked in the spinner is the upload destination, and the
    /// channel's quota, expiry and logo are read from its status.
    /// </summary>
    public class EasyCaptureOrglistsTests
    {
        [Fact]
        public void ChannelSpinner_PickedChannelIsTheUploadDestination_AndTheDefaultIsShownPicked()
        {
            // The channel retriever is kept in a variable so that its event can be raised later;
            // the factory returns this one instance on every call.
            var channels = new Mock<IChannelListDataRetriever>();
            var factory = new Mock<ILibraryDataRetrieverFactory>();
            factory.Setup(x => x.CreateChannelListDataRetriever()).Returns(channels.Object);
            // The lambda builds a new bare collection retriever on each call; as a loose mock it
            // answers every member with its default.
            factory.Setup(x => x.CreateCollectionListDataRetriever()).Returns(() => new Mock<ICollectionListDataRetriever>().Object);
            var context = new Mock<ISessionContext>();
            context.SetupGet(x => x.LibraryDataRetrieverFactory).Returns(factory.Object);

            var destination = new UploadDestinationViewModel();
            // Channel 20 is asked for as the default, so it must end up picked once the list
            // holding it arrives.
            destination.SetDefaultDestination(20, -1);
            // The context carries the mocked factory, which is how the lister's retrieval below
            // reaches the mocked channel retriever.
            destination.InitPresenterContext(context.Object);
            var lister = destination.ChannelListerViewModel;
            // Chained collection retrieval is turned off before retrieving, so the test only has
            // to answer the channel list.
            lister.ChainCollectionRetrieval = false;
            lister.RetrieveChannelList();
            // The cast chooses the IEnumerable handler signature; the list is delivered
            // synchronously, so the assertions after it see the filled lister.
            channels.Raise(x => x.ChannelListRetrieved += null, (IEnumerable<ContentPoolShortInfo>)new List<ContentPoolShortInfo>
            {
                new ContentPoolShortInfo { Id = 10, Name = "Channel 10" },
                new ContentPoolShortInfo { Id = 20, Name = "Channel 20" },
            });

            // Channel 20 is both listed and the default, so it is picked, and the destination is
            // that very object rather than a copy.
            Assert.Equal(20, lister.SelectedChannelId);
            Assert.Same(destination.DestinationChannel, lister.SelectedChannel);

            // A new pick by id changes the destination at once.
            lister.SelectedChannelId = 10;
            Assert.Equal(10, destination.DestinationChannel.Id);

            // An id that is not listed clears the pick and the destination.
            lister.SelectedChannelId = 99;
            Assert.Null(lister.SelectedChannel);
            Assert.Null(destination.DestinationChannel);
        }

        [Fact]
        public void ChannelManager_ReadsQuotaExpiryAndLogoFromTheStatus_AndKeepsTheRetrievalError()
        {
            var manager = new Mock<IChannelManager>();
            var viewModel = new ChannelManagerViewModel(manager.Object);
            // Before any status the quotas read -1; the percentage reads 0 rather than the 100
            // that -1 / -1 would give.
            Assert.Equal(-1L, viewModel.CurrentQuotaInBytes);
            Assert.Equal(-1L, viewModel.MaximalQuotaInBytes);
            Assert.Equal(0.0, viewModel.PercentQuota);

            var expiry = new DateTime(2027, 1, 31);
            // Current quota is larger than maximal, so the percentage is expected to go past 100.
            manager.SetupGet(x => x.ChannelStatus).Returns(new ChannelStatus { CurrentQuotaInMB = 1536, MaximalQuotaInMB = 1024, ExpirationDate = expiry, ChannelLogoUrl = "http://logo" });
            var raised = new List<string>();
            viewModel.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // Only a change named ChannelStatus on the manager makes the view model read the
            // status and raise its own changes.
            manager.Raise(x => x.PropertyChanged += null, new PropertyChangedEventArgs("ChannelStatus"));

            Assert.Contains("CurrentQuotaInBytes", raised);
            // Megabytes become bytes through two factors of 1024: 1536 MB is 1,610,612,736 bytes.
            Assert.Equal(1536L * 1024 * 1024, viewModel.CurrentQuotaInBytes);
            Assert.Equal(1024L * 1024 * 1024, viewModel.MaximalQuotaInBytes);
            // 1536 / 1024 = 1.5, shown as 150.0, so the percentage is not held at 100.
            Assert.Equal(150.0, viewModel.PercentQuota);
            Assert.Equal(expiry, viewModel.ExpirationDate);
            Assert.Equal("http://logo", viewModel.ChannelLogoUrl);

            var error = new InvalidOperationException("offline");
            // The failure event carries a sender and the exception; the view model keeps that
            // exact exception object and raises Error.
            manager.Raise(x => x.ChannelStatusRetrieveFailed += null, manager.Object, error);
            Assert.Same(error, viewModel.Error);
            Assert.Contains("Error", raised);
        }
    }
}
