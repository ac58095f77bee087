using Renmevik.ViewModel;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Provides the class each branded page (channel controller) should implment to create its branded IViewController page
    /// NOTE: The object make sure that its ViewModel (IMainViewModel) stays alive until Dispose() is called
    /// </summary>
	public interface IModuleController
    {
        /// <summary>
        /// Implements retrieving the branded page screens ViewModel
        /// </summary>
        IMainViewModel MainViewModel { get; }

        /// <summary>
        /// Initializes the branded page screens' ViewModel
        /// </summary>
        /// <param name="applicationViewModel">The ApplicationViewModel.</param>
        void Init(IApplicationViewModel applicationViewModel,
            IApplicationNavigation applicationNavigation,  
            IInnerNavigation innerNavigation);
    
        /// <summary>
        /// Can be used to allow the MainViewModel be disposed later or not
        /// When set to True, MainViewModel will be disposed when this object dispoable.
        /// </summary>
        /// <remarks>
        /// Default value is true
        /// </remarks>
        bool AutoDisposeViewModel { get; set; }

        /// <summary>
        /// Dispose the branded page screen's ViewModel
        /// </summary>
        void DisposeViewModel();
    }
}
