/*
 * Round-trip tests for the web and app link classes. Each link is built from a content reference
 * (and, for web links, an application context), then parsed back and compared with what went in.
 * Foreign-scheme links are expected to throw ArgumentException in the parser's constructor. Links
 * that lack the query parts a parser needs are expected to give null.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Library.Web;
using Xunit;

namespace Renmevik.Tests
{
    public class LibraryWebTests
    {
        /// <summary>
        /// Every web link below is built or parsed under this base. The first test expects links
        /// under it to count as official production URLs that the apps must handle.
        /// </summary>
        const string SERVER = "http://www.renmevik.example/presenter";

        [Fact]
        public void WebLinkIsBuiltAndParsedBack()
        {
            var reference = new DCPReference(5, 7, 43);
            // The player context gets a longer five-part reference and the storyboard flag, so the
            // bookmark has more than the channel id to carry through the round trip.
            var player = new PlayerContext(new DCPReference(5, 7, 43, 11, 2)) { IsStoryboardOpen = true };
            var context = new ApplicationContext(5, ApplicationMode.ViewModeEnum.Player, null, player);
            var builder = new WebLinkBuilder(SERVER);
            // The bookmark is appended to the presenter URL. The prefix check expects the
            // reference under CR first, then the bookmark starting at the CL parameter.
            string url = builder.AppendApplicationContextBookmark(builder.BuildPresenterUrl(reference, true), context);
            Assert.StartsWith(SERVER + "/Player?CR=" + reference.ToPathStringForm() + "&CL=", url);

            var parser = new WebLinkParser(url);
            Assert.True(parser.IsOfficialRenmevikProductionUrl);
            Assert.True(parser.MustBeHandledByApps);
            IApplicationContext back = parser.GetApplicationContext();
            Assert.Equal(5, back.ChannelId);
            Assert.True(context.ReferToSameContext(back));
        }

        [Fact]
        public void CollectionLinkWithoutContextOpensTheOrganizer()
        {
            string url = new WebLinkBuilder(SERVER).BuildUrl(new DCPReference(5, 7));
            IApplicationContext back = new WebLinkParser(url).GetApplicationContext();
            // With no bookmark in the link, the parser is expected to fall back to Organizer mode
            // on the linked collection and leave the player context null.
            Assert.Equal(ApplicationMode.ViewModeEnum.Organizer, back.ApplicationMode.ViewMode);
            Assert.Equal(7, back.ContentContext.ContentCollectionId);
            Assert.Null(back.PlayerContext);
            // A path with no CR parameter gives no context at all, while a non-http scheme is
            // rejected as soon as the parser is constructed.
            Assert.Null(new WebLinkParser(SERVER + "/Videos").GetApplicationContext());
            Assert.Throws<ArgumentException>(() => new WebLinkParser("ftp://www.renmevik.example/Videos"));
        }

        [Fact]
        public void LimitedAccessRequestIsReadFromADispatchLink()
        {
            Guid access = Guid.NewGuid();
            // The dispatch link carries the collection reference plus sh and aid parameters. The
            // request takes its collection id from the reference and its access id from aid.
            var parser = new WebLinkParser(SERVER + "/Dispatch?CR=" + new DCPReference(5, 7).ToPathStringForm() + "&sh=LI&aid=" + access);
            Renmevik.DCPSecurity.Base.LimitedAccessRequest request = parser.GetLimitedAccessRequest();
            Assert.Equal(7, request.CollectionId);
            Assert.Equal(access, request.AccessId);
            Assert.True(parser.MustBeHandledByApps);
            // The same kind of link without the sh parameter yields no request.
            Assert.Null(new WebLinkParser(SERVER + "/Dispatch?CR=p5c7&aid=" + access).GetLimitedAccessRequest());
        }

        [Fact]
        public void AppLinkIsBuiltAndParsedBack()
        {
            Guid access = Guid.NewGuid();
            var reference = new DCPReference(5, 7, 43);
            // The email holds a slash and an at sign, so the round trip checks that both come back
            // unchanged from the link.
            var builder = new AppLinkBuilder("localhost") { UserEmail = "coach/a@club.example", AccessId = access };
            string link = builder.BuildCommandLink(AppLinkCommand.View, reference);

            var parser = new AppLinkParser(link);
            Assert.Equal("localhost", parser.HostName);
            Assert.Equal(AppLinkCommand.View, parser.Command);
            Assert.Equal("coach/a@club.example", parser.UserEmail);
            Assert.Equal(reference, parser.DCPReferenceCommandArg);
            Assert.Equal(access, parser.AccessId);
            // For this host the builder reports a fixed presenter host rather than the name passed
            // in.
            Assert.Equal("www.presenter.example", new AppLinkBuilder("club.example").HostName);
            // An http link is not an app link, so the parser's constructor throws.
            Assert.Throws<ArgumentException>(() => new AppLinkParser("http://localhost/View"));
        }
    }
}
