/*
 * Checks MatchShareItem, which turns a presenter match and the state of a video player into the
 * link shown for sharing. Each match mock carries a presenter context whose WebUrlBuilder is real
 * and whose session manager answers SERVER. The item's links can therefore be compared with links
 * built separately by WebLinkBuilder over the same server. The player mock supplies the position
 * and the current scene, or a single segment when it plays one alone. Public matches yield their
 * own link, private ones reuse the collection's limited link, and a match with no parents is
 * refused.
 */
using System;
using Moq;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Library.Web;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Player;
using Renmevik.ViewModel.Presenter;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 037 (Renmevik.ViewModel.Player) without PresentationCore: the match share item, which
    /// builds the link of the match shown in the player (mail and social links) through the
    /// session's web URL builder. Every other class of 037 derives from 043's ViewModelBase and
    /// does not load under Mono.
    /// </summary>
    public class ViewModelPlayerTests
    {
        /// <summary>
        /// Used by the mocked session manager and by the expected-link helper, so both sides build
        /// on one base.
        /// </summary>
        const string SERVER = "http://www.renmevik.example/presenter";

        /// <summary>
        /// The references nest by prefix: collection (5, 7), match (5, 7, 43), scene (5, 7, 43, 2)
        /// and, in the segment test, (5, 7, 43, 2, 9).
        /// </summary>
        static readonly DCPReference MATCH = new DCPReference(5, 7, 43);
        static readonly DCPReference SCENE = new DCPReference(5, 7, 43, 2);

        /// <summary>
        /// Builds the expected link directly through WebLinkBuilder, outside the item under test.
        /// </summary>
        static string Link(DCPReference reference)
        {
            return new WebLinkBuilder(SERVER).BuildUrl(reference);
        }

        /// <summary>
        /// The match answers its parent collection, reference, public flag and presenter context.
        /// The collection answers a channel, its own reference and the limited link that is used
        /// when the match is not public.
        /// </summary>
        static Mock<IPresenterItemMatch> Match(bool isPublic, string limitedSharingUrl)
        {
            var session = new Mock<ISessionManager>();
            session.Setup(s => s.Server).Returns(SERVER);
            var presenter = new Mock<IPresenterContext>();
            presenter.Setup(p => p.SessionManager).Returns(session.Object);
            // The builder is given the presenter mock itself, whose SessionManager is set up just
            // above.
            presenter.Setup(p => p.WebUrlBuilder).Returns(new WebUrlBuilder(presenter.Object));

            var collection = new Mock<IPresenterItemCollection>();
            collection.Setup(c => c.ParentChannel).Returns(new Mock<IPresenterItemChannel>().Object);
            collection.Setup(c => c.ContentReference).Returns(new DCPReference(5, 7));
            collection.Setup(c => c.LimitedSharingUrl).Returns(limitedSharingUrl);
            var match = new Mock<IPresenterItemMatch>();
            match.Setup(m => m.ParentCollection).Returns(collection.Object);
            match.Setup(m => m.ContentReference).Returns(MATCH);
            match.Setup(m => m.HasPublicReadAccess).Returns(isPublic);
            match.Setup(m => m.PresenterContext).Returns(presenter.Object);
            return match;
        }

        /// <summary>
        /// The scene becomes CurrentSection, and the position is compared with CueIn in the segment
        /// test.
        /// </summary>
        static Mock<IVideoPlayerViewModel> Player(long position)
        {
            var scene = new Mock<IPresenterItemScene>();
            scene.Setup(s => s.ContentReference).Returns(SCENE);
            var player = new Mock<IVideoPlayerViewModel>();
            player.Setup(p => p.VideoPosition).Returns(position);
            player.Setup(p => p.CurrentSection).Returns(scene.Object);
            return player;
        }

        [Fact]
        public void PublicMatch_IsSharedFromItsBeginning_OrFromTheCurrentPositionInTheScene_WithTheSelectionAsBookmark()
        {
            var contexts = new Mock<IPlayerContextFactory>();
            // The factory wraps any reference in a PlayerContext; the other tests pass null for
            // it.
            contexts.Setup(f => f.CreatePlayerContext(It.IsAny<DCPReference>())).Returns((DCPReference r) => new PlayerContext(r));
            var share = new MatchShareItem(Player(12000).Object, contexts.Object) { Match = Match(true, null).Object };

            Assert.Equal("Share this video", share.Title);
            Assert.True(share.HasSocialNetworkView);
            Assert.True(share.Flag0 && share.Flag2 && share.HasFlags);
            // By default the link is the match's own, followed by a '#' fragment whose content is
            // not checked.
            Assert.StartsWith(Link(MATCH) + "#", share.Code);

            share.Flag0 = false;
            Assert.Equal(Link(MATCH), share.Code);

            // Turning Flag1 on clears Flag2, and the link becomes a copy of the scene reference
            // placed at the player's 12000.
            share.Flag1 = true;
            Assert.False(share.Flag2);
            Assert.Equal(Link(new DCPReference(SCENE) { Position = 12000 }), share.Code);
        }

        [Fact]
        public void PrivateMatch_IsSharedThroughTheCollectionsLimitedLink_OrNotAtAll()
        {
            var player = Player(12000).Object;
            string limited = SERVER + "/Dispatch?CR=" + new DCPReference(5, 7).ToPathStringForm() + "&sh=LI&aid=" + Guid.NewGuid();

            var share = new MatchShareItem(player, null) { Match = Match(false, limited).Object };
            Assert.True(share.HasSocialNetworkView);
            // The item swaps the collection's path form inside the limited link for the match's,
            // keeping the server and the aid value.
            Assert.Equal(limited.Replace(new DCPReference(5, 7).ToPathStringForm(), MATCH.ToPathStringForm()), share.Code);

            share.Match = Match(false, null).Object;
            Assert.False(share.HasSocialNetworkView);
            Assert.Equal(string.Empty, share.Code);

            // An empty Moq mock answers null for its parent collection and its presenter context,
            // and assigning it throws.
            var orphan = new Mock<IPresenterItemMatch>();
            Assert.Throws<PresenterViewModelException>(() => share.Match = orphan.Object);
        }

        [Fact]
        public void SegmentPlayedAlone_IsSharedFromItsStart_OrFromThePositionWithinIt()
        {
            var segmentReference = new DCPReference(5, 7, 43, 2, 9) { Position = 700 };
            var segment = new Mock<IPresenterItemSegment>();
            segment.Setup(s => s.ContentReference).Returns(segmentReference);
            // The player at 12500 lies 12500 - 10000 = 2500 into the segment, which starts at
            // cue-in 10000.
            segment.Setup(s => s.CueIn).Returns(10000);
            var player = Player(12500);
            // In single-sector mode the item takes SingleSector instead of CurrentSection.
            player.Setup(p => p.IsSingleSectorMode).Returns(true);
            player.Setup(p => p.SingleSector).Returns(segment.Object);
            var share = new MatchShareItem(player.Object, null) { Match = Match(true, null).Object };

            Assert.Equal(Link(new DCPReference(segmentReference) { Position = 0 }), share.Code);
            share.Flag1 = true;
            Assert.Equal(Link(new DCPReference(segmentReference) { Position = 2500 }), share.Code);
            // The item shares a copy, so the segment's own reference keeps its 700.
            Assert.Equal(700, segmentReference.Position);
        }
    }
}
