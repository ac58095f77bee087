/*
 * Tests the common library: background workers and contractors, retry counting, the syntax
 * validator, paired text and binary stream writers and readers, time conversion, life-cycle flags,
 * reference-counted disposal and network information. Worker tests drive Resume, Suspend and
 * Cancel from the test thread. They then observe the result either by polling State through
 * WaitFor or by waiting on the completed or failed event through Run. Both helpers bound every
 * wait at 10 s, so a stuck worker fails its test instead of hanging the run. The network test
 * checks the library against what the machine's own interfaces report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using Renmevik.Common;
using Xunit;

// Several test classes host services on loopback, which Mono's HttpListener does not take in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Renmevik.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Polls the condition until it holds or 10 s pass; a false result fails the assertion, so
        /// a worker that never reaches a state fails rather than blocks.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Assert.True(SpinWait.SpinUntil(condition, 10000));
        }

        /// <summary>Two steps, then loops while Hold is set; polls for suspend and cancel between steps.</summary>
        private class StepWorker : BackgroundWorker
        {
            /// <summary>
            /// Both workers of a contractor can share one log, and each writes from its own work
            /// thread, so every write takes the lock.
            /// </summary>
            private readonly List<string> m_log;
            /// <summary>
            /// Volatile so the worker thread's loop sees a value set from the test thread.
            /// </summary>
            public volatile bool Hold;

            public StepWorker(string name, List<string> log)
            {
                Name = name;
                m_log = log;
                // Each test worker starts Pending, the state from which the tests start it with
                // Resume.
                State = BackgroundWorkerState.Pending;
            }

            protected override void DoWorkInternal()
            {
                // Two numbered steps give each worker a known log: for the name "w" it holds "w1"
                // then "w2".
                for (int i = 1; i <= 2; i++)
                {
                    CheckUserRequest();
                    lock (m_log)
                        m_log.Add(Name + i);
                    // Gives 0.5 after the first step and 1.0 after the second, the value the
                    // completion tests expect.
                    Progress = i / 2.0;
                }
                // Keeps the thread alive, checking for requests, so a test can observe Running and
                // Suspended; the suspend test ends it with a cancel.
                while (Hold)
                {
                    CheckUserRequest();
                    // Sleeps a millisecond between checks so the wait does not spin a core.
                    Thread.Sleep(1);
                }
            }
        }

        /// <summary>Its call fails with a TimeoutException the first Failures times; retried twice at most.</summary>
        private class RetryWorker : BackgroundWorker
        {
            /// <summary>
            /// Number of attempts that throw before one succeeds.
            /// </summary>
            private readonly int m_failures;
            /// <summary>
            /// Counts every attempt, failed or not, so the tests can see how often the action ran.
            /// </summary>
            public int Calls;

            public RetryWorker(int failures)
            {
                m_failures = failures;
                State = BackgroundWorkerState.Pending;
            }

            protected override void DoWorkInternal()
            {
                // With a limit of 2 retries the action runs at most 3 times. With 2 failures,
                // calls 1 and 2 throw and call 3 succeeds. With 3 failures the retries run out and
                // the third TimeoutException becomes the worker's error.
                RetryOnExceptionType(() =>
                {
                    Calls++;
                    if (Calls <= m_failures)
                        throw new TimeoutException();
                }, e => e is TimeoutException, null, 2);
            }
        }

        private class TwoJobContractor : BackgroundWorkerContractor
        {
            private readonly IBackgroundWorker m_first;
            private readonly IBackgroundWorker m_second;

            public TwoJobContractor(IBackgroundWorker first, IBackgroundWorker second)
            {
                m_first = first;
                m_second = second;
                State = BackgroundWorkerState.Pending;
            }

            protected override void BookSubContractors()
            {
                // Sub-contractors run in the order they are added, which is why the contractor
                // test's log reads a1 a2 b1 b2.
                AddSubContractor(m_first);
                AddSubContractor(m_second);
            }
        }

        /// <summary>Resumes the worker and waits for its completed (or failed) event.</summary>
        private static void Run(IBackgroundWorker worker, bool fails = false)
        {
            var done = new ManualResetEvent(false);
            // The handler is subscribed before Resume, so a worker that finishes at once cannot
            // raise its event before anyone listens.
            if (fails)
                worker.BackgroundWorkFailed += job => done.Set();
            else
                worker.BackgroundWorkCompleted += job => done.Set();
            worker.Resume();
            // A worker that never raises the awaited event within 10 s fails the test.
            Assert.True(done.WaitOne(10000));
        }

        [Fact]
        public void BackgroundWorkerRunsToCompletion()
        {
            var log = new List<string>();
            var worker = new StepWorker("w", log);
            Run(worker);
            Assert.Equal(BackgroundWorkerState.Completed, worker.State);
            // Steps are logged in order, and Progress ends at 2/2.
            Assert.Equal(new[] { "w1", "w2" }, log);
            Assert.Equal(1.0, worker.Progress);
        }

        [Fact]
        public void ContractorRunsItsSubcontractorsInTurn()
        {
            var log = new List<string>();
            var first = new StepWorker("a", log);
            var second = new StepWorker("b", log);
            var contractor = new TwoJobContractor(first, second);
            Run(contractor);
            // b1 comes only after a2, so the second worker starts once the first completes; the
            // contractor's progress reaches 1.0 with both done.
            Assert.Equal(new[] { "a1", "a2", "b1", "b2" }, log);
            Assert.Equal(BackgroundWorkerState.Completed, second.State);
            Assert.Equal(BackgroundWorkerState.Completed, contractor.State);
            Assert.Equal(1.0, contractor.Progress);
        }

        [Fact]
        public void WorkerSuspendsResumesAndCancels()
        {
            // Hold keeps the worker in its loop after the two steps, so it stays alive while the
            // test moves it between states.
            var worker = new StepWorker("s", new List<string>()) { Hold = true };
            bool failed = false;
            worker.BackgroundWorkFailed += job => failed = true;

            worker.Resume();
            // State changes happen on the worker thread, so each request is followed by a poll for
            // the new state rather than an immediate check.
            WaitFor(() => worker.State == BackgroundWorkerState.Running);
            worker.Suspend();
            WaitFor(() => worker.State == BackgroundWorkerState.Suspended);
            Assert.True(worker.IsAlive && worker.CanResume);
            worker.Resume();
            WaitFor(() => worker.State == BackgroundWorkerState.Running);
            worker.Cancel();
            WaitFor(() => worker.State == BackgroundWorkerState.Cancelled);
            // A cancel is not a failure: the failed event stays silent and Error stays null.
            Assert.False(failed);
            Assert.Null(worker.Error);
        }

        [Fact]
        public void WorkerStateRulesOutsideTheThread()
        {
            // Never started: a cancel needs no thread.
            var idle = new StepWorker("i", new List<string>());
            // The worker is Cancelled at once, with no thread started and no wait needed.
            idle.Cancel();
            Assert.Equal(BackgroundWorkerState.Cancelled, idle.State);

            // A completed worker cannot be resumed: the error goes through State and the failure event.
            var done = new StepWorker("d", new List<string>());
            Run(done);
            bool failed = false;
            // Subscribed only after the first run, so only the failure caused by the second Resume
            // is recorded.
            done.BackgroundWorkFailed += job => failed = true;
            done.Resume();
            // Checked right after Resume with no wait, so the invalid-state failure is raised on
            // the calling thread.
            Assert.True(failed);
            Assert.Equal(BackgroundWorkerState.Error, done.State);
            Assert.Equal(BackgroundWorkerExceptionCode.InvalidState, ((BackgroundWorkerException)done.Error).Code);
        }

        [Fact]
        public void RetryGivesUpAfterMaxRetries()
        {
            var recovers = new RetryWorker(2);
            Run(recovers);
            // Two failures, then success on the third call.
            Assert.Equal(3, recovers.Calls);

            var fails = new RetryWorker(3);
            Run(fails, true);
            // The third call fails too, no fourth attempt is made, and the TimeoutException itself
            // becomes Error.
            Assert.Equal(3, fails.Calls);
            Assert.Equal(BackgroundWorkerState.Error, fails.State);
            Assert.IsType<TimeoutException>(fails.Error);
        }

        [Fact]
        public void ContractorFailsWithItsSubcontractorsError()
        {
            var first = new StepWorker("a", new List<string>());
            // RetryWorker(5) throws on calls 1 to 3 and gives up, so the second sub-contractor
            // fails after the first has completed.
            var contractor = new TwoJobContractor(first, new RetryWorker(5));
            Run(contractor, true);
            Assert.Equal(BackgroundWorkerState.Completed, first.State);
            Assert.Equal(BackgroundWorkerState.Error, contractor.State);
            // The contractor reports its sub-contractor's own exception as its Error.
            Assert.IsType<TimeoutException>(contractor.Error);
        }

        [Fact]
        public void SyntaxValidatorListsViolatedRules()
        {
            var validator = new SyntaxValidator();
            var letters = new SyntaxRule(SyntaxRule.ALPHANUMERIC, "letters");
            validator.AddRule(new SyntaxRule(SyntaxRule.NON_EMPTY, "required"));
            validator.AddRule(new SyntaxRule(SyntaxRule.MINLENGTH_6, "short"));
            // Kept in a variable so its pattern can be changed after the rule was added.
            validator.AddRule(letters);
            var raised = new List<string>();
            validator.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // "ab c" is four characters, one of them a space. It passes the non-empty rule but
            // breaks the length and letters rules, which are listed in the order the rules were
            // added.
            validator.Input = "ab c";
            Assert.False(validator.IsValid);
            Assert.Equal(new[] { "short", "letters" }, validator.Violations);

            // Seven letters pass all three rules, and the change of IsValid is raised as a
            // property change.
            validator.Input = "abcdefg";
            Assert.True(validator.IsValid);
            Assert.Contains("IsValid", raised);

            // A rule changed after it was added is evaluated again.
            letters.Pattern = @"^[0-9]*$";
            // "abcdefg" holds no digit, so only the changed rule is violated.
            Assert.Equal(new[] { "letters" }, validator.Violations);
        }

        /// <summary>
        /// One fixed sequence serves both the text and the binary pair, and ReadAll must read the
        /// same types in the same order. The values cover a negative int, a long beyond 32 bits
        /// (2^40) and the double 0.1, which has no exact binary form but must still come back
        /// equal.
        /// </summary>
        private static void WriteAll(IStreamWriter writer)
        {
            writer.WriteBool(true);
            writer.WriteInt(-7);
            writer.WriteLong(1L << 40);
            writer.WriteFloat(1.5f);
            writer.WriteDouble(0.1);
            // A space and a percent sign must survive the round trip.
            writer.WriteString("a b%c");
        }

        private static void ReadAll(IStreamReader reader)
        {
            Assert.True(reader.ReadBool());
            Assert.Equal(-7, reader.ReadInt());
            Assert.Equal(1L << 40, reader.ReadLong());
            // 1.5 is exact as a float, so the comparison with a double is exact.
            Assert.Equal(1.5, reader.ReadFloat());
            Assert.Equal(0.1, reader.ReadDouble());
            Assert.Equal("a b%c", reader.ReadString());
        }

        [Fact]
        public void StringWriterOutputReadsBack()
        {
            var writer = new Renmevik.Common.StringWriter();
            WriteAll(writer);
            var reader = new Renmevik.Common.StringReader(writer.String);
            ReadAll(reader);
            // Past the end: strings read empty, numbers throw.
            Assert.Equal("", reader.ReadString());
            Assert.Throws<ArgumentOutOfRangeException>(() => reader.ReadInt());
        }

        [Fact]
        public void StringSerializationEdgeCases()
        {
            // An empty first string keeps its place.
            var writer = new Renmevik.Common.StringWriter();
            writer.WriteString("");
            writer.WriteInt(5);
            var reader = new Renmevik.Common.StringReader(writer.String);
            Assert.Equal("", reader.ReadString());
            Assert.Equal(5, reader.ReadInt());

            // Booleans are 0 or 1 only; a failed read does not advance.
            var bools = new Renmevik.Common.StringReader("2 1");
            Assert.Throws<ArgumentOutOfRangeException>(() => bools.ReadBool());
            // The token that failed as a bool is still unread and reads as the int 2.
            Assert.Equal(2, bools.ReadInt());
            Assert.True(bools.ReadBool());
        }

        [Fact]
        public void BinaryStreamWriterOutputReadsBack()
        {
            var stream = new MemoryStream();
            WriteAll(new BinaryStreamWriter(new BinaryWriter(stream)));
            stream.Position = 0;
            ReadAll(new BinaryStreamReader(new BinaryReader(stream)));
            // Position equals Length, so the reader consumed exactly the bytes the writer
            // produced.
            Assert.Equal(stream.Length, stream.Position);
        }

        [Fact]
        public void TimeConversionUses100NsUnits()
        {
            // 1.5 s at 10,000,000 units per second is 15,000,000.
            Assert.Equal(15000000L, TimeConversion.SecondsToReferenceTime(1.5));
            Assert.Equal(1.5, TimeConversion.ReferenceTimeToSeconds(15000000L));
            // 0.00000019 s is 1.9 units and gives 2, so the conversion rounds to nearest rather
            // than truncating.
            Assert.Equal(2L, TimeConversion.SecondsToReferenceTime(0.00000019));
        }

        [Fact]
        public void ApplicationLifeCycleRaisesChangesAndCountsSleepRequests()
        {
            var lifeCycle = new ApplicationLifeCycle();
            var raised = new List<string>();
            lifeCycle.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            lifeCycle.IsInBackground = true;
            lifeCycle.IsInBackground = true;
            // The second assignment of the same value raises nothing.
            Assert.Equal(new[] { "IsInBackground" }, raised);

            // Requests are counted; a surplus release cannot cancel a later request.
            lifeCycle.PreventDeviceSleep = true;
            lifeCycle.PreventDeviceSleep = true;
            lifeCycle.PreventDeviceSleep = false;
            // Two requests and one release leave one request open, so sleep is still prevented.
            Assert.True(lifeCycle.PreventDeviceSleep);
            lifeCycle.PreventDeviceSleep = false;
            lifeCycle.PreventDeviceSleep = false;
            // The second release closes the last request; the third finds none open.
            Assert.False(lifeCycle.PreventDeviceSleep);
            lifeCycle.PreventDeviceSleep = true;
            // One new request prevents sleep again, so the surplus release left no negative count.
            Assert.True(lifeCycle.PreventDeviceSleep);
        }

        private class Resource : RefCountedDisposableObject
        {
            public readonly List<string> Events = new List<string>();
            protected override void DisposeDerived() { Events.Add("derived"); }
        }

        private class PlainResource : DisposableObject
        {
            public int Disposals;
            protected override void DisposeDerived() { Disposals++; }
        }

        [Fact]
        public void DisposableObjectsDisposeOnceWithTheirLastReference()
        {
            var plain = new PlainResource();
            plain.Dispose();
            // A second Dispose throws, and DisposeDerived has run only once.
            Assert.Throws<ObjectDisposedException>(() => plain.Dispose());
            Assert.Equal(1, plain.Disposals);

            var counted = new Resource();
            counted.RefCountedObjectDisposing += o => counted.Events.Add("disposing");
            counted.RefCountedObjectDisposed += o => counted.Events.Add("disposed");
            // AddRef gives a second reference, so the first Dispose only drops the count back to
            // one.
            counted.AddRef();
            counted.Dispose();
            Assert.Empty(counted.Events);
            counted.Dispose();
            // The last Dispose raises the disposing event, runs DisposeDerived, then raises the
            // disposed event, in that order.
            Assert.Equal(new[] { "disposing", "derived", "disposed" }, counted.Events);
        }

        [Fact]
        public void NetworkInformationReportsThisMachinesNetwork()
        {
            // Expected values come from .NET's own view of the interfaces: a default network is
            // one that is up, is not loopback and has a gateway.
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            bool hasDefaultNetwork = interfaces.Any(i => i.OperationalStatus == OperationalStatus.Up
                && i.NetworkInterfaceType != NetworkInterfaceType.Loopback && i.GetIPProperties().GatewayAddresses.Count > 0);
            bool hasWifi = interfaces.Any(i => i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
            NetworkInterface wlan0 = interfaces.FirstOrDefault(i => i.Name.ToLower() == "wlan0");
            NetworkInformation info = NetworkInformation.Instance;

            // Without a context the network counts as available.
            Assert.True(info.IsNetworkAvailable);

            // The listener is added before the context is set, so a change raised while setting it
            // is caught.
            var raised = new ManualResetEvent(false);
            info.PropertyChanged += (s, e) => { if (e.PropertyName == "IsNetworkAvailable") raised.Set(); };
            info.ActivityContext = global::Android.App.Application.Context;

            Assert.Equal(hasDefaultNetwork, info.IsNetworkAvailable);
            // The registered network callback hears of the network already up.
            Assert.Equal(hasDefaultNetwork, raised.WaitOne(hasDefaultNetwork ? 10000 : 500));
            if (!hasWifi)
                Assert.Equal(hasDefaultNetwork, info.IsWifiNetworkAvailable);
            // The expected address is wlan0's bytes as two-digit uppercase hex joined by colons,
            // or the fixed string when there is no wlan0.
            Assert.Equal(wlan0 == null ? "02:00:00:00:00:00" : string.Join(":", wlan0.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))),
                NetworkInformation.GetMacAddr());
        }
    }
}
