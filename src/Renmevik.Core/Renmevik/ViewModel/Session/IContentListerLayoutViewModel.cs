using System.Windows.Input;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// List layout of a content list
    /// </summary>
    public enum ContentListLayoutEnum
    {
        /// <summary>
        /// The default layout set by ContentListerViewModel.
        /// </summary>
        Block,
		MiniList,
    }

    /// <summary>
    /// Defines a generic interface to maintain the layout(block or listbox) of the VisualItems in the latest JumpViewModel
    /// </summary>
	public interface IContentListerLayoutViewModel
	{
		#region ContentListLayout methods

        /// <summary>
        /// Command used to display the latest Jump layout.
        /// </summary>
        /// <value></value>
        ICommand DisplayContentListLayoutCommand { get; }

        /// <summary>
        /// Gets the latest jump layout.
        /// </summary>
        /// <value></value>
        ContentListLayoutEnum ContentListLayout { get; }

        /// <summary>
        /// Gets a value indicating whether the latest jump layout is in block.
        /// </summary>
        /// <value></value>
        bool IsContentListLayoutBlock { get; }

        /// <summary>
        /// Gets a value indicating whether the latest jump layout is in List.
        /// </summary>
        /// <value></value>
        bool IsContentListLayoutMiniList { get; }

        
        /// <summary>
        /// Changes to the DisplayContentListLayoutCommand property to the given layout.
        /// </summary>
        /// <param name="contentListLayout"></param>
        void DisplayContentListLayout(ContentListLayoutEnum contentListLayout);

        /// <summary>
        /// Indicates if the given layout is valid and different.
        /// </summary>
        /// <param name="contentListLayout">Content list layout.</param>
        /// <returns></returns>
        bool CanDisplayContentListLayout(ContentListLayoutEnum contentListLayout);

        #endregion
    }
}
