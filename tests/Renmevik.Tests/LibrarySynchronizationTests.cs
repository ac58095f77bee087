using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Moq;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Synchronization;
using Renmevik.Library.Synchronization.RemoteDocumentToDelete;
using Renmevik.Model.Session;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 053: the synchronisation jobs against the platform service hosted on 127.0.0.1. Only the
    /// job on the remote side builds yet (the others work on 054's local presenter items).
    /// </summary>
    [Collection("LocalS3")]
    public class LibrarySynchronizationTests
    {
        private static ISessionContext Session(DateTimeOffset snapshot)
        {
            var sessionManager = new Mock<ISessionManager>();
            sessionManager.SetupGet(s => s.SecurityToken).Returns(Guid.NewGuid().ToString());
            var librarySession = new Mock<ILibrarySession>();
            librarySession.SetupGet(s => s.DocumentSnapshotTimestamp).Returns(snapshot);
            var context = new Mock<ISessionContext>();
            context.SetupGet(c => c.SessionManager).Returns(sessionManager.Object);
            context.SetupGet(c => c.LibrarySession).Returns(librarySession.Object);
            return context.Object;
        }

        private static BackgroundWorkerState Run(IBackgroundWorker job)
        {
            var done = new ManualResetEventSlim();
            job.BackgroundWorkCompleted += j => done.Set();
            job.BackgroundWorkFailed += j => done.Set();
            job.Resume();
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "the job did not end");
            return job.State;
        }

        [Fact]
        public void RemoteDocumentToDeleteDeletesTheDocumentInThePoolAndAFaultFailsTheJob()
        {
            using (var platform = new TestPlatformService())
            {
                ISessionContext session = Session(DateTimeOffset.UtcNow);
                var job = new RemoteDocumentToDeleteSyncJob(new DCPReference(3, 5, 77), session, session);
                Assert.Equal(SynchronizationJobType.RemoteDocumentToDelete, job.JobType);
                Assert.Equal(-1, job.LocalId);
                Assert.Equal(77, job.RemoteId);

                Assert.Equal(BackgroundWorkerState.Completed, Run(job));
                Assert.Equal(new[] { "DeleteDocumentInPool 77" }, platform.Calls.ToArray());

                // A fault of the service counts as a network fault: three more attempts, then the
                // job fails with it
                platform.Fault = new FaultException("busy");
                job = new RemoteDocumentToDeleteSyncJob(new DCPReference(3, 5, 78), session, session);
                job.WaitRetryTimeOut = 10;
                Assert.Equal(BackgroundWorkerState.Error, Run(job));
                Assert.IsAssignableFrom<FaultException>(job.Error);
                Assert.Equal(4, platform.Calls.Count(c => c == "DeleteDocumentInPool 78"));
            }
        }
    }
}
