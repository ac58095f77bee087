/*
 * Integration tests drive a tagging-session server over gRPC on the loopback address. A class
 * fixture starts one server program that most tests share. Each test connects its own broker,
 * creates a session with its own title, joins clients and captures what reaches the other member
 * through TaskCompletionSource objects set from events. Most awaited calls go through Within, so a
 * hung call fails the test after twenty seconds instead of blocking the run. Tests end by leaving
 * their sessions and then disconnecting the broker. The two stop tests start and stop a server of
 * their own, so the shared server keeps running for the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using Renmevik.Component.TaggingSession;
using TaggingSessionService;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// The tagging-session server, started by its program on 127.0.0.1 and a free port, serves
    /// the whole class; it is stopped at the end.
    /// </summary>
    public class TaggingSessionServerFixture : IDisposable
    {
        public TaggingSessionServerFixture()
        {
            // The port comes from the helper of the version-management tests, which lets the OS
            // pick a free loopback port and releases it before the server binds it.
            Port = VersionMgmtTests.FreePort();

            Program = new TaggingSessionServerProgram();
            // The sessionid and sessionname arguments give the server a default session, which the
            // first test expects to find listed with Id "bench" and Title "Bench".
            Program.Start(new[] { "-ipaddress", "127.0.0.1", "-port", Port.ToString(), "-sessionid", "bench", "-sessionname", "Bench" });
        }

        public int Port { get; }
        public string EndPoint => "127.0.0.1:" + Port;
        public TaggingSessionServerProgram Program { get; }

        public void Dispose()
        {
            // Stop runs on a pool thread and gets thirty seconds, so a stop that hangs fails this
            // assertion instead of blocking the fixture teardown.
            Assert.True(Task.Run(() => Program.Stop()).Wait(TimeSpan.FromSeconds(30)), "the server did not stop");
        }
    }

    /// <summary>
    /// xUnit builds one TaggingSessionServerFixture before the first test of this class, passes
    /// that same instance to each test's constructor and disposes it after the last test. Because
    /// the server is shared, each test creates its own session rather than relying on another
    /// test's sessions.
    /// </summary>
    public class TaggingSessionTests : IClassFixture<TaggingSessionServerFixture>
    {
        /// <summary>
        /// Upper bound for each operation awaited through Within, and for the single deadline of
        /// the raw gRPC calls in the filter test.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);
        private readonly TaggingSessionServerFixture m_server;

        public TaggingSessionTests(TaggingSessionServerFixture server)
        {
            m_server = server;
        }

        /// <summary>
        /// Clock given to joined clients. Time is the milliseconds elapsed on a shared Stopwatch
        /// plus one, so it is at least 1 and never zero, and Scale 1000 matches that millisecond
        /// unit.
        /// </summary>
        private class TestClock : IClock
        {
            /// <summary>
            /// Static, so every TestClock instance reads the same watch, which starts when the
            /// class is first used.
            /// </summary>
            private static readonly Stopwatch Watch = Stopwatch.StartNew();
            public long Time => Watch.ElapsedMilliseconds + 1;
            public long Scale => 1000;
        }

        /// <summary>
        /// Races the task against a delay of Timeout, and WhenAny yields whichever finishes first.
        /// If the delay wins, the assertion fails with "timed out". Awaiting the task afterwards
        /// returns its result or rethrows its own exception, so a failing call still reports its
        /// real error.
        /// </summary>
        private static async Task<T> Within<T>(Task<T> task)
        {
            Assert.True(await Task.WhenAny(task, Task.Delay(Timeout)) == task, "timed out");
            return await task;
        }

        /// <summary>
        /// Same as the generic overload, for tasks that return no result.
        /// </summary>
        private static async Task Within(Task task)
        {
            Assert.True(await Task.WhenAny(task, Task.Delay(Timeout)) == task, "timed out");
            await task;
        }

        private async Task<TaggingSessionBroker> ConnectAsync()
        {
            var broker = new TaggingSessionBroker { Logger = null };
            await Within(broker.ConnectAsync(m_server.EndPoint));
            // Confirms the connection before the broker is handed to a test.
            Assert.True(broker.IsConnectedTo(m_server.EndPoint));
            return broker;
        }

        private static async Task<ITaggingSessionClient> JoinAsync(TaggingSessionBroker broker, string sessionId, string name)
        {
            var client = await Within(broker.JoinSessionAsync(sessionId, name));
            // Each joined client gets its own TestClock instance, and all of them read the one
            // shared watch.
            client.Clock = new TestClock();
            // Polls IsSynchronized every 50 ms up to 200 times, about ten seconds in all, and the
            // assertion after the loop fails if the client never synchronizes.
            for (int i = 0; i < 200 && !client.IsSynchronized; i++)
                await Task.Delay(50);
            Assert.True(client.IsSynchronized);
            return client;
        }

        [Fact]
        public async Task ServerProgram_ServesItsDefaultSession_AndABrokerCreatesAndListsSessions()
        {
            var broker = await ConnectAsync();
            var listed = new TaskCompletionSource<IEnumerable<TaggingSessionInformation>>();
            // Subscribed before the session is created, so the notification for the new session
            // cannot be missed. Lists without a "Match" session are ignored, and TrySetResult
            // keeps only the first list that has one.
            broker.SessionListChanged += (sender, sessions) =>
            {
                if (sessions.Any(s => s.Title == "Match"))
                    listed.TrySetResult(sessions);
            };

            string sessionId = await Within(broker.CreateTaggingSessionAsync(new TaggingSessionInformation { Title = "Match", Description = "first half" }));

            var sessions = (await Within(broker.GetAvailableTaggingSessionsAsync())).ToList();
            // The default session comes from the fixture's start arguments, and the new session is
            // listed beside it.
            Assert.Contains(sessions, s => s.Id == "bench" && s.Title == "Bench");
            Assert.Contains(sessions, s => s.Id == sessionId && s.Title == "Match" && s.Description == "first half");
            // The list-changed notification may arrive before or after the explicit query above,
            // so it is awaited separately here.
            Assert.Contains(await Within(listed.Task), s => s.Id == sessionId);

            await Within(broker.CloseTaggingSessionAsync(sessionId));
            Assert.DoesNotContain(await Within(broker.GetAvailableTaggingSessionsAsync()), s => s.Id == sessionId);
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task EventsAddedUpdatedAndRemoved_ReachTheOtherClientThroughItsNotificationStream()
        {
            var broker = await ConnectAsync();
            string sessionId = await Within(broker.CreateTaggingSessionAsync(new TaggingSessionInformation { Title = "Events" }));
            var tagger = await JoinAsync(broker, sessionId, "tagger");
            var viewer = await JoinAsync(broker, sessionId, "viewer");
            Assert.Equal(ConnectionState.Connected, viewer.ConnectionState);
            // Names are sorted before comparing, so the order in which the server lists its
            // clients does not matter.
            Assert.Equal(new[] { "tagger", "viewer" }, (await Within(tagger.GetSessionClientsAsync())).Select(c => c.Name).OrderBy(n => n));

            // One TaskCompletionSource per kind of notification. TrySetResult keeps the first
            // notification of each kind, and later duplicates are ignored instead of throwing.
            var added = new TaskCompletionSource<Tuple<string, EventDescription>>();
            var updated = new TaskCompletionSource<Tuple<string, EventDescription>>();
            var removed = new TaskCompletionSource<string>();
            viewer.TaggingEventAdded += (s, id, e) => added.TrySetResult(Tuple.Create(id, e));
            viewer.TaggingEventUpdated += (s, id, e) => updated.TrySetResult(Tuple.Create(id, e));
            viewer.TaggingEventRemoved += (s, id) => removed.TrySetResult(id);

            // Keywords is a list of lists. Here it holds one inner list of two words, which the
            // viewer must receive as a single group.
            var goal = new EventDescription
            {
                Label = "Goal", Description = "header", Color = "red", CueIn = 1000, CueOut = 3000,
                Keywords = new List<List<string>> { new List<string> { "attack", "set piece" } }
            };
            string eventId = await Within(tagger.AddTaggingEventAsync(goal));

            var seen = await Within(added.Task);
            Assert.Equal(eventId, seen.Item1);
            Assert.Equal("Goal", seen.Item2.Label);
            Assert.Equal(new[] { "attack", "set piece" }, seen.Item2.Keywords.Single());
            // The span between CueIn 1000 and CueOut 3000 must stay 2000, within 10 either way;
            // the absolute cue values are not asserted.
            Assert.InRange(seen.Item2.CueOut - seen.Item2.CueIn, 1990, 2010);
            Assert.Equal("header", (await Within(viewer.GetTaggingEventAsync(eventId))).Description);

            // The same object is changed and sent again under the same id, so the update carries
            // the original description, colour, cues and keywords with only the label changed.
            goal.Label = "Own goal";
            await Within(tagger.UpdateTaggingEventAsync(eventId, goal));
            var changed = await Within(updated.Task);
            Assert.Equal(eventId, changed.Item1);
            Assert.Equal("Own goal", changed.Item2.Label);

            await Within(tagger.RemoveTaggingEventAsync(eventId));
            Assert.Equal(eventId, await Within(removed.Task));
            // The session held only this one event, so after removal the viewer's own query
            // returns none.
            Assert.Empty(await Within(viewer.GetTaggingEventsAsync()));

            await Within(tagger.LeaveSessionAsync());
            await Within(viewer.LeaveSessionAsync());
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task UpdateWithoutDescriptionOrColour_ReachesTheOtherClientWithEmptyText()
        {
            var broker = await ConnectAsync();
            string sessionId = await Within(broker.CreateTaggingSessionAsync(new TaggingSessionInformation { Title = "Plain update" }));
            var tagger = await JoinAsync(broker, sessionId, "tagger");
            var viewer = await JoinAsync(broker, sessionId, "viewer");
            var updated = new TaskCompletionSource<EventDescription>();
            viewer.TaggingEventUpdated += (s, id, e) => updated.TrySetResult(e);

            string eventId = await Within(tagger.AddTaggingEventAsync(new EventDescription { Label = "Shot", CueIn = 1000, CueOut = 2000 }));
            await Within(tagger.UpdateTaggingEventAsync(eventId, new EventDescription { Label = "Save", CueIn = 1000, CueOut = 2000 }));

            // Description and Color were left unset in both the add and the update, and the viewer
            // must receive them as empty strings rather than null.
            var seen = await Within(updated.Task);
            Assert.Equal("Save", seen.Label);
            Assert.Equal("", seen.Description);
            Assert.Equal("", seen.Color);

            await Within(tagger.LeaveSessionAsync());
            await Within(viewer.LeaveSessionAsync());
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task ClosingASession_TellsEachOfItsMembers()
        {
            var broker = await ConnectAsync();
            string sessionId = await Within(broker.CreateTaggingSessionAsync(new TaggingSessionInformation { Title = "Closed" }));
            // Joined through the broker directly rather than through JoinAsync, so no clock is set
            // and synchronization is not awaited.
            var members = new[] { await Within(broker.JoinSessionAsync(sessionId, "one")), await Within(broker.JoinSessionAsync(sessionId, "two")) };
            // ToArray runs the Select at once, subscribing both handlers before the close. A lazy
            // sequence would only subscribe when Task.WhenAll enumerates it, after the close has
            // already happened.
            var closed = members.Select(member =>
            {
                var told = new TaskCompletionSource<ITaggingSessionClient>();
                member.SessionClosed += sender => told.TrySetResult(sender);
                return told.Task;
            }).ToArray();

            await Within(broker.CloseTaggingSessionAsync(sessionId));

            // WhenAll keeps the order of the array, so each member must be the sender of its own
            // SessionClosed event.
            Assert.Equal(members, await Within(Task.WhenAll(closed)));
            foreach (var member in members)
                await Within(member.LeaveSessionAsync());
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task StoppingTheServerProgram_LeavesMembersBrokenAndTheBrokerUnconnected()
        {
            // A separate fixture instance starts a second server on another port, so stopping it
            // leaves the shared server running. This instance is stopped directly below rather
            // than through Dispose.
            var server = new TaggingSessionServerFixture();
            var broker = new TaggingSessionBroker { Logger = null };
            await Within(broker.ConnectAsync(server.EndPoint));
            var member = await Within(broker.JoinSessionAsync("bench", "member"));
            member.Logger = null;
            Assert.Equal(ConnectionState.Connected, member.ConnectionState);

            Assert.True(Task.Run(() => server.Program.Stop()).Wait(Timeout), "the server did not stop");
            // Polls every 50 ms, up to 200 times, until the member reports Broken and the broker
            // no longer reports a connection to that endpoint.
            for (int i = 0; i < 200 && (member.ConnectionState != ConnectionState.Broken || broker.IsConnectedTo(server.EndPoint)); i++)
                await Task.Delay(50);

            Assert.Equal(ConnectionState.Broken, member.ConnectionState);
            Assert.False(broker.IsConnectedTo(server.EndPoint));
            // Leaving and disconnecting must still complete within the timeout after the server is
            // gone.
            await Within(member.LeaveSessionAsync());
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task StoppingTheEmbeddedServer_LeavesMembersBrokenAndTheBrokerUnconnected()
        {
            int port = VersionMgmtTests.FreePort();
            string endPoint = "127.0.0.1:" + port;
            // On every address: the start looks for its server on the interfaces that are up, and
            // the loopback interface is not reported up here.
            var server = new TaggingSessionEmbeddedServer { Logger = null };
            // The embedded server gets the session information directly, including Id "bench",
            // which the member joins below.
            await Within(server.StartServerAsync(IPAddress.Any.ToString(), port, new TaggingSessionInformation { Id = "bench", Title = "Bench", Description = "bench" }));
            var broker = new TaggingSessionBroker { Logger = null };
            await Within(broker.ConnectAsync(endPoint));
            var member = await Within(broker.JoinSessionAsync("bench", "member"));
            member.Logger = null;
            Assert.Equal(ConnectionState.Connected, member.ConnectionState);

            await Within(server.StopServerAsync());
            // Allows at most 40 polls, about two seconds, a shorter wait than the server-program
            // test allows.
            for (int i = 0; i < 40 && (member.ConnectionState != ConnectionState.Broken || broker.IsConnectedTo(endPoint)); i++)
                await Task.Delay(50);

            Assert.Equal(ConnectionState.Broken, member.ConnectionState);
            Assert.False(broker.IsConnectedTo(endPoint));
            await Within(member.LeaveSessionAsync());
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task FiltersAdded_AreListedAndReadBack()
        {
            var broker = await ConnectAsync();
            string sessionId = await Within(broker.CreateTaggingSessionAsync(new TaggingSessionInformation { Title = "Filters" }));

            // Filters are reached through the generated gRPC client on a channel of its own,
            // opened without TLS, rather than through the broker.
            var channel = new Channel(m_server.EndPoint, ChannelCredentials.Insecure);
            try
            {
                var service = new rpcTaggingSessionService.rpcTaggingSessionServiceClient(channel);
                // One absolute deadline covers all the raw calls below, so together they get at
                // most Timeout.
                var deadline = DateTime.UtcNow + Timeout;
                // The token returned by JoinSession identifies this client in every later call,
                // either as the request itself or as its RegistrationToken field.
                var token = await service.JoinSessionAsync(new rpcRegistrationRequest
                {
                    SessionId = sessionId,
                    ClientInformation = new rpcClientInformation("filters", TaggingSessionServiceImp.Version)
                }, deadline: deadline);

                var information = new rpcFilterInformation();
                information.Keywords.Add("player", "10");
                var filterId = await service.AddFilterAsync(new rpcAddFilterRequest { RegistrationToken = token.Value, FilterInformation = information }, deadline: deadline);

                var filters = await service.GetFiltersAsync(token, deadline: deadline);
                // The listing is searched for the new filter id, and its "player" keyword must
                // read back as "10".
                Assert.Equal("10", filters.Filters.Single(f => f.Id == filterId.Value).FilterInformation.Keywords["player"]);
                var filter = await service.GetFilterAsync(new rpcIdentifyFilterRequest { RegistrationToken = token.Value, FilterId = filterId }, deadline: deadline);
                Assert.Equal(filterId.Value, filter.Id);

                await service.LeaveSessionAsync(token, deadline: deadline);
            }
            finally
            {
                // Shut down in finally, so a failing assertion does not leave the channel open.
                await Within(channel.ShutdownAsync());
            }
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task SessionTime_IsReadInTheServerScale()
        {
            var broker = await ConnectAsync();
            string sessionId = await Within(broker.CreateTaggingSessionAsync(new TaggingSessionInformation { Title = "Time" }));
            var client = await Within(broker.JoinSessionAsync(sessionId, "clock"));

            var first = await Within(client.GetSessionTimeAsync());
            await Task.Delay(100);
            var second = await Within(client.GetSessionTimeAsync());
            // Item2 is the server's scale, 10000000, which is separate from the TestClock scale of
            // 1000 used by clients elsewhere. At that scale the 100 ms delay is 1000000, and the
            // range accepts 900000 (90 ms) up to 100000000 (10 s).
            Assert.Equal(10000000, first.Item2);
            Assert.True(first.Item1 > 0);
            Assert.InRange(second.Item1 - first.Item1, 900000, 100000000);

            await Within(client.LeaveSessionAsync());
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task ClientLeaving_IsDisconnectedAndLeavesTheOtherClientAlone()
        {
            var broker = await ConnectAsync();
            string sessionId = await Within(broker.CreateTaggingSessionAsync(new TaggingSessionInformation { Title = "Leave" }));
            var stays = await Within(broker.JoinSessionAsync(sessionId, "stays"));
            var leaves = await Within(broker.JoinSessionAsync(sessionId, "leaves"));

            var alone = new TaskCompletionSource<List<SessionClient>>();
            // Resolves only when the list has shrunk to one client, so notifications that still
            // list both clients are ignored.
            stays.SessionClientsChanged += (s, clients) =>
            {
                if (clients.Count == 1)
                    alone.TrySetResult(clients);
            };
            await Within(leaves.LeaveSessionAsync());

            // A client that leaves of its own accord reports Disconnected, not Broken.
            Assert.Equal(ConnectionState.Disconnected, leaves.ConnectionState);
            Assert.Equal("stays", (await Within(alone.Task)).Single().Name);
            Assert.Equal(new[] { "stays" }, (await Within(stays.GetSessionClientsAsync())).Select(c => c.Name));

            await Within(stays.LeaveSessionAsync());
            await Within(broker.DisconnectAsync());
        }

        [Fact]
        public async Task JoiningASessionThatDoesNotExist_FailsWithInvalidArgument()
        {
            var broker = await ConnectAsync();
            // ThrowsAsync is itself wrapped in Within, so a join that neither fails nor returns
            // still times out.
            var error = await Within(Assert.ThrowsAsync<TaggingSessionException>(() => broker.JoinSessionAsync("no-such-session", "lost")));
            Assert.Equal(ErrorCode.InvalidArgument, error.ErrorCode);
            await Within(broker.DisconnectAsync());
        }
    }
}
