/*
 * Code-behind for a list of presenter items that shows either m_presenterItemsTitled or
 * m_presenterItemsStacked and keeps that choice in step with the view model's ContentListLayout.
 * Init detaches from any earlier view model and sets up paging, plus either sorting or a hidden
 * sorting control. It then subscribes to property changes and applies the layout. The layout is
 * applied again when the virtualizing panel loads, and each item control takes this control's
 * global command bindings as it loads.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Session;
using Renmevik.Windows.Controls;
using System.Windows;

namespace Renmevik.Control.Organizer {
  /// <summary>
  /// Interaction logic for PresenterItemListerControl.xaml
  /// </summary>
  public partial class PresenterItemListerControl : DFUserControl {

    public PresenterItemListerControl() {
      InitializeComponent();

      InitializeDragDrop();
    }


    public void Init(IPresenterItemListerViewModel presenterItemListerViewModel, System.Windows.Input.CommandBindingCollection commandBindings) {
      // unbind the event only when DataContext is non-null (i.e., Init was called before)
      if (DataContext != null && DataContext is IPresenterItemListerViewModel)
        (DataContext as IPresenterItemListerViewModel).PropertyChanged -= PresenterItemListerViewModel_PropertyChanged;

      base.Init(presenterItemListerViewModel, commandBindings);

      if (presenterItemListerViewModel != null) {
        m_pagingControl.Init(presenterItemListerViewModel.PagingViewModel, commandBindings);
        if (presenterItemListerViewModel.ShowSorting) {
          m_sortingControl.Init(presenterItemListerViewModel.SortingViewModel, commandBindings);
        }
        else {
          this.m_sortingControl.Visibility = System.Windows.Visibility.Collapsed;
          // A null local DataContext stops the hidden sorting control from inheriting this
          // lister's view model through WPF's DataContext inheritance.
          this.m_sortingControl.DataContext = null;
        }
      }

      SetDataContext();
      
      if (presenterItemListerViewModel != null) {
        // Pairs with the removal at the top of Init, which looks for the earlier view model in
        // DataContext, so the handler is not left attached to a replaced model.
        presenterItemListerViewModel.PropertyChanged += PresenterItemListerViewModel_PropertyChanged;

        UpdateLayout(presenterItemListerViewModel);
      }

    }

    /// <summary>
    /// Exactly one of the tiled and stacked lists is visible; any layout other than Block shows the
    /// stacked list.
    /// </summary>
    private void UpdateLayout(IPresenterItemListerViewModel presenterItemListerViewModel) {
      if (presenterItemListerViewModel.ContentListLayout == ContentListLayoutEnum.Block) {
        this.m_presenterItemsTitled.Visibility = System.Windows.Visibility.Visible;
        this.m_presenterItemsStacked.Visibility = System.Windows.Visibility.Collapsed;
      }
      else {
        this.m_presenterItemsTitled.Visibility = System.Windows.Visibility.Collapsed;
        this.m_presenterItemsStacked.Visibility = System.Windows.Visibility.Visible;
      }
    }

    private void PresenterItemListerViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
      // Only ContentListLayout changes switch the visible list; other property changes are
      // ignored.
      if (IsProperty(sender, e, "ContentListLayout")) {
        var presenterItemListerViewModel = sender as IPresenterItemListerViewModel;
        if (presenterItemListerViewModel != null) {
          UpdateLayout(presenterItemListerViewModel);
        }
      }
    }

    private void PresenterItemControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
      var itemControl = sender as PresenterItemControl;
      // The item control gets its presenter item through DataContext, so command bindings are
      // wired on Loaded rather than in its constructor.
      if(itemControl != null)
        itemControl.InitFromDerivedLoaded(itemControl.DataContext as Renmevik.Model.Presenter.IPresenterItem, this.GlobalCommandBindings);
    }

    #region DnD
    void InitializeDragDrop() {
      // Drag sourcing and the drag ghost are set only on m_presenterItemsTitled; the stacked list
      // gets neither here.
      DragDropManager.SetDragSourceAdvisor(this.m_presenterItemsTitled, new PresenterItemDragSource());
      DragDropManager.SetDragSourceGhost(this.m_presenterItemsTitled, new PresenterItemDragGhostControl());
    }
    #endregion

    private void DFVirtualizingPanel_Loaded(object sender, System.Windows.RoutedEventArgs e) {
      var presenterItemListerViewModel = this.DataContext as IPresenterItemListerViewModel;
      // Reapplies the layout when the panel loads, using whichever view model is the DataContext
      // at that moment.
      if(presenterItemListerViewModel != null)
        UpdateLayout(presenterItemListerViewModel);
    }
  }
}
