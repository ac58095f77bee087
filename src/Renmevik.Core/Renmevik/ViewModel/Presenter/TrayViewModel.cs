/*
 * Keeps a tray of scenes and their segments, plus a flat list of the presenter items added to it,
 * fed through the global cache. AddPresenterItem checks that a reference names a match, scene or
 * segment, then asks GlobalCacheManager.LoadMatch for the enclosing match, passing the reference
 * and the withSegments flag as user state. When MatchLoaded fires with that state, the handler
 * routes it to AddPresenterItemFromMatch. That method places scenes into TraySceneList, slots
 * segments into their tray scene, and records the items in PresenterItemList without duplicates.
 * Add and remove can also be reached as global routed commands bound in the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Presenter
{
    public class TrayViewModel : PresenterCommonViewModelBase, ITrayViewModel
    {
        /// <summary>
        /// The two collections are created before subscribing to MatchLoaded, so a MatchLoaded
        /// callback finds them in place.
        /// </summary>
        public TrayViewModel(IPresenterContext presenterContext) : base(presenterContext)
        {
            m_traySceneList = new ObservableCollection<ITraySceneSegmentListViewModel>();
            m_presenterItemList = new ObservableCollection<IPresenterItem>();

            presenterContext.GlobalCacheManager.MatchLoaded += new MatchLoadedHandler(GlobalCacheManager_MatchLoaded);

            InitCommandBindings();
        }

        /// <summary>
        /// One entry per distinct scene object, as GetTrayScene compares by reference; each entry
        /// keeps that scene's segments at the positions given by the insertion index.
        /// </summary>
        public ObservableCollection<ITraySceneSegmentListViewModel> TraySceneList
        {
            get { return m_traySceneList; }
        }
        private ObservableCollection<ITraySceneSegmentListViewModel> m_traySceneList;


        /// <summary>
        /// Holds what was asked for rather than what was expanded: adding a match puts its scenes
        /// here, not the match itself.
        /// </summary>
        public ObservableCollection<IPresenterItem> PresenterItemList
        {
            get { return m_presenterItemList; }
        }
        private ObservableCollection<IPresenterItem> m_presenterItemList;


        public ICommand AddPresenterItemCommand { get { return TrayCommands.AddPresenterItemCommand; } }
        /// <summary>
        /// Only DCPReference payloads are handled, always without segments; Handled is set so the
        /// routed command stops here.
        /// </summary>
        private void AddPresenterItem_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is DCPReference)
            {
                AddPresenterItem(e.Parameter as DCPReference, /*withSegments*/false);
                e.Handled = true;
            }
        }
        private void AddPresenterItem_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Any other payload type, null included, disables the command.
            if (e.Parameter is DCPReference)
            {
                e.CanExecute = CanAddPresenterItem(e.Parameter as DCPReference, false);
                return;
            }
            else
            {
                e.CanExecute = false;
                return;
            }
        }

        public void AddPresenterItem(DCPReference contentReference, bool withSegments)
        {
            // Works on a new DCPReference built from the argument, so the object placed in the
            // user state is not the caller's instance.
            contentReference = new DCPReference(contentReference);
            if (!contentReference.IsMatch && !contentReference.IsScene && !contentReference.IsSegment)
                throw new PresenterViewModelException("Tray.AddPresenterItem: contentReference must be match, scene or segment");

            // The whole match is loaded even for a scene or segment, because the completion
            // handler then looks the narrower item up in the global cache.
            DCPReference matchReference = contentReference.MatchOf();
            // Carries the reference and flag through LoadMatch as user state, which is how the
            // handler tells this request apart from other loads.
            ContentReferenceWithFlags parameter = new ContentReferenceWithFlags(contentReference, withSegments);

            PresenterContext.GlobalCacheManager.LoadMatch(matchReference, parameter);
        }
        public bool CanAddPresenterItem(DCPReference contentReference, bool withSegments)
        {
            return true;
        }


        public ICommand RemovePresenterItemCommand { get { return TrayCommands.RemovePresenterItemCommand; } }
        /// <summary>
        /// Dispatches on payload type, since the command may carry either a reference or an already
        /// resolved presenter item.
        /// </summary>
        private void RemovePresenterItem_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is DCPReference)
            {
                RemovePresenterItem(e.Parameter as DCPReference, false);
                e.Handled = true;
                return;
            }
            else if (e.Parameter is IPresenterItem)
            {
                RemovePresenterItem(e.Parameter as IPresenterItem, false);
                e.Handled = true;
                return;
            }
        }
        private void RemovePresenterItem_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is DCPReference)
            {
                e.CanExecute = CanRemovePresenterItem(e.Parameter as DCPReference, false);
                return;
            }
            else if (e.Parameter is IPresenterItem)
            {
                e.CanExecute = CanRemovePresenterItem(e.Parameter as IPresenterItem, false);
                return;
            }
            else
            {
                e.CanExecute = false;
                return;
            }
        }

        public void RemovePresenterItem(DCPReference contentReference, bool withSegments)
        {
            // Same precondition as AddPresenterItem: anything other than a match, scene or segment
            // reference throws.
            if (!contentReference.IsMatch && !contentReference.IsScene && !contentReference.IsSegment)
                throw new PresenterViewModelException("Tray.RemovePresenterItem: contentReference must be match, scene or segment");
        }
        public bool CanRemovePresenterItem(DCPReference contentReference, bool withSegments)
        {
            return true;
        }
        public void RemovePresenterItem(IPresenterItem presenterItem, bool withSegments)
        {
        }
        public bool CanRemovePresenterItem(IPresenterItem presenterItem, bool withSegments)
        {
            return true;
        }


        // Get the scene in the tray that corresponds to the specified IPresenterItemScene (if any)
        private ITraySceneSegmentListViewModel GetTrayScene(IPresenterItemScene scene)
        {
            // Linear scan using == on an interface type, which compares references, so two
            // distinct objects for the same scene never match.
            for (int sceneIndex=0; sceneIndex<m_traySceneList.Count; sceneIndex++)
            {
                IPresenterItemScene currentScene = m_traySceneList[sceneIndex].Scene;
                if (scene==currentScene)
                    return m_traySceneList[sceneIndex];
            }
            return null;
        }

        /// <summary>
        /// Each TrayCommands command is paired with its Execute and CanExecute handlers and
        /// registered through the base class as a global binding.
        /// </summary>
        private void InitCommandBindings()
        {
            AddGlobalCommandBinding(
                TrayCommands.AddPresenterItemCommand,
                AddPresenterItem_Execute,
                AddPresenterItem_CanExecute);

            AddGlobalCommandBinding(
                TrayCommands.RemovePresenterItemCommand,
                RemovePresenterItem_Execute,
                RemovePresenterItem_CanExecute);
        }

        private void AddMatch(IPresenterItemMatch match, bool withSegments)
        {
            foreach (IPresenterItemScene scene in match.SceneList)
                AddScene(scene, withSegments);
        }
        /// <summary>
        /// Creates the tray scene only the first time it is seen, so adding the same scene twice
        /// keeps one entry; with withSegments, each of its segments is merged in and duplicates are
        /// skipped.
        /// </summary>
        private void AddScene(IPresenterItemScene scene, bool withSegments)
        {
            // Get the corresponding tray scene
            ITraySceneSegmentListViewModel trayScene = GetTrayScene(scene);

            // Add the scene to the datamodel
            if (trayScene==null)
            {
                trayScene = new TraySceneSegmentListViewModel(scene);
                m_traySceneList.Add(trayScene);
            }

            // Add the segments
            if (withSegments)
            {
                foreach (IPresenterItemSegment segment in scene.SegmentList)
                    AddSegmentToTrayScene(trayScene, segment);
            }
        }
        /// <summary>
        /// AddScene runs with withSegments false only to make sure a tray scene exists; the second
        /// lookup then returns that entry, which AddSegmentToTrayScene needs to be non-null.
        /// </summary>
        private void AddSegment(IPresenterItemSegment segment)
        {
            IPresenterItemScene scene = segment.ParentScene;
            AddScene(scene, /*withSegments=*/false);
            ITraySceneSegmentListViewModel trayScene = GetTrayScene(scene);
            AddSegmentToTrayScene(trayScene, segment);
        }

        private void AddPresenterItemToPresenterItemList(IPresenterItem presenterItem)
        {
            if (!m_presenterItemList.Contains(presenterItem))
                m_presenterItemList.Add(presenterItem);
        }

        /// <summary>
        /// For a match, all of its scenes go into the tray and into PresenterItemList; for a scene
        /// or segment, the item is looked up in PresenterDataGlobalCache, and nothing is added if
        /// the lookup returns nothing or an item of the wrong type.
        /// </summary>
        private void AddPresenterItemFromMatch(IPresenterItemMatch match, DCPReference contentReference, bool withSegments)
        {
            if (contentReference.IsMatch)
            {
                AddMatch(match, withSegments);

                foreach (IPresenterItemScene item in match.SceneList)
                    AddPresenterItemToPresenterItemList(item);
            }
            else if (contentReference.IsScene)
            {
                IPresenterItemScene scene = PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(contentReference) as IPresenterItemScene;
                if (scene != null)
                {
                    AddScene(scene, withSegments);
                    AddPresenterItemToPresenterItemList(scene);
                }
            }
            else if (contentReference.IsSegment)
            {
                IPresenterItemSegment segment = PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(contentReference) as IPresenterItemSegment;
                if (segment != null)
                {
                    AddSegment(segment);
                    AddPresenterItemToPresenterItemList(segment);
                }
            }
        }

        private void AddSegmentToTrayScene(ITraySceneSegmentListViewModel trayScene, IPresenterItemSegment segment)
        {
            // Duplicates are ignored; otherwise the scene works out where the segment belongs from
            // its CueIn among the current segments, and a negative index leaves the segment out.
            if (!trayScene.SegmentList.Contains(segment))
            {
                int insertionIndex = trayScene.Scene.GetSegmentInsertionIndexFromPosition(trayScene.SegmentList, segment.CueIn);
                if (insertionIndex >= 0)
                    trayScene.SegmentList.Insert(insertionIndex, segment);
            }
        }

        #region Handlers

        private void GlobalCacheManager_MatchLoaded(IPresenterItemMatch match, object userState)
        {
            // Payloads of any other type are ignored, so loads of the same match started elsewhere
            // add nothing to the tray.
            if (userState is ContentReferenceWithFlags)
            {
                ContentReferenceWithFlags contentReferenceWithFlags = userState as ContentReferenceWithFlags;
                AddPresenterItemFromMatch(match, contentReferenceWithFlags.m_contentReference, contentReferenceWithFlags.m_withSegments);
            }
        }

        #endregion
    }
}
