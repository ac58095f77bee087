namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// An access to a collection.
	/// </summary>
	public class CollectionAccessInfo
	{
		#region Public Enumerations

		public enum TypeEnum
		{
			Undefined,
			ByUser,
			Personal,
			IndividualAccepted,
			IndividualPending,
		}

		#endregion Public Enumerations

		#region Public Properties

		/// <summary>
		/// The status of the fee based transaction (Not final, Final).
		/// </summary>
		public bool IsFinalized { get; set; }

		public bool IsCreatedByUser { get; set; }

		/// <summary>
		/// Is a personal collection (private mode).
		/// </summary>
		public bool IsPersonal { get; set; }

		/// <summary>
		/// The kind of access; this access alone does not tell it (a search by member does).
		/// </summary>
		public virtual TypeEnum Type
		{
			get { return TypeEnum.Undefined; }
		}

		#endregion Public Properties
	}
}
