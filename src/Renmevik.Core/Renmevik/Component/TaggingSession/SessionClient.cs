namespace Renmevik.Component.TaggingSession
{
	/// <summary>
	/// Read-only view of a session participant; all three values are fixed at construction because
	/// the setters are private.
	/// </summary>
	public class SessionClient
	{
		/// <summary>
		/// Id is stored as PublicId without any check, so null or duplicate ids pass through
		/// unchanged.
		/// </summary>
		public SessionClient(string Id, string name, bool subscribed)
		{
			PublicId = Id;
			Name = name;
			IsSubscribed = subscribed;
		}

		/// <summary>
		/// Gets the public identifier.
		/// </summary>
		/// <value>The public identifier.</value>
		public string PublicId { get; private set; }

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="Renmevik.Component.TaggingSession.SessionClient"/> is subscribed.
		/// </summary>
		/// <value><c>true</c> if subscribed; otherwise, <c>false</c>.</value>
		public bool IsSubscribed { get; private set; }
	}
}
