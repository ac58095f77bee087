using System;
using System.Windows;
using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.Model.WebPresenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// The error view over the presenter: the error view model's message, shown while IsVisible,
	/// with a link to the site when ShowRenmevikTVLink is set.
	/// </summary>
	public partial class ErrorControl : DFUserControl
	{
		public ErrorControl()
		{
			InitializeComponent();

			m_renmevikTVLink.Click += new RoutedEventHandler(m_renmevikTVLink_Click);
		}

		public void Init(IErrorViewModel errorViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(errorViewModel, commandBindings);

			SetDataContext();
		}

		void m_renmevikTVLink_Click(object sender, RoutedEventArgs e)
		{
			// The link leads to the site the presenter was served from; the button opens it once
			// this handler has run.
			m_renmevikTVLink.NavigateUri = new Uri(DomainHelper.GetBaseUrl());
		}
	}
}
