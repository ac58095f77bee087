/*
 * Manages Amazon S3 download jobs through one shared instance. It creates AmazonS3DownloadJob
 * objects and registers them in the base class job table. To open a session it asks a web service
 * for a media upload session context, which returns a bucket, a root folder, temporary AWS
 * credentials and a region name. Those credentials are stored per session and copied onto the
 * session's jobs, either when the session opens or when a job is created in an already opened
 * session. OpenSession blocks until the reply arrives and rethrows any failure. OpenSessionAsync
 * reports through SessionOpened and retries network and timeout failures. Aborting deletes the
 * cloud objects of completed upload jobs before forgetting the credentials.
 */
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Web;
using Renmevik.Model.WebSession;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Renmevik.Publishing.BackgroundTransferService
{
	public class AmazonS3DownloadManager : BackgroundTransferJobManager, IBackgroundDownloadManager, IBackgroundTransferManager
	{
		/// <summary>
		/// Read once per job, when CreateJob or CreateJobInSession builds it, so changing it does
		/// not affect jobs that already exist.
		/// </summary>
		private int m_numConcurrentRequests = 1;

		/// <summary>
		/// Created on the first read of Instance and reused after that.
		/// </summary>
		private static IBackgroundDownloadManager m_singleton = null;

		/// <summary>
		/// Built on the first read of NonConcurrentTaskFactory.
		/// </summary>
		private TaskFactory m_nonConcurrentTaskFactory;

		/// <summary>
		/// Caps the retries in OpenSessionAsync. The counter starts at 0 and is checked before it
		/// is incremented, so up to 5 retries follow the first request, which makes 6 requests at
		/// most.
		/// </summary>
		private const int MAX_NBR_ATTEMPTS = 5;

		/// <summary>
		/// In milliseconds, so 60 seconds. OpenSessionAsync waits this long only before retrying a
		/// network error; a timeout is retried at once.
		/// </summary>
		private const int WAIT_BEFORE_RETRY = 60000;

		/// <summary>
		/// These events are raised with the session id and an exception, which is null on success.
		/// </summary>
		public event SessionEventHandler SessionClosed;

		public event SessionEventHandler SessionOpened;

		public event SessionEventHandler SessionAborted;

		/// <summary>
		/// Private, so the only way to get an instance is through Instance.
		/// </summary>
		private AmazonS3DownloadManager()
		{
		}

		public static IBackgroundDownloadManager Instance
		{
			get
			{
				if (AmazonS3DownloadManager.m_singleton == null)
				{
					AmazonS3DownloadManager.m_singleton = new AmazonS3DownloadManager();
				}
				return AmazonS3DownloadManager.m_singleton;
			}
		}

		public int NumConcurrentRequests
		{
			get
			{
				return m_numConcurrentRequests;
			}
			set
			{
				m_numConcurrentRequests = value;
			}
		}

		/// <summary>
		/// The job belongs to no session, so no credentials are attached here. It is registered
		/// under its Id while m_transferJobLock is held.
		/// </summary>
		public override IBackgroundTransferJob CreateJob()
		{
			lock (m_transferJobLock)
			{
				IBackgroundTransferJob backgroundTransferJob = new AmazonS3DownloadJob(BackgroundTransferJobManager.m_logger, m_numConcurrentRequests);
				m_backgroundTransferJobs.Add(backgroundTransferJob.Id, backgroundTransferJob);
				return backgroundTransferJob;
			}
		}

		/// <summary>
		/// If the session is already open, the stored credentials are copied at once; otherwise the
		/// job gets them later, when OpenSession finds it through GetJobsInSession. The synchronous
		/// OpenSession holds the same lock while it stores and distributes credentials, so a job
		/// either exists before that step or finds the credentials stored.
		/// </summary>
		public override IBackgroundTransferJob CreateJobInSession(Guid sessionId)
		{
			lock (m_transferJobLock)
			{
				IBackgroundTransferJob backgroundTransferJob = new AmazonS3DownloadJob(sessionId, BackgroundTransferJobManager.m_logger, m_numConcurrentRequests);
				m_backgroundTransferJobs.Add(backgroundTransferJob.Id, backgroundTransferJob);
				if (m_sessionsCredentials.ContainsKey(sessionId))
				{
					backgroundTransferJob.Credentials = m_sessionsCredentials[sessionId];
				}
				return backgroundTransferJob;
			}
		}

		/// <summary>
		/// Passes a null remote folder, so the server's validated root folder is used.
		/// </summary>
		public void OpenSession(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken)
		{
			OpenSession(sessionIdentifier, documentId, collectionId, securityToken, null);
		}

		public void OpenSession(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken, string remoteFolder)
		{
			// Turns the web service's completion callback into a blocking call. The handler writes
			// responseException, and the caller reads it after the wait.
			ManualResetEvent responseAcknowledged = new ManualResetEvent(false);
			Exception responseException = null;
			CBSUploadContextRequest uploadContextRequest = new CBSUploadContextRequest();
			uploadContextRequest.DocumentGuid = documentId;
			uploadContextRequest.RootFolder = remoteFolder;
			uploadContextRequest.DirectUpload = true;
			WebServiceClient webServiceClient = WebServiceClient.Create();
			webServiceClient.CreateMediaUploadSessionContextCompleted += delegate(object sender, AsyncCompletedEventArgs<CBSUploadContextAck> e)
			{
				try
				{
					if (e.Error == null)
					{
						string bucketName = e.Result.AWSBucket;
						// An empty bucket name is treated as a failure and rethrown to the caller.
						if (string.IsNullOrEmpty(bucketName))
						{
							Exception ex = ExceptionFactory.CreateException("No AWSBucket, is the channel on the cloud?");
							LogHelper.LogException(BackgroundTransferJobManager.m_logger, ex);
							responseException = ex;
						}
						else
						{
							// An explicit remoteFolder takes priority; for example, "exports" is
							// used even if the server returns a different validated folder.
							string s3RootFolderName = (string.IsNullOrEmpty(remoteFolder) ? e.Result.ValidatedRootFolder : remoteFolder);
							string info = string.Format("AmazonS3UploadManager::OpenSession succeeded. Root folder name is '{0}'", s3RootFolderName);
							LogHelper.LogInfo(BackgroundTransferJobManager.m_logger, info);
							RegionEndpoint endPointFromMediaServerAddress = GetEndPointFromMediaServerAddress(e.Result.MediaServerAddress);
							AmazonS3TransferCredentials credentials = new AmazonS3TransferCredentials(documentId, bucketName, s3RootFolderName);
							credentials.AWSAccessKeyId = e.Result.AWSCredentials.AWSAccessKeyId;
							credentials.AWSSecretAccessKey = e.Result.AWSCredentials.AWSSecretAccessKey;
							credentials.AWSSessionToken = e.Result.AWSCredentials.AWSSessionToken;
							credentials.RegionEndPoint = endPointFromMediaServerAddress;
							// Storing the credentials and assigning them to existing jobs happen
							// as one step under the job lock, matching CreateJobInSession.
							lock (m_transferJobLock)
							{
								IJobSession jobsInSession = GetJobsInSession(sessionIdentifier);
								m_sessionsCredentials.Add(sessionIdentifier, credentials);
								foreach (IBackgroundTransferJob item in jobsInSession)
								{
									item.Credentials = credentials;
								}
							}
						}
					}
					else
					{
						string msg = $"AmazonS3UploadManager::OpenSession has failed initiating the upload session. Error is {e.Error}";
						LogHelper.LogError(BackgroundTransferJobManager.m_logger, msg);
						responseException = e.Error;
					}
				}
				catch (Exception ex)
				{
					responseException = ex;
				}
				finally
				{
					// Runs in finally so that WaitOne is released even when handling the reply
					// throws.
					responseAcknowledged.Set();
				}
			};
			webServiceClient.CreateMediaUploadSessionContextAsync(collectionId, uploadContextRequest, securityToken);
			// There is no timeout: the caller blocks until the completion handler runs.
			responseAcknowledged.WaitOne();
			responseAcknowledged.Close();
			responseAcknowledged.Dispose();
			if (responseException != null)
			{
				throw responseException;
			}
		}

		public void OpenSessionAsync(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken)
		{
			OpenSessionAsync(sessionIdentifier, documentId, collectionId, securityToken, null);
		}

		/// <summary>
		/// Returns at once; the outcome arrives only through SessionOpened. Each retry reuses the
		/// same client, request and attached handler, so every completion re-enters this delegate
		/// and shares nbrOfAttempts.
		/// </summary>
		public void OpenSessionAsync(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken, string remoteFolder)
		{
			int nbrOfAttempts = 0;
			CBSUploadContextRequest uploadContextRequest = new CBSUploadContextRequest();
			uploadContextRequest.DocumentGuid = documentId;
			uploadContextRequest.RootFolder = remoteFolder;
			uploadContextRequest.DirectUpload = true;
			WebServiceClient cbsService = WebServiceClient.Create();
			cbsService.CreateMediaUploadSessionContextCompleted += delegate(object sender, AsyncCompletedEventArgs<CBSUploadContextAck> e)
			{
				if (e.Error == null)
				{
					IJobSession jobsInSession = GetJobsInSession(sessionIdentifier);
					string bucketName = e.Result.AWSBucket;
					// A missing bucket is reported to subscribers as an exception and is never
					// retried.
					if (string.IsNullOrEmpty(bucketName))
					{
						Exception ex = ExceptionFactory.CreateException("No AWSBucket, is the channel on the cloud?");
						LogHelper.LogException(BackgroundTransferJobManager.m_logger, ex);
						if (this.SessionOpened != null)
						{
							this.SessionOpened(this, sessionIdentifier, ex);
						}
					}
					else
					{
						string s3RootFolderName = (string.IsNullOrEmpty(remoteFolder) ? e.Result.ValidatedRootFolder : remoteFolder);
						string info = string.Format("AmazonS3UploadManager::OpenSessionAsync succeeded. Root folder name is '{0}'", s3RootFolderName);
						LogHelper.LogInfo(BackgroundTransferJobManager.m_logger, info);
						RegionEndpoint endPointFromMediaServerAddress = GetEndPointFromMediaServerAddress(e.Result.MediaServerAddress);
						AmazonS3TransferCredentials credentials = new AmazonS3TransferCredentials(documentId, bucketName, s3RootFolderName);
						credentials.AWSAccessKeyId = e.Result.AWSCredentials.AWSAccessKeyId;
						credentials.AWSSecretAccessKey = e.Result.AWSCredentials.AWSSecretAccessKey;
						credentials.AWSSessionToken = e.Result.AWSCredentials.AWSSessionToken;
						credentials.RegionEndPoint = endPointFromMediaServerAddress;
						m_sessionsCredentials.Add(sessionIdentifier, credentials);
						foreach (IBackgroundTransferJob item in jobsInSession)
						{
							item.Credentials = credentials;
						}
						if (this.SessionOpened != null)
						{
							this.SessionOpened(this, sessionIdentifier, null);
						}
					}
				}
				else
				{
					LogHelper.LogException(BackgroundTransferJobManager.m_logger, "AmazonS3UploadManager::OpenSessionAsync has failed initiating the upload session", e.Error);
					// Only network or timeout errors are retried, and only while fewer than
					// MAX_NBR_ATTEMPTS retries have been made.
					if ((BackgroundTransferJobManager.IsNetworkException(e.Error) || BackgroundTransferJobManager.IsTimeOutException(e.Error)) && nbrOfAttempts < MAX_NBR_ATTEMPTS)
					{
						nbrOfAttempts++;
						string msg = $"Error is due to a timeout or network problem. Retrying  (attempt: {nbrOfAttempts} of {MAX_NBR_ATTEMPTS})";
						LogHelper.LogWarning(BackgroundTransferJobManager.m_logger, msg);
						int waitTime = WAIT_BEFORE_RETRY;
						if (BackgroundTransferJobManager.IsNetworkException(e.Error))
						{
							string waitmsg = $"Error is network problem. Waiting {waitTime} before retrying...";
							LogHelper.LogWarning(BackgroundTransferJobManager.m_logger, waitmsg);
							// Blocks the thread running the completion handler for the whole wait.
							Thread.Sleep(waitTime);
						}
						cbsService.CreateMediaUploadSessionContextAsync(collectionId, uploadContextRequest, securityToken);
					}
					else
					{
						string message = $"Error is either not due to a timeout/network problem or max. nbr. of attempts exceeded (attempt: {nbrOfAttempts} of {MAX_NBR_ATTEMPTS}). Giving up";
						LogHelper.LogException(BackgroundTransferJobManager.m_logger, message, e.Error);
						if (this.SessionOpened != null)
						{
							// When retrying stops, subscribers receive the error converted by
							// GetWebResultException.
							this.SessionOpened(this, sessionIdentifier, BackgroundTransferException.GetWebResultException(e));
						}
					}
				}
			};
			cbsService.CreateMediaUploadSessionContextAsync(collectionId, uploadContextRequest, securityToken);
		}

		public void OpenSessionForContentPool(Guid sessionIdentifier, Guid documentId, long channelId, string securityToken)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads p as an AWS region system name, such as "eu-west-1", and resolves it with the
		/// SDK's RegionEndpoint.GetBySystemName.
		/// </summary>
		private RegionEndpoint GetEndPointFromMediaServerAddress(string p)
		{
			RegionEndpoint regionEndpoint = RegionEndpoint.GetBySystemName(p);
			string logmsg = $"AmazonS3UploadManager. Endpoint: '{p}' -> '{regionEndpoint}'";
			LogHelper.LogInfo(BackgroundTransferJobManager.m_logger, logmsg);
			return regionEndpoint;
		}

		public void AbortSession(Guid sessionIdentifier)
		{
			// Erasing must come first: it needs the session's credentials, and CloseSession
			// removes them.
			EraseTargetFilesOfSession(sessionIdentifier);
			CloseSession(sessionIdentifier);
		}

		/// <summary>
		/// Runs synchronously and raises SessionAborted afterwards with no error. The S3 deletion
		/// is only started, so the event can fire before the deletion finishes.
		/// </summary>
		public void AbortSessionAsync(Guid sessionIdentifier)
		{
			AbortSession(sessionIdentifier);
			if (this.SessionAborted != null)
			{
				this.SessionAborted(this, sessionIdentifier, null);
			}
		}

		/// <summary>
		/// Only drops the stored credentials. Jobs stay registered and keep any credentials already
		/// assigned to them.
		/// </summary>
		public void CloseSession(Guid sessionIdentifier)
		{
			if (m_sessionsCredentials.ContainsKey(sessionIdentifier))
			{
				m_sessionsCredentials.Remove(sessionIdentifier);
			}
		}

		public void CloseSessionAsync(Guid sessionIdentifier)
		{
			CloseSession(sessionIdentifier);
			if (this.SessionClosed != null)
			{
				this.SessionClosed(this, sessionIdentifier, null);
			}
		}

		/// <summary>
		/// Only a successful open stores credentials, so a failed open leaves the session reported
		/// as not opened.
		/// </summary>
		public bool IsSessionOpened(Guid sessionIdentifier)
		{
			return m_sessionsCredentials.ContainsKey(sessionIdentifier);
		}

		/// <summary>
		/// Returns quietly if the session has no jobs, no credentials, no keys to delete, or no
		/// client. Otherwise it starts the S3 DeleteObjects call without awaiting it, and the
		/// result is only logged.
		/// </summary>
		protected void EraseTargetFilesOfSession(Guid sessionIdentifier)
		{
			if (GetJobsInSession(sessionIdentifier).Count == 0)
			{
				return;
			}
			DeleteObjectsRequest deleteObjectsRequest = GetDeleteObjectsRequestFor(sessionIdentifier);
			if (deleteObjectsRequest == null)
			{
				return;
			}
			LogHelper.LogInfo(BackgroundTransferJobManager.m_logger, $"AmazonS3UploadManager: preparing to erase {deleteObjectsRequest.Objects.Count} cloud files of session {sessionIdentifier}");
			if (deleteObjectsRequest.Objects.Count == 0)
			{
				return;
			}
			AmazonS3Client s3Client = GetAmazonS3ClientFor(sessionIdentifier);
			if (s3Client == null)
			{
				return;
			}
			Task<DeleteObjectsResponse> task = s3Client.DeleteObjectsAsync(deleteObjectsRequest);
			task.ContinueWith(delegate
			{
				// A faulted task exposes its errors as an AggregateException here.
				if (task.Exception != null)
				{
					LogHelper.LogException(BackgroundTransferJobManager.m_logger, $"AmazonS3UploadManager: an error occured attempting to erase cloud files of session {sessionIdentifier}", task.Exception);
				}
				else if (!task.IsCanceled && task.IsCompleted)
				{
					DeleteObjectsResponse result = task.Result;
					// DeleteErrors lists keys that failed while others succeeded, so a partial
					// result is logged as a warning.
					if (result.DeleteErrors.Count == 0)
					{
						LogHelper.LogInfo(BackgroundTransferJobManager.m_logger, $"AmazonS3UploadManager: erasing cloud files has completed successfully");
					}
					else
					{
						LogHelper.LogWarning(BackgroundTransferJobManager.m_logger, $"AmazonS3UploadManager: erasing cloud files has completed with {result.DeleteErrors.Count} errors");
					}
				}
			});
		}

		/// <summary>
		/// Returns null when the session has no jobs or no S3 credentials. Otherwise it returns a
		/// request for the session bucket, holding the cloud keys of completed upload jobs; this
		/// request may contain no keys.
		/// </summary>
		internal DeleteObjectsRequest GetDeleteObjectsRequestFor(Guid sessionIdentifier)
		{
			if (GetJobsInSession(sessionIdentifier).Count == 0)
			{
				return null;
			}
			AmazonS3TransferCredentials credentials = GetCredentialsFor(sessionIdentifier);
			if (credentials == null)
			{
				return null;
			}
			DeleteObjectsRequest deleteObjectsRequest = new DeleteObjectsRequest();
			deleteObjectsRequest.BucketName = credentials.BucketName;
			foreach (IBackgroundTransferJob item in GetJobsInSession(sessionIdentifier))
			{
				// Only jobs in the COMPLETED state contribute a key. Other job types leave
				// cloudFileKey null and are skipped.
				if (item.State == BackgroundWorkerState.COMPLETED)
				{
					string cloudFileKey = null;
					if (item is AmazonS3UploadJob)
					{
						cloudFileKey = (item as AmazonS3UploadJob).CloudFileKey;
					}
					else if (item is AmazonS3PausableUploadJob)
					{
						cloudFileKey = (item as AmazonS3PausableUploadJob).CloudFileKey;
					}
					if (!string.IsNullOrEmpty(cloudFileKey))
					{
						deleteObjectsRequest.AddKey(cloudFileKey);
					}
				}
			}
			return deleteObjectsRequest;
		}

		/// <summary>
		/// Returns null when the session is not open or when its stored credentials are not
		/// AmazonS3TransferCredentials.
		/// </summary>
		internal AmazonS3TransferCredentials GetCredentialsFor(Guid sessionIdentifier)
		{
			if (!m_sessionsCredentials.ContainsKey(sessionIdentifier))
			{
				return null;
			}
			return m_sessionsCredentials[sessionIdentifier] as AmazonS3TransferCredentials;
		}

		internal AmazonS3Client GetAmazonS3ClientFor(Guid sessionIdentifier)
		{
			AmazonS3TransferCredentials credentials = GetCredentialsFor(sessionIdentifier);
			if (credentials == null)
			{
				return null;
			}
			// Uses the session's region, a five-minute timeout, and two SDK-level retries.
			AmazonS3Config config = new AmazonS3Config
			{
				RegionEndpoint = credentials.RegionEndPoint,
				Timeout = TimeSpan.FromMinutes(5.0),
				MaxErrorRetry = 2
			};
			Amazon.Runtime.AWSCredentials awsCredentials = null;
			// A session token means temporary credentials, which must be sent together with the
			// token. Without one, the key pair alone is used.
			if (credentials.AWSSessionToken != null)
			{
				awsCredentials = new Amazon.Runtime.SessionAWSCredentials(credentials.AWSAccessKeyId, credentials.AWSSecretAccessKey, credentials.AWSSessionToken);
			}
			else
			{
				awsCredentials = new Amazon.Runtime.BasicAWSCredentials(credentials.AWSAccessKeyId, credentials.AWSSecretAccessKey);
			}
			return new AmazonS3Client(awsCredentials, config);
		}

		public bool SupportsScheme(string scheme)
		{
			// The comparison ignores case: "HTTP" matches, but "https" does not.
			return scheme.ToLower() == "http";
		}

		public TaskFactory NonConcurrentTaskFactory
		{
			get
			{
				if (m_nonConcurrentTaskFactory == null)
				{
					// The scheduler allows at most three tasks to run at the same time.
					LimitedConcurrencyLevelTaskScheduler scheduler = new LimitedConcurrencyLevelTaskScheduler(3);
					m_nonConcurrentTaskFactory = new TaskFactory(scheduler);
				}
				return m_nonConcurrentTaskFactory;
			}
		}
	}
}
