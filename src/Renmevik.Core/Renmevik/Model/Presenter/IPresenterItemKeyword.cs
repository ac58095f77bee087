using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Keyword functionality for keyword hosting presenter items
    /// </summary>
    public interface IPresenterItemKeyword
	{
		#region Interface properties and methods

        /// <summary>
        /// AddKeyword
        /// </summary>
        /// <param name="keyword">Keyword added</param>
        void AddKeyword( Keyword keyword );

        /// <summary>
        /// RemoveKeyword
        /// </summary>
        /// <param name="keyword">Keyword removed</param>
        void RemoveKeyword( Keyword keyword );

		#endregion Interface properties and methods
	}
}
