/*
 * Base for navigator item views that keeps the current item visible inside a parent ScrollViewer
 * and can attach an ExpandAnimator. Setup starts on Loaded, which hooks the item's view model and
 * scrolls at once if the item is already current. Later IsCurrent changes and a newly set
 * ParentScrollViewer also trigger scrolling. When no viewer or position is known yet, a one-shot
 * DispatcherTimer retries after half a second. All instances share one ScrollAnimator per viewer
 * through a static table.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Renmevik.Common;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Presenter;
using Renmevik.Windows;

#endregion

namespace Renmevik.Control.Presenter
{
    public class MatchNavigatorPresenterItemBaseControl : DFUserControl
    {
		/// <summary>
		/// Derived controls create this in their constructors; InitBase initialises it only while
		/// UseExpandAnimator is true.
		/// </summary>
		protected ExpandAnimator m_expandAnimator;

		#region Constructors / initializers
		public MatchNavigatorPresenterItemBaseControl()
		{
			Loaded += MatchNavigatorPresenterItemBaseControl_Loaded;
		}

		void MatchNavigatorPresenterItemBaseControl_Loaded(object sender, RoutedEventArgs e)
		{
			var vm = DataContext as IPresenterItem;
			InitBase(vm);
		}

		/// <summary>
		/// Reads m_useExpandAnimator at the moment it runs, so UseExpandAnimator must be set before
		/// Loaded to take effect; a null item does nothing.
		/// </summary>
		protected void InitBase(IPresenterItem presenterItem)
		{
			if (presenterItem == null)
				return;

			if (m_useExpandAnimator && m_expandAnimator != null)
				m_expandAnimator.Init(presenterItem.Extension as IExpandable);
					
			var presenterItemViewModel = presenterItem.Extension as IPresenterItemViewModel;
			if (presenterItemViewModel != null)
			{
				presenterItemViewModel.PropertyChanged += presenterItemViewModel_PropertyChanged;

				if (presenterItemViewModel.IsCurrent)
					HandleScrolling(true);
			}
		}
		#endregion
		
		#region HandleScrolling()
		/// <summary>
		/// With bRetryIfNotYetInLiveTree true, a missing viewer or unknown position schedules one
		/// more attempt; with false it simply gives up.
		/// </summary>
		void HandleScrolling(bool bRetryIfNotYetInLiveTree)
		{
			if (m_parentScrollViewer == null)
			{
				if (bRetryIfNotYetInLiveTree)
				{
					// We are probably not in the live tree and the VM is current=>retry scrolling in a while.
					var timer = new DispatcherTimer();
					timer.Interval = TimeSpan.FromMilliseconds(500); // 0.5 seconds
					timer.Tick += timer_Tick;
					timer.Start();
				}
				return;
			}

			
			var presenterItem = DataContext as IPresenterItem;
			if (presenterItem != null)
			{
				var presenterItemViewModel = presenterItem.Extension as IPresenterItemViewModel;
				if (presenterItemViewModel != null && presenterItemViewModel.IsCurrent)
				{
					Point relativePosition = MouseHelper.GetRelativePosition(m_parentScrollViewer.Content as FrameworkElement, this);
					// A Y of negative infinity means no position was found, and the else branch
					// treats it like a missing viewer.
					if (relativePosition.Y > double.NegativeInfinity)
					{
						// Handle case where this element has become too high
						double currentElementHeight = ActualHeight;
						// Clamping to the viewport height makes an element taller than the viewer
						// align its top with the viewport top rather than its bottom.
						if (currentElementHeight > m_parentScrollViewer.ActualHeight)
							currentElementHeight = m_parentScrollViewer.ActualHeight;
						// We don't scroll up but explicitly scroll down 
						// otherwise it looks as if double key press

						var scrollAnimator = m_scrollAnimatorMap.GetValue(m_parentScrollViewer, v => new ScrollAnimator(v));

						// Element starts above the viewport: scroll so its top sits at the
						// viewport top.
						if (relativePosition.Y < m_parentScrollViewer.VerticalOffset)
						{
							scrollAnimator.ScrollToVerticalOffset(relativePosition.Y);
							return;
						}

						// Element ends below the viewport: align its bottom with the viewport
						// bottom. Example: viewer height 300, offset 100, Y 350, height 80; 430 >
						// 400, so the new offset is 430 - 300 = 130. An element already fully
						// visible causes no scroll.
						if (relativePosition.Y + currentElementHeight > m_parentScrollViewer.VerticalOffset + m_parentScrollViewer.ActualHeight)
						{
							var scrollNewOffset = relativePosition.Y + currentElementHeight - m_parentScrollViewer.ActualHeight;
							scrollAnimator.ScrollToVerticalOffset(scrollNewOffset);
							return;
						}
					}
					else
					{
						if (bRetryIfNotYetInLiveTree)
						{
							// We are probably not in the live tree and the VM is current=>retry scrolling in a while.
							var timer = new DispatcherTimer();
							timer.Interval = TimeSpan.FromMilliseconds(500); // 0.5 seconds
							timer.Tick += timer_Tick;
							timer.Start();
						}
					}
				}
			}
		}

		void timer_Tick(object sender, EventArgs e)
		{
			// Stopping makes each timer fire once; every retry creates a fresh timer.
			var timer = sender as DispatcherTimer;
			if (timer != null)
				timer.Stop();

			// A viewer cleared in the meantime ends the retries; setting one scrolls again.
			HandleScrolling(m_parentScrollViewer != null);
		}
		#endregion

		#region Props handling
		void presenterItemViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// With no viewer there is nothing to scroll; only IsCurrent changes trigger scrolling
			// here, and without retry.
			if (m_parentScrollViewer == null)
			{
				return;
			}

			if (IsProperty(sender, e, "IsCurrent"))
			{
				HandleScrolling(false);
			}
		}
		#endregion

		#region ExpandAnimator handling
		public bool UseExpandAnimator
		{
			get { return (bool)GetValue(UseExpandAnimatorProperty); }
			set { SetValue(UseExpandAnimatorProperty, value); }
		}
		public static readonly DependencyProperty UseExpandAnimatorProperty = DependencyProperty.Register("UseExpandAnimator", typeof(bool), typeof(MatchNavigatorPresenterItemBaseControl),
																			   new PropertyMetadata(UseExpandAnimatorPropertyChanged));
		public static void UseExpandAnimatorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var sender = d as MatchNavigatorPresenterItemBaseControl;
			if (sender != null)
				sender.UseExpandAnimator_private = (bool)e.NewValue;
		}

		/// <summary>
		/// Write-only; the change callback copies each new value here so InitBase can read it from
		/// m_useExpandAnimator.
		/// </summary>
		protected bool UseExpandAnimator_private
		{
			set
			{
				m_useExpandAnimator = value;
			}
		}
		bool m_useExpandAnimator;
		#endregion

		#region ParentScrollViewer handling
		public ScrollViewer ParentScrollViewer
		{
			get { return (ScrollViewer)GetValue(ParentScrollViewerProperty); }
			set { SetValue(ParentScrollViewerProperty, value); }
		}
		public static readonly DependencyProperty ParentScrollViewerProperty = DependencyProperty.Register("ParentScrollViewer", typeof(ScrollViewer), typeof(MatchNavigatorPresenterItemBaseControl),
																			   new PropertyMetadata(ParentScrollViewerPropertyChanged));
		public static void ParentScrollViewerPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var sender = d as MatchNavigatorPresenterItemBaseControl;
			if (sender != null)
				sender.ParentScrollViewer_private = (ScrollViewer)e.NewValue;
		}

		/// <summary>
		/// Setting a viewer creates its shared ScrollAnimator entry up front and scrolls to the
		/// current item, retrying if needed; clearing it calls HandleScrolling(false), which
		/// returns at once.
		/// </summary>
		protected ScrollViewer ParentScrollViewer_private
		{
			set
			{
				m_parentScrollViewer = value;

				if (m_parentScrollViewer != null)
				{
					m_scrollAnimatorMap.GetValue(m_parentScrollViewer, v => new ScrollAnimator(v));
				}

				HandleScrolling(m_parentScrollViewer != null);
			}
		}

		/// <summary>
		/// Static, but an entry lives only as long as its viewer: the table holds its keys weakly.
		/// </summary>
		protected static ConditionalWeakTable<ScrollViewer, ScrollAnimator> m_scrollAnimatorMap = new ConditionalWeakTable<ScrollViewer, ScrollAnimator>();

		ScrollViewer m_parentScrollViewer;
		#endregion
	}
}
