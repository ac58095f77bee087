/*
 * Holds a scene fixed at construction and a segment collection that starts empty. The collection
 * instance is never replaced, so views bound to SegmentList stay attached while items are added or
 * removed.
 */
using System.Collections.ObjectModel;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    public class TraySceneSegmentListViewModel : ITraySceneSegmentListViewModel
    {
        private IPresenterItemScene m_scene;

        private ObservableCollection<IPresenterItemSegment> m_segmentList;

        public TraySceneSegmentListViewModel(IPresenterItemScene scene)
        {
            m_scene = scene;

            // Created once here and exposed without a setter.
            m_segmentList = new ObservableCollection<IPresenterItemSegment>();
        }

        #region ITraySceneSegmentListViewModel Members

        public IPresenterItemScene Scene
        {
            get { return m_scene; }
        }

        public ObservableCollection<IPresenterItemSegment> SegmentList
        {
            get {
                return m_segmentList;
            }
        }


        #endregion
    }
}
