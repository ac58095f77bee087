/*
 * Adds raw XML bytes, a FromWeb flag and a signature string to a video/audio encoding profile, and
 * defines encoding options whose acceleration option starts at zero.
 */
using System.Windows;

namespace Renmevik.Component.Media
{
	public class XMLVideoAudioEncodingProfile : VideoAudioEncodingProfile, IXMLEncodingProfile
	{
		public XMLVideoAudioEncodingProfile(byte[] xmlData, bool fromWeb, string softwareCopyrightSignature)
		{
			// Keeps the caller's array itself rather than a copy, so later edits to that array
			// show through Xml.
			this.Xml = xmlData;
			this.FromWeb = fromWeb;
			SoftwareCopyrightSignature = softwareCopyrightSignature;
		}

		public byte[] Xml { get; set; }
		public bool FromWeb { get; set; }
		public string SoftwareCopyrightSignature { get; set; }
	}

	public class MediaSDK10EncodingOptions : IEncodingOptions
	{
		public MediaSDK10EncodingOptions()
		{
			VideoAccelerationOption = 0;
		}

        public int VideoAccelerationOption { get; set; }
	}
}
