/*
 * Tests of the view-model helpers that pick capture devices and encoding profiles. They run over a
 * CaptureComponentFactory whose platform enumerators are Moq mocks returning fixed lists. Devices
 * are mocks as well, each given its video, audio, front-facing and identity answers.
 */
using System.Collections.Generic;
using Moq;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.ViewModel.Media;
using Xunit;

namespace Renmevik.Tests
{
    // 021's device and profile helpers, over 020's CaptureComponentFactory with a stand-in platform.
    public class ViewModelMediaTests
    {
        static IVideoAudioCaptureDevice Device(string name, bool video, bool audio, bool front = false)
        {
            var device = new Mock<IVideoAudioCaptureDevice>();
            device.Setup(d => d.Name).Returns(name);
            device.Setup(d => d.HasVideo).Returns(video);
            device.Setup(d => d.HasAudio).Returns(audio);
            device.Setup(d => d.IsFront).Returns(front);
            // Identity is by reference: a device refers to the same capture device only as itself,
            // so availability checks and the next-camera search can match only this object.
            device.Setup(d => d.RefersToSameCaptureDevice(It.IsAny<ICaptureDevice>()))
                .Returns((ICaptureDevice other) => ReferenceEquals(other, device.Object));
            // Every profile is reported as supported, so the choice of profile depends only on the
            // profiles themselves.
            device.Setup(d => d.SupportsEncodingProfile(It.IsAny<IEncodingProfile>())).Returns(true);
            return device.Object;
        }

        static CaptureComponentFactory Factory(List<ICaptureDevice> devices = null, List<IEncodingProfile> profiles = null)
        {
            var platform = new Mock<IPlatformCaptureComponentFactory>();
            platform.Setup(p => p.CreateCaptureDeviceEnumerator())
                .Returns(Mock.Of<ICaptureDeviceEnumerator>(e => e.CaptureDevices == devices));
            platform.Setup(p => p.CreateCaptureEncodingProfileEnumerator())
                .Returns(Mock.Of<IEncodingProfileEnumerator>(e => e.EncodingProfiles == profiles));
            return new CaptureComponentFactory(platform.Object, null);
        }

        [Fact]
        public void LocalCamerasNeedVideoAndAudioAndTheBackCameraIsTheDefault()
        {
            var front = Device("front", true, true, front: true);
            var back = Device("back", true, true);
            var screen = Device("screen", true, false);
            var mic = Device("mic", false, true);
            // The input order is front, screen, back, mic.
            var helper = new CaptureDeviceEnumeratorHelper(Factory(new List<ICaptureDevice> { front, screen, back, mic }));

            // Screen lacks audio and mic lacks video, so only front and back qualify, in input
            // order.
            Assert.Equal(new[] { front, back }, helper.AvailableVideoAudioCaptureDeviceList);
            // Front and back also report audio, yet only mic is in the audio list.
            Assert.Equal(new IAudioCaptureDevice[] { mic }, helper.AvailableAudioCaptureDeviceList);
            // The default camera is the one that is not front-facing.
            Assert.Same(back, helper.DefaultVideoAudioCaptureDevice);
            Assert.Same(mic, helper.DefaultAudioCaptureDevice);

            // Switching cameras cycles through the list and wraps; an unknown device restarts it.
            Assert.Same(back, helper.GetNextAvailableVideoAudioCaptureDevice(front));
            Assert.Same(front, helper.GetNextAvailableVideoAudioCaptureDevice(back));
            // Screen is not in the list, so the search starts over at the list's first camera.
            Assert.Same(front, helper.GetNextAvailableVideoAudioCaptureDevice(screen));
            Assert.False(helper.IsVideoAudioCaptureDeviceAvailable(screen));
        }

