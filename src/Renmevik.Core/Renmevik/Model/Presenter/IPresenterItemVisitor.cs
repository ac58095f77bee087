namespace Renmevik.Model.Presenter
{	
	/// <summary>
	/// PresenterItem visitor class that defines the IPresenterItemVisitor behavior expected from a class that is about to 
	/// require access to a PresenterItem object hierarchy. Please consider the PresenterItem object hierarchy immutable,
	/// i.e. do not add or remove any PresenterItem elements from the hierarchy using this visitor class.
	/// </summary>
	public interface IPresenterItemVisitor
	{
		/// <summary>
		/// Visit a presenter item
		/// </summary>
		/// <param name="presenterItem">The presenter item to visit</param>
		void Visit(IPresenterItem presenterItem);		
	}
}
