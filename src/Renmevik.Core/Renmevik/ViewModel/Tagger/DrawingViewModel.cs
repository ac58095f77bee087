/*
 * Routes the view's pointer input to the selected drawing tool and records the shapes the tools
 * add as undo steps. Pointer positions are converted to model coordinates, then raised as
 * MouseDown, MouseMove and MouseUp events, to which the current tool is subscribed. A tool
 * brackets each change with PushDocument, which snapshots the children of the target group, then
 * AddShape. It ends the change with Rollback, which restores the snapshot, or Commit, which pushes
 * the snapshot onto the undo stack. Undo and Clear reuse the same snapshots.
 */
using System.Collections.Generic;
using Renmevik.Component.Media;
using Renmevik.Math;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The drawing view model of the tagger and of the split screen: it passes the pointer input of
	/// the view, in model coordinates, to the current drawing tool, and keeps the undo steps of the
	/// shapes the tools add.
	/// </summary>
	public partial class DrawingViewModel : DisposableViewModelBase, IDrawingViewModel, IDrawingEventSource, IUIEventListener
	{
		private IViewBoxManager m_viewBoxManager;
		private IViewBoxManager m_parentViewBoxManager;
		private IVideoPlayerViewModel m_videoPlayerViewModel;
		private IGroup m_drawingGroup;

		private List<IDrawingTool> m_drawingTools;
		private IDrawingTool m_currentDrawingTool;

		private bool m_isActive;
		private bool m_isDrawing;
		private bool m_isToolbarExpanded;

		/// <summary>
		/// The shape a tool last handed over after keeping it. It is cleared by every Undo and by a
		/// PushDocument that asks for it.
		/// </summary>
		private INode m_selectedShape;

		// The group and its children as they were at the last PushDocument.
		private IGroup m_pushedGroup;
		private List<INode> m_pushedChildren;
		/// <summary>
		/// Each step holds a group and its children as they were before the step; undoing puts the
		/// group back to that list. Steps of different groups share this one stack.
		/// </summary>
		private Stack<KeyValuePair<IGroup, List<INode>>> m_undoStack = new Stack<KeyValuePair<IGroup, List<INode>>>();

		public event MouseDrawingEventHandler MouseDown;
		public event MouseDrawingEventHandler MouseMove;
		public event MouseDrawingEventHandler MouseUp;

		/// <summary>
		/// The drawing settings and the capture factory serve tools that are not part of this
		/// view model.
		/// </summary>
		public DrawingViewModel(IViewBoxManager viewBoxManager, IDrawingSettings drawingSettings, IVideoPlayerViewModel videoPlayerViewModel, ICaptureComponentFactory captureComponentFactory)
		{
			m_viewBoxManager = viewBoxManager;
			m_videoPlayerViewModel = videoPlayerViewModel;

			m_drawingTools = new List<IDrawingTool>();
			m_drawingTools.Add(new LineDrawingTool());
			m_drawingTools.Add(new RectangleDrawingTool());
			m_drawingTools.Add(new EllipseDrawingTool());
			m_drawingTools.Add(new ScribbleDrawingTool());
			AddTaggerDrawingTools();
			ApplyAttributes();
		}

		protected override void DisposeDerived()
		{
			// Setting the tool to null first finishes any shape in progress and unsubscribes the
			// tool while the snapshot and groups are still set.
			CurrentDrawingTool = null;
			m_undoStack.Clear();
			m_pushedGroup = null;
			m_pushedChildren = null;
			m_drawingGroup = null;
			m_videoPlayerViewModel = null;
			m_viewBoxManager = null;
			m_parentViewBoxManager = null;

			base.DisposeDerived();
		}

		#region IMainViewModel

		public void Activate(bool isActive)
		{
			// Finishing first lets a shape in progress be kept or rolled back before the view
			// model goes inactive.
			if (!isActive)
				FinishCurrentWork();

			m_isActive = isActive;
			RaisePropertyChanged("IsActive");
		}

		public bool IsActive
		{
			get { return m_isActive; }
		}

		#endregion

		#region IDrawingViewModel

		public IViewBoxManager ViewBoxManager
		{
			get { return m_viewBoxManager; }
			set
			{
				m_viewBoxManager = value;
				RaisePropertyChanged("ViewBoxManager");
			}
		}

		public IViewBoxManager ParentViewBoxManager
		{
			get { return m_parentViewBoxManager; }
			set
			{
				m_parentViewBoxManager = value;
				RaisePropertyChanged("ParentViewBoxManager");
			}
		}

		public IGroup DrawingGroup
		{
			get { return m_drawingGroup; }
			set
			{
				// A shape in progress belongs to the group it was started in.
				FinishCurrentWork();
				m_drawingGroup = value;
				RaisePropertyChanged("DrawingGroup");
			}
		}

		public IList<IDrawingTool> DrawingTools
		{
			get { return m_drawingTools; }
		}

		public IDrawingTool CurrentDrawingTool
		{
			get { return m_currentDrawingTool; }
			set
			{
				// Assigning the same tool again is ignored, so it is neither finished nor
				// subscribed a second time.
				if (m_currentDrawingTool == value)
					return;

				if (m_currentDrawingTool != null)
				{
					// Ends the old tool's shape, then unsubscribes it from this event source, so
					// it no longer receives pointer events once another tool is current.
					FinishCurrentWork();
					m_currentDrawingTool.Activate(null);
				}

				m_currentDrawingTool = value;

				if (m_currentDrawingTool != null)
					m_currentDrawingTool.Activate(this);

				RaisePropertyChanged("CurrentDrawingTool");
				// What the palette can change follows the tool.
				RaisePropertyChanged("CanModifyStrokeThickness");
				RaisePropertyChanged("CanModifyFontSize");
			}
		}

		public bool IsDrawing
		{
			get { return m_isDrawing; }
			private set
			{
				// PropertyChanged is raised only on a real change.
				if (m_isDrawing == value)
					return;
				m_isDrawing = value;
				RaisePropertyChanged("IsDrawing");
			}
		}

		public bool IsToolbarExpanded
		{
			get { return m_isToolbarExpanded; }
			set
			{
				m_isToolbarExpanded = value;
				RaisePropertyChanged("IsToolbarExpanded");
			}
		}

		public bool CanUndo
		{
			get { return m_undoStack.Count > 0; }
		}

		public void Undo()
		{
			if (m_undoStack.Count == 0)
				return;

			// Finishing first may itself commit a step, for a drag tool whose pointer has moved;
			// the pop then undoes that very shape.
			FinishCurrentWork();
			KeyValuePair<IGroup, List<INode>> step = m_undoStack.Pop();
			RestoreChildren(step.Key, step.Value);
			ClearSelection();
			RaisePropertyChanged("CanUndo");
		}

		public void Clear()
		{
			FinishCurrentWork();
			IGroup group = TargetGroup;
			// With nothing to clear, no empty undo step is pushed.
			if (group == null || group.ChildCount == 0)
				return;

			// Snapshot, empty the group and commit, so a single Undo brings every shape back.
			PushDocument(true);
			RestoreChildren(group, new List<INode>());
			Commit();
		}

		public void ClearSelection()
		{
			m_selectedShape = null;
		}

		#endregion

		#region IDrawingEventSource

		public double TransformLogicalPixelToModel(double logicalPixels)
		{
			if (m_viewBoxManager == null)
				return logicalPixels;
			// The length is scaled as a horizontal vector. For example, if one view unit is 0.5
			// model units, a 2-pixel stroke becomes 1. Without a manager, the pixels are used as
			// model units.
			return m_viewBoxManager.ScaleViewToModel(new Vector2(logicalPixels, 0)).Length();
		}

		public void PushDocument(bool clearSelection)
		{
			if (clearSelection)
				ClearSelection();

			m_pushedGroup = TargetGroup;
			// The children are copied, so later adds and removals don't change the snapshot. With
			// no target group, AddShape, Rollback and Commit do nothing but clear the state.
			m_pushedChildren = m_pushedGroup != null ? new List<INode>(m_pushedGroup.Children) : null;
		}

		public void AddShape(INode shape)
		{
			// Needs a PushDocument first. The shape goes into the snapshot's group even if
			// TargetGroup has changed since.
			if (m_pushedGroup != null)
				m_pushedGroup.AddChild(shape);
		}

		public void Rollback()
		{
			if (m_pushedGroup != null)
				RestoreChildren(m_pushedGroup, m_pushedChildren);

			// Clearing the snapshot makes a second Rollback or Commit a no-op.
			m_pushedGroup = null;
			m_pushedChildren = null;
		}

		public void Commit()
		{
			if (m_pushedGroup != null)
			{
				// The snapshot taken before the change becomes the undo step; the group as it is
				// now stays in place.
				m_undoStack.Push(new KeyValuePair<IGroup, List<INode>>(m_pushedGroup, m_pushedChildren));
				RaisePropertyChanged("CanUndo");
			}

			m_pushedGroup = null;
			m_pushedChildren = null;
		}

		public void PushSelectionTool(INode shape)
		{
			m_selectedShape = shape;
		}

		#endregion

		#region IUIEventListener

		public void RaiseMouseDown(Vector2 position)
		{
			// Without a current tool the press is dropped and IsDrawing stays false.
			if (m_currentDrawingTool == null)
				return;

			IsDrawing = true;
			if (MouseDown != null)
				MouseDown(this, CreateMouseDrawingEventArgs(position));
		}

		public void RaiseMouseMove(Vector2 position)
		{
			// Moves and releases are raised even without a press; the drag tools ignore them while
			// no shape is in progress.
			if (MouseMove != null)
				MouseMove(this, CreateMouseDrawingEventArgs(position));
		}

		public void RaiseMouseUp(Vector2 position)
		{
			if (MouseUp != null)
				MouseUp(this, CreateMouseDrawingEventArgs(position));
			IsDrawing = false;
		}

		public void CancelCurrentWork(Vector2 position)
		{
			// A cancel is sent as a release carrying CancelCurrentWork, which the tools'
			// MustRollback turns into a rollback.
			MouseDrawingEventArgs e = CreateMouseDrawingEventArgs(position);
			e.CancelCurrentWork = true;
			if (MouseUp != null)
				MouseUp(this, e);
			IsDrawing = false;
		}

		/// <summary>
		/// None of the tools here edits text, so the keyboard changes nothing.
		/// </summary>
		public void RaiseKeyboardDisplayed(Rect2 keyboardRect)
		{
		}

		public void RaiseKeyboardHidden()
		{
		}

		#endregion

		#region Implementation

		/// <summary>
		/// The drawing group when one is set, else the drawing document of the view the player
		/// shows, of its special sector or else of its current section.
		/// </summary>
		private IGroup TargetGroup
		{
			get
			{
				if (m_drawingGroup != null)
					return m_drawingGroup;

				if (m_videoPlayerViewModel == null)
					return null;

				// With a special sector, the sector is the owner and its parent section picks the
				// view index. Without one, the current section is both owner and section, and
				// either being null yields no group.
				IPresenterItemSector sector = m_videoPlayerViewModel.SpecialSector;
				IPresenterItemSection section = sector != null ? sector.ParentSection : m_videoPlayerViewModel.CurrentSection;
				IMultiViewDrawingDocumentOwner owner = sector != null ? sector : section;
				if (owner == null || section == null)
					return null;

				return owner.GetViewDrawingDocument(m_videoPlayerViewModel.GetEnabledViewIndex(section));
			}
		}

		private MouseDrawingEventArgs CreateMouseDrawingEventArgs(Vector2 position)
		{
			MouseDrawingEventArgs e = new MouseDrawingEventArgs();
			// The tools receive model coordinates. Without a view box manager, view coordinates
			// are passed through unchanged.
			e.Position = m_viewBoxManager != null ? m_viewBoxManager.TransformViewToModel(position) : position;
			return e;
		}

		private void FinishCurrentWork()
		{
			if (m_currentDrawingTool != null && m_currentDrawingTool.IsWorking)
				m_currentDrawingTool.Finish();
			// IsDrawing is cleared even when no tool was working.
			IsDrawing = false;
		}

		/// <summary>
		/// Removes the children that are not in the list and adds back those that were taken out.
		/// </summary>
		private static void RestoreChildren(IGroup group, List<INode> children)
		{
			// Iterates over a copy, since children are removed from the group during the loop.
			foreach (INode node in new List<INode>(group.Children))
			{
				if (!children.Contains(node))
					group.RemoveChild(node);
			}

			// Nodes removed since the snapshot are added back. For example, a snapshot [A, B] with
			// current children [B, C] removes C and adds A.
			foreach (INode node in children)
			{
				if (!group.ContainsChild(node))
					group.AddChild(node);
			}
		}

		#endregion
	}
}
