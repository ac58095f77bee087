using Moq;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Publisher;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 046's organizer screens, through the neutral code they call without PresentationCore: the
    /// new-collection dialog's OK fills ChannelManagerViewModel.CollectionCreationInfo with the
    /// name and calls CreateCollection.
    /// </summary>
    public class EasyCaptureOrganizerTests
    {
        [Fact]
        public void NewCollectionDialogOk_SendsTheNamedRequestForTheChannel()
        {
            var manager = new Mock<IChannelManager>();
            manager.SetupGet(x => x.ChannelId).Returns(42);
            var viewModel = new ChannelManagerViewModel(manager.Object);

            viewModel.CollectionCreationInfo.CollectionName = "Season 2024";
            viewModel.CreateCollection();

            manager.Verify(x => x.CreateCollection(It.Is<CreateCollectionRequest>(r => r.CollectionName == "Season 2024" && r.ChannelId == 42)), Times.Once());
        }
    }
}
