// Stands in for Java.Net.URL (Mono.Android, java.net.URL): opens the resource (file, http, https)
// through System.Net; a failure to read it is Java's IOException.
using System.IO;
using System.Net;

namespace Java.Net
{
    public partial class URL : Java.Lang.Object
    {
        private readonly string m_spec;

        public URL(string spec)
        {
            m_spec = spec;
        }

        public Stream OpenStream()
        {
            try
            {
                using (var webClient = new WebClient())
                {
                    return webClient.OpenRead(m_spec);
                }
            }
            catch (System.Exception e) when (e is WebException || e is IOException)
            {
                throw new Java.IO.IOException(e.Message);
            }
        }
    }
}
