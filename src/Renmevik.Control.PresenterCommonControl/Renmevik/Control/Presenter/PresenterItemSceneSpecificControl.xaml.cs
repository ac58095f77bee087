using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// The content PresenterItemGenericControl builds for a scene: its thumbnail and name.
    /// </summary>
    public partial class PresenterItemSceneSpecificControl : DFUserControl
    {
        public PresenterItemSceneSpecificControl()
        {
            InitializeComponent();
        }

        public void Init(IPresenterItemScene presenterItemScene, CommandBindingCollection commandBindings)
        {
            base.Init(presenterItemScene, commandBindings);
        }
    }
}
