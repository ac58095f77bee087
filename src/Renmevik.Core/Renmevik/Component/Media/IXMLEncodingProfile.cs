/*
 * Encoding profile held as raw XML bytes plus a settable FromWeb flag.
 */
using Renmevik.Common;

namespace Renmevik.Component.Media
{
	public interface IXMLEncodingProfile
	{
		byte[] Xml { get; set; }
		bool FromWeb { get; set; }
	}
}
