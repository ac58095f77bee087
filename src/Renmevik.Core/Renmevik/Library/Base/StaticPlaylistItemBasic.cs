namespace Renmevik.Library.Base
{
    /// <summary>
    /// One item of a static playlist as stored on the server: the content it refers to, its name
    /// and the user's rights on it (bit 1: play).
    /// </summary>
    public class StaticPlaylistItemBasic
    {
        public long Id { get; set; }

        public DCPReference Reference { get; set; }

        public string Name { get; set; }

        public int Rights { get; set; }

        public bool CanPlay
        {
            get { return (Rights & 1) != 0; }
        }
    }
}
