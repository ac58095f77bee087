namespace Renmevik.Library.Base
{
    /// <summary>
    /// Web specific model elements factory
    /// </summary>
    public interface IElementFactoryWeb : IElementFactory
    {
        /// <summary>
        /// Creates a new <see cref="MatchBasic"/>
        /// </summary>
        /// <returns>The created instance</returns>
        MatchBasic CreateMatchBasic();
        /// <summary>
        /// Creates a new <see cref="MatchExtended"/>
        /// </summary>
        /// <returns>The created instance</returns>
        MatchExtended CreateMatchExtended();
        /// <summary>
        /// Creates a new <see cref="SceneBasic"/>
        /// </summary>
        /// <returns>The created instance</returns>
        SceneBasic CreateSceneBasic();
        /// <summary>
        /// Creates a new <see cref="SceneExtended"/>
        /// </summary>
        /// <returns>The created instance</returns>
        SceneExtended CreateSceneExtended();
        /// <summary>
        /// Creates a new <see cref="SegmentBasic"/>
        /// </summary>
        /// <returns>The created instance</returns>
        SegmentBasic CreateSegmentBasic();
        /// <summary>
        /// Creates a new <see cref="SegmentExtended"/>
        /// </summary>
        /// <returns>The created instance</returns>
        SegmentExtended CreateSegmentExtended();
        /// <summary>
        /// Creates a new <see cref="SegmentPrint"/>
        /// </summary>
        /// <returns>The created instance</returns>
        SegmentPrint CreateSegmentPrint();
        /// <summary>
        /// Creates a new <see cref="SegmentSearchInfo"/>
        /// </summary>
        /// <returns>The created instance</returns>
        SegmentSearchInfo CreateSegmentSearchInfo();
        /// <summary>
        /// Creates a new NavigationGroup.
        /// </summary>
        NavigationGroup CreateNavigationGroup();
        /// <summary>
        /// Creates a new NavigationTreeDefinition. The list class uses this for every item it
        /// copies or reads, so derived factories decide the item type there.
        /// </summary>
        NavigationTreeDefinition CreateNavigationTreeDefinition();
        /// <summary>
        /// Creates a new <see cref="NavigationTreeDefinitionList"/>
        /// </summary>
        /// <returns>The created instance</returns>
        NavigationTreeDefinitionList CreateNavigationTreeDefinitionList();
        /// <summary>
        /// Creates a new <see cref="NavigationTreeDefinitionItemList"/>
        /// </summary>
        /// <returns>The created instance</returns>
        NavigationTreeDefinitionItemList CreateNavigationTreeDefinitionItemList();
        /// <summary>
        /// Creates a new <see cref="NavigationTreeDefinitionItem"/>
        /// </summary>
        /// <returns>The created instance</returns>
        NavigationTreeDefinitionItem CreateNavigationTreeDefinitionItem();
    }
}
