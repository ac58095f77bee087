/*
 * Tests the application-level code that starts the presenter. An ApplicationContext holding a
 * PlayerContext is turned into its string form and back. InitParams is parsed from a dictionary of
 * plug-in parameters, rebuilt as a parameter string and embed code, and parsed again. Embedded and
 * stand-alone starts are compared on the playlists in their parameters, push notifications are
 * turned into player or organizer contexts, and FieldLengthValidator is run on a document.
 */
using System.Collections.Generic;
using System.Linq;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.LibraryCore.WebServices;
using Xunit;

namespace Renmevik.Tests
{
    public class LibraryCommonTests
    {
        /// <summary>
        /// Every storyboard field is set away from its default, so the round trip shows that each
        /// one survives.
        /// </summary>
        static PlayerContext NewPlayerContext(DCPReference reference)
        {
            var keywords = new KeywordList();
            keywords.Add(new Keyword(new[] { "Phase", "Attack" }));
            return new PlayerContext(reference) { IsStoryboardOpen = true, StoryboardFilter = "corner", FilterMask = 6, StoryboardKeywordListFilter = keywords };
        }

        [Fact]
        public void PlayerContextGoesThroughItsBase64FormAndBack()
        {
            var player = NewPlayerContext(new DCPReference(5, 7, 43, 11, 2));
            var context = new ApplicationContext(5, ApplicationMode.ViewModeEnum.Player, null, player);

            // The test name calls this form base64; reading text that does not decode gives null
            // instead of an exception.
            string text = ApplicationContext.ToStringRepresentation(context);
            IApplicationContext back = ApplicationContext.FromStringRepresentation(text);

            Assert.True(context.ReferToSameContext(back));
            Assert.Equal(5, back.ChannelId);
            Assert.Equal(ApplicationMode.ViewModeEnum.Player, back.ApplicationMode.ViewMode);
            Assert.Equal("corner", back.PlayerContext.StoryboardFilter);
            Assert.Equal(6, back.PlayerContext.FilterMask);
            // References are compared through their path string form.
            Assert.Equal(player.PlayerContentReference.ToPathStringForm(), back.PlayerContext.PlayerContentReference.ToPathStringForm());
            // Keyword levels are joined with a dot in ToString.
            Assert.Equal("Phase.Attack", back.PlayerContext.StoryboardKeywordListFilter.Single().ToString());
            Assert.Null(ApplicationContext.FromStringRepresentation("not base64"));
        }

        [Fact]
        public void PlayerContextOfAnotherChannelIsDropped()
        {
            // The context is for channel 5 while the reference's first id is 6, and the
            // constructor drops the player context.
            var context = new ApplicationContext(5, ApplicationMode.ViewModeEnum.Player, null, NewPlayerContext(new DCPReference(6, 7, 43)));
            Assert.Null(context.PlayerContext);
        }

        [Fact]
        public void InitParamsAreParsedAndBuilt()
        {
            var init = new InitParams();
            // Values are all strings: autoPlay "1" is read as true and itemmPerPageList as ids
            // separated by semicolons.
            init.Init(new Dictionary<string, string> {
                { "poolId", "5" }, { "collectionId", "7" }, { "matchId", "43" },
                { "videoWidth", "640" }, { "playListWidth", "300" }, { "autoPlay", "1" }, { "threshold", "0.5" },
                { "itemmPerPageList", "12;36" }, { "server", "http://dcp.example/WebPresenter" } });
            // The three ids build the content reference.
            Assert.Equal(new DCPReference(5, 7, 43), init.ContentReference);
            Assert.Equal(640, init.VideoWidth);
            Assert.True(init.AutoPlay);
            Assert.Equal(new long[] { 12, 36 }, init.ItemPerPageList);

            // The built string is the plug-in's "key=value,key=value" parameter list.
            var again = new InitParams();
            // This parse depends on no value holding a comma or an equals sign; the server address
            // here has neither.
            again.Init(init.GetInitParamString(false, false).Split(',').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]));
            Assert.Equal(init.ContentReference, again.ContentReference);
            Assert.Equal(640, again.VideoWidth);
            Assert.True(again.AutoPlay);
            // The threshold, given but not checked on the first parse, is checked after the
            // rebuilt string is read.
            Assert.Equal(0.5, again.Threshold);
            Assert.Equal(new long[] { 12, 36 }, again.ItemPerPageList);

