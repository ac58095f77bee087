using System;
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
    public partial class MainPage : DFUserControl
    {
        //Pointer to the presenter vm
        private ViewModel.Presenter.IPresenterViewModel m_presenterViewModel = null;
        //Pointer to the navigation history persister
        private NavigationHistoryManager m_navigationHistoryManager;
        //Pointer to the scriptable presenter
        ScriptablePresenter m_scriptablePresenter;
        
        /// <summary>
        /// ctor
        /// </summary>
        public MainPage()
        {
            // Dates and numbers bound in XAML follow the user's UI culture rather than the default
            // en-US XmlLanguage.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);
            this.m_navigationHistoryManager = new NavigationHistoryManager();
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
            // Until Init runs, m_presenterViewModel is null and is passed to DoKeyDown as such.
            KeyEventHandler.DoKeyDown(sender, e, m_presenterViewModel);
        }
        /// <summary>
        /// Initialize the presenter with the viewmodel
        /// </summary>
        public void Init(ViewModel.Presenter.IPresenterViewModel presenterViewModel, Renmevik.Library.Common.InitParams applicationInitParams)
        {
            // A null view model leaves the page uninitialized: no history manager, no scriptable
            // presenter, and key presses see a null view model.
            if (presenterViewModel != null)
            {
                this.m_presenterViewModel = presenterViewModel;
                // The history manager must be initialized before it is handed to the view model as
                // its persister, so that any persist call already has the view model and init
                // params.
                this.m_navigationHistoryManager.Init(presenterViewModel, applicationInitParams);
                this.m_presenterViewModel.NavigationHistoryPersister = this.m_navigationHistoryManager;
                this.m_presenterControl.Init(presenterViewModel, this.CommandBindings);

                // Runs last because the scriptable presenter needs both the view model and the
                // initialized history manager.
                InitScriptablePresenter();
            }
        }
        private void InitScriptablePresenter()
        {
            // Any script bridge failure is swallowed so that the page still loads without the HTML
            // search box link.
            try
            {
                this.m_scriptablePresenter = new ScriptablePresenter(this.m_presenterViewModel, this.m_navigationHistoryManager);
                m_scriptablePresenter.UpdateHtmlSearchBox();
            }
            catch (System.Exception e)
            {
                // Release .NET objects can cause script errors. Catch and ignore.
            }
        }
    }
}
