/*
 * Groups three nested Configuration values, for PIMatch, PIScene and PISegment, as independently
 * settable properties.
 */
namespace Renmevik.Model.WebPresenter
{
    public class PresenterItemFactoryConfiguration
    {
        public PIMatch.Configuration MatchConfiguration { get; set; }
        public PIScene.Configuration SceneConfiguration { get; set; }
        public PISegment.Configuration SegmentConfiguration { get; set; }
    }
}
