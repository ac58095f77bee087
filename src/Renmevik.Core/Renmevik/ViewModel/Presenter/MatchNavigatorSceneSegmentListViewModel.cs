/*
 * Exposes one scene and its segments to a view. The constructor copies the scene's segments once
 * into a new observable collection, and the view binds to that collection. Segments added to the
 * scene afterwards do not appear in it, because nothing here watches the scene's list.
 */
using System.Collections.ObjectModel;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    public class MatchNavigatorSceneSegmentListViewModel : IMatchNavigatorSceneSegmentListViewModel
    {
        private IPresenterItemScene m_scene;
        private ObservableCollection<IPresenterItemSegment> m_segmentList;

        /// <summary>
        /// The scene must not be null, because its SegmentList is read immediately to fill the
        /// collection.
        /// </summary>
        public MatchNavigatorSceneSegmentListViewModel(IPresenterItemScene scene)
        {
            m_scene = scene;

            m_segmentList = new ObservableCollection<IPresenterItemSegment>();
            foreach (var segment in scene.SegmentList)
            {
                m_segmentList.Add(segment);
            }
        }
        #region IMatchNavigatorSceneSegmentListViewModel Members

        public IPresenterItemScene Scene
        {
            get
            {
                return m_scene;
            }
        }

        public ObservableCollection<IPresenterItemSegment> SegmentList
        {
            get { return m_segmentList; }
        }

        #endregion
    }
}
