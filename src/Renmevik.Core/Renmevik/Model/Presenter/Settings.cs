namespace Renmevik.Model.Presenter
{
    public static class Settings
    {
        /// <summary>
        /// List the ranks which are always available in Multiview mode.
        /// Others are available only if the DataModel is not active
        /// </summary>
        public static int[]        UnlockedMultiViewRanksForDataModel = null; 

        public static bool  SaveSceneDrawingsOnRemoteDocuments      = false; 

        public static bool  MergeTempIntoLibrarySceneDrawingsOnRemoteDocuments  = true;
    }
}
