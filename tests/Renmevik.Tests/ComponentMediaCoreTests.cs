/*
 * Tests the media core from discovery to recording. ONVIF discovery answers are parsed into
 * cameras, which the device enumerator merges by endpoint reference. The circular buffer hands
 * elements to registered consumers at chosen offsets, with a timer-set event bounding their waits.
 * IP devices with user settings are written to XML and read into a fresh enumerator. The scene
 * recorder is built over Moq mocks whose recorder events the tests raise by hand.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Model.Presenter;
using Moq;
using Renmevik.Network.Onvif;
using Xunit;

namespace Renmevik.Tests
{
    public class ComponentMediaCoreTests
    {
        /// <summary>
        /// One ProbeMatch for a video transmitter, with name and location scopes and three XAddrs
        /// entries, the middle one not a URI.
        /// </summary>
        const string ProbeMatch =
            "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\">" +
            "<s:Header><a:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches</a:Action></s:Header>" +
            "<s:Body><d:ProbeMatches><d:ProbeMatch>" +
            "<a:EndpointReference><a:Address>urn:uuid:cam-1</a:Address></a:EndpointReference>" +
            "<d:Types>dn:NetworkVideoTransmitter</d:Types>" +
            "<d:Scopes>onvif://www.onvif.org/type/video_encoder onvif://www.onvif.org/name/North%20Stand onvif://www.onvif.org/location/Field2</d:Scopes>" +
            "<d:XAddrs>http://127.0.0.1/onvif/device_service not-a-uri http://[::1]/onvif/device_service</d:XAddrs>" +
            "</d:ProbeMatch></d:ProbeMatches></s:Body></s:Envelope>";

        [Fact]
        public void DiscoveryDatagramGivesTheCameraItsIdentityAddressesAndLabel()
        {
            // Parsed from UTF-8 bytes here; the second parse below uses the string overload and
            // must give the same device.
            var datagram = new ONVIFDiscoveryDatagramParser(Encoding.UTF8.GetBytes(ProbeMatch));

            Assert.Equal("urn:uuid:cam-1", datagram.EndPointReferenceAddr);
            // The invalid entry is dropped and the other two are kept in order, the IPv6 literal
            // included.
            Assert.Equal(new[] { "http://127.0.0.1/onvif/device_service", "http://[::1]/onvif/device_service" },
                Array.ConvertAll(datagram.XAddrs, u => u.OriginalString));
            Assert.Equal(3, datagram.Scopes.Length);
            // The name scope's %20 comes back as a space.
            Assert.Equal("North Stand", datagram.Name);

            Camera camera = Camera.CreateFromDiscoveryDatagram(datagram);
            Assert.Equal(Camera.StatusEnum.Discovered, camera.Status);
            // The label joins the name scope with the location scope in parentheses.
            Assert.Equal("North Stand (Field2)", camera.UserLabel);

            // A second answer of the same device updates the camera held; it adds none.
            var list = new IPCaptureDeviceEnumerator();
            // Keyed by endpoint reference; when the key is already held, the lambda merges the new
            // camera's transport addresses into the held one.
            list.AddOrUpdate(camera.EndPointAddrRef, camera, old => camera.MergeTransportAddressTo(old));
            Camera again = Camera.CreateFromDiscoveryDatagram(new ONVIFDiscoveryDatagramParser(ProbeMatch));
            list.AddOrUpdate(again.EndPointAddrRef, again, old => again.MergeTransportAddressTo(old));
            Assert.Equal(1, list.Count);
            Assert.Equal("urn:uuid:cam-1", ((IIPCamera)list.LookupByIndex(0)).EndPointAddrRef);
        }

        [Fact]
        public void DatagramsThatAreNoDiscoveryAnswerAreRejected()
        {
            // An unclosed element is not valid XML, and the second text is well-formed but has no
            // SOAP namespace or ProbeMatch; both raise FormatException.
            Assert.Throws<FormatException>(() => new ONVIFDiscoveryDatagramParser("<a>"));
            Assert.Throws<FormatException>(() => new ONVIFDiscoveryDatagramParser("<Envelope><Body/></Envelope>"));
            // An answer without transport address cannot be reached: no camera is made of it.
            var noAddress = new ONVIFDiscoveryDatagramParser(ProbeMatch.Replace("<d:XAddrs>", "<d:XAddrs>x ").Replace("http://127.0.0.1/onvif/device_service not-a-uri http://[::1]/onvif/device_service", ""));
            Assert.Empty(noAddress.XAddrs);
            Assert.Throws<NotSupportedException>(() => Camera.CreateFromDiscoveryDatagram(noAddress));
        }

        [Fact]
        public async Task RingBufferConsumersGetEachElementOnceAndDoNotWaitForever()
        {
            // Ends after 5 s any wait that would never end, so the call returns null.
            var stop = new ManualResetEvent(false);
            // The timer fires once after 5 s, and disposing it at the end of the block stops it.
            using (new Timer(_ => stop.Set(), null, 5000, Timeout.Infinite))
            {
                // A capacity of 8 exceeds the three elements produced, so none is overwritten.
                var buffer = new CircularBuffer<string>(8);
                ConsumerRegistrationToken reader = buffer.GetRegistrationToken("reader"), leader = buffer.GetRegistrationToken("leader"), follower = buffer.GetRegistrationToken("follower");
                buffer.AddEventToConsumer(reader, stop);
                buffer.AddEventToConsumer(follower, stop);
                foreach (var element in new[] { "a", "b", "c" })
                    buffer.ProduceNextElement(element);

                // A conditional first consume returns the match, the next consume its successor.
                uint offset = 3;
                Assert.Equal("a", buffer.ConsumeFirstElement(reader, ref offset, e => true, false));
                // The next consume continues after the element just returned.
                Assert.Equal("b", buffer.ConsumeNextElement(reader));

                // A consumer staying behind another one goes on when that one leaves.
                uint leaderOffset = 1, followerOffset = 1;
                Assert.Equal("c", buffer.ConsumeFirstElement(leader, ref leaderOffset, true, false));
                // Given the leader, the follower stays one behind it: the leader holds c, so the
                // follower gets b.
                Assert.Equal("b", buffer.ConsumeFirstElement(follower, ref followerOffset, leader, true, false, true));
                buffer.ReleaseRegistrationToken(leader);
                // With the leader released, the follower is no longer held back and moves on to c.
                Assert.Equal("c", buffer.ConsumeNextElement(follower));

                // A first consume without waiting, made before anything is produced, gets the
                // first element produced.
                var empty = new CircularBuffer<string>(8);
                ConsumerRegistrationToken early = empty.GetRegistrationToken("early");
                empty.AddEventToConsumer(early, stop);
                uint earlyOffset = 1;
                // Runs on another task because the consume waits for an element that the test
                // thread produces.
                var consume = Task.Run(() => empty.ConsumeFirstElement(early, ref earlyOffset, false, false));
                // Producing only once the consumer is Buffering makes the element arrive while the
                // consume is waiting.
                Assert.True(SpinWait.SpinUntil(() => early.ConsumerState == ConsumerState.Buffering, 5000));
                empty.ProduceNextElement("x");
                Assert.Equal("x", await consume);
            }
        }

        [Fact]
        public void IPDevicesWithUserSettingsArePersistedAndReadBack()
        {
            var enumerator = new IPCaptureDeviceEnumerator();
            int countChanges = 0;
            // The three AddNewEmpty calls count 3; setting the default camera adds none.
            enumerator.CountChanged += () => countChanges++;

            var camera = (IIPCamera)enumerator.AddNewEmpty(IPCaptureDeviceType.OnVifCamera);
            camera.UserLabel = "Lobby";
            camera.AccessAccount = "admin";
            camera.FixedIPAddress = IPAddress.Parse("127.0.0.2");
            var feed = (IRTSPFeed)enumerator.AddNewEmpty(IPCaptureDeviceType.RTSPFeed);
            feed.Address = new Uri("rtsp://127.0.0.1:8554/live");
            enumerator.AddNewEmpty(IPCaptureDeviceType.OnVifCamera); // nothing set: not persisted
            enumerator.CaptureDefaultCamera = feed;
            Assert.Equal(3, countChanges);
            // An ONVIF camera reports video even with nothing else set.
            Assert.True(((IVideoAudioCaptureDevice)camera).HasVideo);

            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text))
                enumerator.PersistTo(writer);

            var reloaded = new IPCaptureDeviceEnumerator();
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                reloaded.InitFromPersistency(reader);

            // The third device, with nothing set, is not written, so two come back.
            Assert.Equal(2, reloaded.Count);
            var camera2 = (IIPCamera)reloaded.LookupByIndex(0);
            Assert.Equal("Lobby", camera2.UserLabel);
            Assert.Equal("admin", camera2.AccessAccount);
            Assert.Equal(IPAddress.Parse("127.0.0.2"), camera2.FixedIPAddress);
            // The status reads "fixed" because a fixed IP address was stored.
            Assert.Equal("fixed", camera2.IPAddressStatus);
            var feed2 = (IRTSPFeed)reloaded.LookupByPath("rtsp://127.0.0.1:8554/live");
            // The feed is found by its RTSP address, and its UniqueId survives the round trip.
            Assert.Equal(feed.UniqueId, feed2.UniqueId);
            // The default camera is restored as the reloaded feed object itself.
            Assert.Same(feed2, reloaded.CaptureDefaultCamera);

            // Index 1 is the feed, so forgetting it also clears the default camera; index 5 is out
            // of range and returns false.
            Assert.True(reloaded.Forget(1));
            Assert.Null(reloaded.CaptureDefaultCamera);
            Assert.False(reloaded.Forget(5));
        }

        [Fact]
        public void APausedAndResumedRecordingLeavesTheSceneNotInProgressOnceStopped()
        {
            var statusInfoList = new ObservableCollection<IPresenterItemStatusInfo>();
            var scene = new Mock<IPresenterItemScene>();
            // Moq builds the ParentMatch mock from the chained setup, so the scene reports this
            // list as its status info list.
            scene.Setup(s => s.ParentMatch.StatusInfoList).Returns(statusInfoList);
            var videoRecorder = new Mock<IVideoRecorder>();
            videoRecorder.Setup(r => r.CaptureDocument.CaptureDocumentOutputNodes).Returns(new ICaptureDocumentOutputNode[0]);
            var platform = new Mock<IPlatformCaptureComponentFactory>();
            // The factory hands out the mocked recorder, so the scene recorder hears events raised
            // on the mock.
            platform.Setup(p => p.CreateVideoRecorder(null)).Returns(videoRecorder.Object);
            var recorder = new CaptureComponentFactory(platform.Object, null).CreateSceneRecorder(null);
            recorder.Scene = scene.Object;

            // Ready to Recording, then to Paused, then back to Recording.
            videoRecorder.Raise(r => r.StateChanged += null, videoRecorder.Object, RecorderState.Ready, RecorderState.Recording);
            videoRecorder.Raise(r => r.StateChanged += null, videoRecorder.Object, RecorderState.Recording, RecorderState.Paused);
            videoRecorder.Raise(r => r.StateChanged += null, videoRecorder.Object, RecorderState.Paused, RecorderState.Recording);
            // Resuming from pause adds no second status entry.
            Assert.Single(statusInfoList);

            videoRecorder.Raise(r => r.RecordingStopped += null, videoRecorder.Object, 0L, 0L, (Exception)null);
            // Stopping with a null exception removes the entry.
            Assert.Empty(statusInfoList);
        }

        [Fact]
        public void SensorTimesAreShiftedOnceWhenTwoOutputNodesGetTracks()
        {
            var manager = new Mock<Renmevik.Model.Data.IDataSourceManager>();
            var scene = new Mock<IPresenterItemScene>();
            scene.Setup(s => s.DataSourceManager).Returns(manager.Object);
            var document = new RecordingDocument();
            var nodes = new ICaptureDocumentOutputNode[2];
            for (int id = 0; id < 2; ++id)
            {
                var node = new Mock<ICaptureDocumentOutputNode>();
                node.Setup(n => n.Id).Returns(id);
                nodes[id] = node.Object;
                // Each node id maps to a destination file descriptor with media properties, so
                // both nodes have an output.
                document.DestFileDescriptorMap[id] = new RecordingDestFileDescriptor(new Uri("file:///c/" + id + ".mp4")) { OutputMediaProperties = new Renmevik.Library.Base.MediaProperties() };
            }
            var videoRecorder = new Mock<IVideoRecorder>();
            videoRecorder.Setup(r => r.CaptureDocument.CaptureDocumentOutputNodes).Returns(nodes);
            videoRecorder.Setup(r => r.RecordingDocument).Returns(document);
            // The master clock reads 0.
            videoRecorder.Setup(r => r.MasterClock.Time).Returns(0L);
            var platform = new Mock<IPlatformCaptureComponentFactory>();
            platform.Setup(p => p.CreateVideoRecorder(null)).Returns(videoRecorder.Object);
            var recorder = new CaptureComponentFactory(platform.Object, null).CreateSceneRecorder(null);
            recorder.Scene = scene.Object;
            recorder.StartRecord(document);

            videoRecorder.Raise(r => r.RecordingStopped += null, videoRecorder.Object, 4000000L, 0L, (Exception)null);
            // Stopping with 4000000 as the first value shifts the data sample times by -4000000
            // exactly once, though there are two output nodes.
            manager.Verify(m => m.ShiftSampleTimes(-4000000L), Times.Once());
        }
    }
}
