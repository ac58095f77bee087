/*
 * Holds the file names of the site's ASP.NET pages as string constants, so other code can name
 * each page in one place rather than repeating the literal.
 */
using System;

namespace Renmevik.Library.Web {
	/// <summary>
	/// These values are const, so the compiler copies them into every assembly that uses them;
	/// after changing one, rebuild those callers too.
	/// </summary>
	public class WebPageConstants {
		public const global::System.String HOME_PAGE = "Home.aspx";
		public const global::System.String PRESENTER_PAGE = "Presenter.aspx";
		public const global::System.String HTML_ORGANIZER_PAGE = "Organizer.aspx";
		public const global::System.String HTML_PLAYER_PAGE = "Player.aspx";
		public const global::System.String CHANNEL_HOME_PAGE = "ChannelHome.aspx";
		public const global::System.String SIGNUP_PAGE = "SignUp.aspx";
		public const global::System.String LOGIN_PAGE = "Login.aspx";
		public const global::System.String PRINT_PAGE = "Print.aspx";
		public const global::System.String CHANNEL_COLLECTIONS_PAGE = "ChannelCollections.aspx";
		public const global::System.String CONTACT_CHANNEL_PAGE = "ContactChannel.aspx";
		public const global::System.String EMBED_PREVIEW_PAGE = "EmbedPreview.aspx";
		public const global::System.String EMBED_PAGE = "Embed.aspx";
	}
}
