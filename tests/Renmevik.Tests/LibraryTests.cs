/*
 * Checks that MediaPosition formats as hours, minutes, seconds and milliseconds, converts to and
 * from TimeSpan, and keeps Invalid below Zero, and that RGMatchExtended.DeepCopyTo copies its
 * fields and its keywords.
 */
using System;
using Renmevik.Library;
using Renmevik.Library.Base;
using Xunit;

namespace Renmevik.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void MediaPositionFormatsAndStaysInvalid()
        {
            var position = new MediaPosition(new TimeSpan(0, 1, 2, 3, 456));
            // With a null format the text is hours:minutes:seconds.milliseconds, e.g. 1 h 2 min 3
            // s 456 ms gives 01:02:03.456.
            Assert.Equal("01:02:03.456", position.ToString(null, null));
            Assert.Equal(position, (MediaPosition)(TimeSpan)position);
            // Invalid stays invalid after passing through TimeSpan.
            Assert.False(((MediaPosition)(TimeSpan)MediaPosition.Invalid).IsValid());
            Assert.True(MediaPosition.Invalid < MediaPosition.Zero);
            // The G format is refused with a FormatException.
            Assert.Throws<FormatException>(() => position.ToString("G", null));
        }

        [Fact]
        public void MatchExtendedInfoIsCopied()
        {
            var match = new RGMatchExtended { Name = "Final", SceneCount = 3, OverallMediaSizeInBytes = 1024, ThumbnailRemote = "t.jpg" };
            match.Keywords.Add(new Keyword(new[] { "cup" }));
            var copy = new RGMatchExtended();
            match.DeepCopyTo(copy);
            Assert.Equal("Final", copy.Name);
            Assert.Equal(3, copy.SceneCount);
            Assert.Equal(1024, copy.OverallMediaSizeInBytes);
            Assert.Equal("t.jpg", copy.ThumbnailRemote);
            Assert.Equal("cup", copy.Keywords[0][0]);
            // The keyword is copied into a new object rather than shared.
            Assert.NotSame(match.Keywords[0], copy.Keywords[0]);
        }
    }
}