        [Fact]
        public void IPCamerasNeedOnlyVideoAndTheEnumeratorsDefaultCameraWins()
        {
            var factory = Factory();
            var ip = (IIPCaptureDeviceEnumerator)factory.CreateCaptureDeviceEnumerator(CaptureDeviceEnumeratorKindEnum.IP);
            var camera = (IVideoAudioCaptureDevice)ip.AddNewEmpty(IPCaptureDeviceType.OnVifCamera);
            var feed = (IVideoAudioCaptureDevice)ip.AddNewEmpty(IPCaptureDeviceType.RTSPFeed);
            // The helper is created after the cameras are added, and with useIPCamera it lists
            // them in the order they were added.
            var helper = new CaptureDeviceEnumeratorHelper(factory, useIPCamera: true);

            Assert.Equal(new[] { camera, feed }, helper.AvailableVideoAudioCaptureDeviceList);
            // Until a default camera is set on the enumerator, the first added camera is the
            // default. The change below is seen by the same helper without rebuilding it.
            Assert.Same(camera, helper.DefaultVideoAudioCaptureDevice);
            ip.CaptureDefaultCamera = feed;
            Assert.Same(feed, helper.DefaultVideoAudioCaptureDevice);
        }

        [Fact]
        public void TheBestProfileKeepsTheKeyFrameKindFirstAndAudioProfilesCarryNoVideo()
        {
            // The last argument is 1 here and 25 for the other two video profiles; the test treats
            // 1 as intra-only.
            var intra720 = new VideoAudioEncodingProfile("a", "720 intra", MediaContainerType.MOV, 1280, 720, new FrameRate(25.0), 4000, 128, 1);
            var gop1080 = new VideoAudioEncodingProfile("b", "1080", MediaContainerType.MOV, 1920, 1080, new FrameRate(25.0), 6000, 128, 25);
            var gop720 = new VideoAudioEncodingProfile("c", "720", MediaContainerType.MOV, 1280, 720, new FrameRate(25.0), 4000, 128, 25);
            var aac64 = new AudioEncodingProfile("d", "64", MediaContainerType.M4A, AudioFormatType.AAC, 64, 44100, 2);
            var aac128 = new AudioEncodingProfile("e", "128", MediaContainerType.M4A, AudioFormatType.AAC, 128, 44100, 2);
            var helper = new EncodingProfileEnumeratorHelper(Factory(profiles: new List<IEncodingProfile> { intra720, gop1080, gop720, aac64, aac128 }));
            var camera = Device("back", true, true);

            // An intra-only request keeps to intra-only profiles even when another is closer in size.
            var desired = new VideoAudioEncodingProfile("x", "x", MediaContainerType.MOV, 1920, 1080, new FrameRate(25.0), 6000, 128, 1);
            // The desired size is 1920x1080 with last argument 1. gop1080 matches the size exactly
            // but is of the other kind, so the only intra-only profile, intra720, wins.
            Assert.Same(intra720, helper.GetBestSuitableVideoEncodingProfile(camera, desired));
            desired = new VideoAudioEncodingProfile("x", "x", MediaContainerType.MOV, 1280, 720, new FrameRate(25.0), 4000, 128, 50);
            // The desired size is 1280x720 with 50. The intra-only profile is skipped, and gop720,
            // of the same size, is picked over gop1080.
            Assert.Same(gop720, helper.GetBestSuitableVideoEncodingProfile(camera, desired));

            // The video profiles carry 128 kbps of audio too, but only audio-only profiles are chosen.
            Assert.Same(aac128, helper.GetBestSuitableAudioEncodingProfile(camera, 128));
        }

        [Fact]
        public void ADataDeviceThatIsNoAudioDeviceIsFoundAvailable()
        {
            var sensor = new Mock<IDataCaptureDevice>();
            // Only this setup answers true; any other mock answers false to
            // RefersToSameCaptureDevice by default.
            sensor.Setup(d => d.RefersToSameCaptureDevice(sensor.Object)).Returns(true);
            var helper = new CaptureDeviceEnumeratorHelper(Factory(new List<ICaptureDevice> { sensor.Object }));

            Assert.True(helper.IsDataCaptureDeviceAvailable(sensor.Object));
            // A different data device is not found available.
            Assert.False(helper.IsDataCaptureDeviceAvailable(Mock.Of<IDataCaptureDevice>()));
        }
    }
}
