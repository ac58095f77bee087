using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Globalization;
using System.Windows.Markup;
using Renmevik.Control.Common;

namespace Renmevik.Application.Presenter
{
    public partial class MainPageOutOfBrowser : DFUserControl
    {
        //Pointer to the presenter vm
        private ViewModel.Presenter.IPresenterViewModel m_presenterViewModel = null;
                
        /// <summary>
        /// ctor
        /// </summary>
        public MainPageOutOfBrowser()
        {
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);
            MouseLeftButtonDown += new MouseButtonEventHandler(MainPage_MouseLeftButtonDown);
            KeyDown += new System.Windows.Input.KeyEventHandler(MainPage_KeyDown);
            // Handlers are attached before InitializeComponent; they only touch fields, so they do
            // not depend on the named parts yet.
            InitializeComponent();
        }
        /// <summary>
        /// The influence of both handlers is to make sure that
        /// this WPF control always has the focus, for the keystrokes 
        /// defined to navigate in the presenter to be always taken into account.
        /// </summary>
        void MainPage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Focus();
        }
        void MainPage_KeyDown(object sender, KeyEventArgs e)
        {
            // Until Init runs with a non-null view model, DoKeyDown gets null.
            KeyEventHandler.DoKeyDown(sender, e, m_presenterViewModel);
        }
        /// <summary>
        /// Initialize the presenter with the viewmodel
        /// </summary>
        public void Init(ViewModel.Presenter.IPresenterViewModel presenterViewModel, Renmevik.Library.Common.InitParams applicationInitParams)
        {
            // A null view model is ignored, which leaves the page uninitialized.
            if (presenterViewModel != null)
            {
                this.m_presenterViewModel = presenterViewModel;
                this.m_presenterControl.Init(presenterViewModel, this.CommandBindings);
            }
        }
    }
}
