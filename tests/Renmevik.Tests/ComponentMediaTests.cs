/*
 * Tests the media component through four paths: encoding profile files are built and parsed back,
 * the closest encoding profile is picked from a list, a media descriptor chooses its preview
 * source and path, and a split-screen composition places two videos on one timeline. ProfileFile
 * and StreamConfig assemble the profile bytes that the three parsing tests pass to CreateFromXml.
 * Video and StoryboardFactory supply the media properties and the mocked presenter factory that
 * the composition test needs. Times and durations are longs counted in units of Second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Moq;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Presenter;
using Xunit;
using Drawing = Renmevik.Model.Drawing;

namespace Renmevik.Tests
{
    public class ComponentMediaTests
    {
        /// <summary>
        /// Ten million units per second, so every time below is a multiple of this; 30 * Second is
        /// 300,000,000.
        /// </summary>
        const long Second = 10000000;

        // An encoding profile file: a 6-byte header, then the profile's XML
        static byte[] ProfileFile(string id, Action<XmlWriter> writeStreamConfigs)
        {
            // The XML goes into a StringBuilder with no XML declaration, so the bytes after the
            // header start directly with the Profile element.
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("Profile");
                w.WriteAttributeString("Id", id);
                w.WriteAttributeString("ProgId", "Renmevik.Encoder");
                w.WriteElementString("Description", "skipped");
                w.WriteStartElement("ENCODER_SETTINGS");
                w.WriteStartElement("INTERNAL_SETTINGS");
                // This inner Profile holds the StreamConfig elements. The outer one carries Id,
                // ProgId, the Description and the two wrapper elements.
                w.WriteStartElement("Profile");
                writeStreamConfigs(w);
                // WriteFullEndElement writes an explicit closing tag even when writeStreamConfigs
                // wrote nothing, so the empty-profile test gets an open and close tag rather than
                // a self-closed element.
                w.WriteFullEndElement();
                // These three calls close INTERNAL_SETTINGS, ENCODER_SETTINGS and the outer
                // Profile, in that order.
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            var file = new MemoryStream();
            // The six ASCII header bytes come first, and the UTF-8 XML follows them directly with
            // no length prefix.
            file.Write(Encoding.ASCII.GetBytes("RPRF01"), 0, 6);
            byte[] xml = Encoding.UTF8.GetBytes(sb.ToString());
            file.Write(xml, 0, xml.Length);
            return file.ToArray();
        }

        /// <summary>
        /// namesAndValues is read as name/value pairs, and each pair becomes one Property element
        /// of the StreamConfig.
        /// </summary>
        static void StreamConfig(XmlWriter w, string codec, params string[] namesAndValues)
        {
            w.WriteStartElement("StreamConfig");
            w.WriteAttributeString("CodecName", codec);
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                w.WriteStartElement("Property");
                w.WriteAttributeString("Name", namesAndValues[i]);
                w.WriteAttributeString("Value", namesAndValues[i + 1]);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        [Fact]
        public void EncodingProfileWrittenAsXmlIsReadBack()
        {
            // The arguments are id, name, container, 1280x720, 2000 video kbps, 128 audio kbps and
            // a key frame interval of 60, which the asserts below read back.
            var written = new VideoAudioEncodingProfile("hd720", "HD", MediaContainerType.MP4, 1280, 720, 2000, 128, 60);
            byte[] file = ProfileFile(written.Id, w =>
            {
                // Bitrates are written in bits per second as kbps * 1024 (2000 kbps becomes
                // 2,048,000), and the reader divides by 1024 to get kbps back.
                StreamConfig(w, "H.264", "Bitrate", (written.VideoKbps * 1024).ToString(),
                    "MaxWidth", written.VideoSize.Width.ToString(), "MaxHeight", written.VideoSize.Height.ToString(),
                    "IFrameInterval", written.KeyFrameInterval.ToString(), "Profile", "High");
                StreamConfig(w, "AAC", "Bitrate", (written.AudioKbps * 1024).ToString());
            });

            // CreateFromXml returns a more general type, so the result is cast to reach the video
            // and audio members.
            var read = (IVideoAudioEncodingProfile)VideoAudioEncodingProfile.CreateFromXml(file, false, null);

            Assert.Equal("hd720", read.Id);
            Assert.Equal(written.VideoSize, read.VideoSize);
            Assert.Equal(written.VideoKbps, read.VideoKbps);
            Assert.Equal(written.AudioKbps, read.AudioKbps);
            Assert.Equal(written.KeyFrameInterval, read.KeyFrameInterval);
            // TotalKbps is the video rate plus the audio rate: 2000 + 128 = 2128.
            Assert.Equal(2128, read.TotalKbps);
            // The file holds no sampling rate, so 22050 is the value the reader supplies.
            Assert.Equal(22050, read.AudioSamplingRate);
            // The bitrate grows with the frame rate: 30->2000, 60->3000, 120->4400, 240->6000
            Assert.Equal(2000, read.GetVideoKbps(new FrameRate(25.0)));
            // 45 fps lies halfway between the 30 and 60 steps, and the expected 2500 is the linear
            // midpoint of 2000 and 3000. The 25 fps request below the first step stays at 2000,
            // and the 300 fps request above the last step stays at 6000.
            Assert.Equal(2500, read.GetVideoKbps(new FrameRate(45.0)));
            Assert.Equal(6000, read.GetVideoKbps(new FrameRate(300.0)));
        }

        [Fact]
        public void EncodingProfileXmlWithoutValuesGetsDefaultsAndBrokenXmlGivesNull()
        {
            // A profile with no StreamConfig at all still parses, and each missing value takes a
            // default.
            var read = (IVideoAudioEncodingProfile)VideoAudioEncodingProfile.CreateFromXml(ProfileFile("empty", w => { }), false, null);
            Assert.Equal(1500, read.VideoKbps);
            Assert.Equal(64, read.AudioKbps);
            Assert.Equal(30, read.KeyFrameInterval);

            // This file is the header plus a bare outer Profile without the ENCODER_SETTINGS
            // nesting, and the reader gives null rather than throwing.
            byte[] empty = Encoding.ASCII.GetBytes("RPRF01<Profile Id=\"x\"/>");
            Assert.Null(VideoAudioEncodingProfile.CreateFromXml(empty, false, null));
        }

        [Fact]
        public void EncodingProfileReadsPastStreamConfigsWithoutProperties()
        {
            byte[] file = ProfileFile("sd", w =>
            {
                // A StreamConfig with no Property children comes first, so the reader must step
                // past it to reach the H.264 entry.
                StreamConfig(w, "AAC");
                // 2048000 / 1024 = 2000 kbps. Only MaxWidth is given, so only the width is
                // checked.
                StreamConfig(w, "H.264", "Bitrate", "2048000", "MaxWidth", "640");
            });

            var read = (IVideoAudioEncodingProfile)VideoAudioEncodingProfile.CreateFromXml(file, false, null);

            Assert.Equal(2000, read.VideoKbps);
            Assert.Equal(640, read.VideoSize.Width);
        }

        [Fact]
        public void ClosestProfileRanksFrameRateThenWidthThenBitrate()
        {
            // Against a 30 fps, 1280-wide, 4000 kbps request, profile a differs in width, b
            // differs in frame rate, and c differs only in bitrate.
            var p30Wide = new VideoAudioEncodingProfile("a", "a", MediaContainerType.MP4, 1920, 1080, new FrameRate(30.0), 4000, 128, 30);
            var p60Same = new VideoAudioEncodingProfile("b", "b", MediaContainerType.MP4, 1280, 720, new FrameRate(60.0), 4000, 128, 30);
            var p30Same = new VideoAudioEncodingProfile("c", "c", MediaContainerType.MP4, 1280, 720, new FrameRate(30.0), 1000, 128, 30);
            var list = new List<IVideoEncodingProfile> { p30Wide, p60Same, p30Same };

            // c wins the first request because frame rate and width match. For 1920 at 1000 kbps,
            // a wins over c, so width outranks bitrate. For 50 fps, b at 60 fps is nearer than the
            // 30 fps profiles and wins despite its bitrate.
            Assert.Same(p30Same, EncodingProfileHelper.GetClosestVideoEncodingProfile(list, new FrameRate(30.0), 1280, 4000));
            Assert.Same(p30Wide, EncodingProfileHelper.GetClosestVideoEncodingProfile(list, new FrameRate(30.0), 1920, 1000));
            Assert.Same(p60Same, EncodingProfileHelper.GetClosestVideoEncodingProfile(list, new FrameRate(50.0), 1280, 1000));

            // Profile d has a video bitrate of 0, and once it is in the list the request that
            // picked c now throws.
            list.Add(new VideoAudioEncodingProfile("d", "d", MediaContainerType.MP4, 1280, 720, 0, 128, 30));
            Assert.Throws<MediaComponentException>(() => EncodingProfileHelper.GetClosestVideoEncodingProfile(list, new FrameRate(30.0), 1280, 4000));
        }

        [Fact]
        public void MediaDescriptorPlaysWhatTheMediaHas()
        {
            // The cue range of 0 to 30 s makes this a short media for the first two checks.
            var media = new MediaDescriptor
            {
                MediaId = "m1",
                MediaPath = "/videos/match.wmv",
                PreviewPath = "http://media.example/match.ism",
                PDPreviewPath = "http://media.example/match_pd.mp4",
                CueIn = 0,
                CueOut = 30 * Second
            };

            // A wmv original is no high quality source; a short media is not streamed
            Assert.Equal(PreviewSource.ProgressiveDownload, media.GetPreviewSource(PreviewSource.HighQualityOrProgressiveDownload));
            // Streaming is requested, but the 30 s media falls back to progressive download. When
            // the cue out is raised to 120 s, the same request gives streaming.
            Assert.Equal(PreviewSource.ProgressiveDownload, media.GetPreviewSource(PreviewSource.Streaming));
            media.CueOut = 120 * Second;
            Assert.Equal(PreviewSource.Streaming, media.GetPreviewSource(PreviewSource.Streaming));

            // HighQuality pairs the media id with the local original path, so IsAnyRemote is
            // false. The progressive-download path is an http URL, so it counts as remote.
            MediaPathList original = media.GetMediaPath(PreviewSource.HighQuality);
            Assert.Equal(new MediaPathList("m1", "/videos/match.wmv"), original);
            Assert.False(original.IsAnyRemote);
            Assert.True(media.GetMediaPath(PreviewSource.ProgressiveDownload).IsAnyRemote);
            // No buffer behind the media: nothing plays
            Assert.Null(media.GetMediaPath(PreviewSource.Buffer));

            // A medialess descriptor still returns a path list, and that list is flagged
            // IsMedialess.
            media.IsMedialess = true;
            Assert.True(media.GetMediaPath(PreviewSource.HighQuality).IsMedialess);
        }
            /// <summary>
            /// Builds a 1920x1080, 25 fps media whose length in seconds is turned into units of
            /// Second.
            /// </summary>
            static MediaProperties Video(long seconds)
        {
            return new MediaProperties { Width = 1920, Height = 1080, Duration = seconds * Second, FrameRateNumerator = 25, FrameRateDenominator = 1 };
        }

        // The presenter model's factory hands out direct storyboards whose drawing document holds
        // a storyboard node
        static IPresenterItemFactory StoryboardFactory()
        {
            // Returns is given a lambda, so each CreateDirectStoryboard(false) call builds a new
            // drawing document and storyboard instead of sharing one.
            var factory = new Mock<IPresenterItemFactory>();
            factory.Setup(f => f.CreateDirectStoryboard(false)).Returns(() =>
            {
                var drawing = new Drawing.Document();
                drawing.AddChild(new Drawing.Storyboard());
                var storyboard = new Mock<IDirectStoryboard>();
                // SetupProperty makes DrawingDocument a settable property that starts out holding
                // this document.
                storyboard.SetupProperty(s => s.DrawingDocument, drawing);
                return storyboard.Object;
            });
            return factory.Object;
        }

        [Fact]
        public void SplitScreenCompositionLaysTwoVideosOnOneTimelineAndItsCloneStandsApart()
        {
            var view = new ViewBoxManager { ViewPort = new Rect2(0, 0, 1280, 720) };
            // Video 0 plays from 10 s of a 60 s media (50 s), video 1 a whole 30 s media
            IVideoComposition composition = VideoComposition.CreateSplitScreenComposition(StoryboardFactory(), view,
                "a.mp4", Video(60), 10 * Second, "b.mp4", Video(30), 0, new FrameRate(25.0), StretchMode.Fit);
            long start, end, cueIn, cueOut;

            // The timeline leaves the longer video's length before and after: 50 + 30 + 50 s
            Assert.Equal(130 * Second, composition.Duration);
            // Both videos start at 50 s. Video 0 runs from 50 to 100 s with cues 10 to 60 s, and
            // video 1 runs from 50 to 80 s.
            composition.GetTime(0, out start, out end, out cueIn, out cueOut);
            Assert.Equal(new[] { 50 * Second, 100 * Second, 10 * Second, 60 * Second }, new[] { start, end, cueIn, cueOut });
            composition.GetTime(1, out start, out end, out cueIn, out cueOut);
            Assert.Equal(new[] { 50 * Second, 80 * Second, 0, 30 * Second }, new[] { start, end, cueIn, cueOut });
            // Each video is shown in its half of the composition
            Assert.True(composition.GetViewBoxManager(0).ViewPort == new Rect2(0, 0, 50, 56.25));
            Assert.True(composition.GetViewBoxManager(1).ViewPort == new Rect2(50, 0, 50, 56.25));

            // Slid past the end of video 0, video 1 keeps 5 s of overlap with it
            composition.SetTime(1, 110 * Second, 140 * Second, 0, 30 * Second, 5 * Second);
            composition.GetTime(1, out start, out end, out cueIn, out cueOut);
            Assert.Equal(new[] { 95 * Second, 125 * Second }, new[] { start, end });

            // The clone starts with the same times, but moving its video 1 to 60 s leaves the
            // original at 95 s.
            var copy = (IVideoComposition)composition.Clone();
            copy.GetTime(1, out start, out end, out cueIn, out cueOut);
            Assert.Equal(95 * Second, start);
            copy.SetTime(1, 60 * Second, 90 * Second, 0, 30 * Second, -1);
            composition.GetTime(1, out start, out end, out cueIn, out cueOut);
            Assert.Equal(95 * Second, start);
            // The clone has its own drawing document, drawing groups and view box managers, and
            // its drawing group sits four parent levels under its own document.
            Assert.NotSame(composition.Document.DrawingDocument, copy.Document.DrawingDocument);
            Assert.NotSame(composition.GetDrawingGroup(0), copy.GetDrawingGroup(0));
            Assert.Same(copy.Document.DrawingDocument, ((Drawing.INode)copy.GetDrawingGroup(0)).Parent.Parent.Parent.Parent);
            Assert.NotSame(composition.GetViewBoxManager(0), copy.GetViewBoxManager(0));
            // The media properties carry over to the clone, which still reports a width of 1920.
            Assert.Equal(1920, copy.GetMediaProperties(0).Width);
        }
    }
}