            string embed = init.GetEmbedCode(true);
            // 940 equals 640 + 300, the video and playlist widths given above.
            Assert.Contains("width='940'", embed);
            // The application package path is built from the server parameter.
            Assert.Contains("value='http://dcp.example/WebPresenter/ClientBin/WebPresenterApp.xap'", embed);
            // No securityToken appears in the embed code made here.
            Assert.DoesNotContain("securityToken", embed);
        }

        [Fact]
        public void EmbeddedStartKeepsThePlaylistsOfItsParameters()
        {
            // As App.CreateInitParams makes them: the type first, then the plug-in's parameters.
            var parameters = new Dictionary<string, string> { { "poolId", "5" }, { "playLists", "<Pll><s><n>Goals</n><mc>20</mc></s></Pll>" } };
            // The application type is set before Init, which decides whether the playlists in the
            // parameters are used.
            var embedded = new InitParams { ApplicationType = ApplicationType.Embedded };
            embedded.Init(parameters);
            Assert.True(embedded.IsEmbedded);
            Assert.True(new Renmevik.Model.WebPresenter.PresenterData(null, embedded).PlaylistManager.HasPlaylists);
            // The playlist's mc value of 20 becomes its MaxResultItemCount.
            Assert.Equal(20, embedded.PlaylistList.Single().MaxResultItemCount);

            var hosted = new InitParams { ApplicationType = ApplicationType.StandAlone };
            hosted.Init(parameters);
            Assert.False(hosted.IsEmbedded);
            // With the same parameters, a stand-alone start ends up with no playlists.
            Assert.False(new Renmevik.Model.WebPresenter.PresenterData(null, hosted).PlaylistManager.HasPlaylists);
        }

        [Fact]
        public void PushNotificationOpensThePlayerOrTheOrganizer()
        {
            // A reference with three ids opens the player on that content.
            var toMatch = new ContentPushNotification { DCPReference = new DCPReference(5, 7, 43) };
            IApplicationContext player = PushNotificationToApplicationContext.CreateApplicationContext(toMatch);
            Assert.Equal(ApplicationMode.ViewModeEnum.Player, player.ApplicationMode.ViewMode);
            Assert.Equal(toMatch.DCPReference, player.PlayerContext.PlayerContentReference);

            var toCollection = new ContentPushNotification { DCPReference = new DCPReference(5, 7) };
            // A reference with two ids opens the organizer on collection 7, with the sort given
            // here.
            IApplicationContext organizer = PushNotificationToApplicationContext.CreateApplicationContext(toCollection, SortingContext.SortOrderEnum.OrderByDate, true);
            Assert.Equal(ApplicationMode.ViewModeEnum.Organizer, organizer.ApplicationMode.ViewMode);
            Assert.Equal(7, organizer.ContentContext.ContentCollectionId);
            Assert.Equal(SortingContext.SortOrderEnum.OrderByDate, organizer.ContentContext.SearchContext.SortingContext.SortOrder);
        }

        [Fact]
        public void FieldLengthValidatorReportsTheFirstFaultyEntity()
        {
            var document = new Document();
            document.Name = "match";
            var validator = new FieldLengthValidator();
            // A short name and no keywords give NoError.
            validator.VisitDocument(document);
            Assert.Equal(FieldLengthValidator.ValidationErrorEnum.NoError, validator.ErrorStatus);

            // A single level of 129 characters is enough to fail, and the document is reported as
            // the faulty entity.
            document.Keywords.Add(new Keyword(new[] { "Team", new string('x', 129) }));
            validator.VisitDocument(document);
            Assert.Equal(FieldLengthValidator.ValidationErrorEnum.KeywordSingleTooLong, validator.ErrorStatus);
            Assert.Same(document, validator.FaultEntityReference);

            // The test resets the validator before visiting the document again.
            validator.Reset();
            document.Keywords.Clear();
            // With the keywords cleared, the 129-character name is the fault reported.
            document.Name = new string('n', 129);
            validator.VisitDocument(document);
            Assert.Equal(FieldLengthValidator.ValidationErrorEnum.NameOrDescTooLong, validator.ErrorStatus);
        }
    }
}
