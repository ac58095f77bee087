namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// IConstraint:
	/// 
	/// Concrete implementations of this interface represent conditions that must be met for
	/// a button to be enabled. 
	/// </summary>
	public interface IConstraint
	{
		/// <summary>
		/// Indicates whether the passed LexiconEntry meets the condition presented by the constraint.
		/// </summary>
		/// <param name="lexiconEntry">
		/// A <see cref="LexiconEntry"/> containing values to be tested against
		/// </param>
		/// <returns>
		/// A <see cref="bool"/>
		/// </returns>
		bool Match(LexiconEntry lexiconEntry);
		
		/// <summary>
		/// Returns a deep clone of the IConstraint.
		/// </summary>
		/// <returns>
		/// A <see cref="IConstraint"/>
		/// </returns>
		IConstraint Clone();
	}
}
