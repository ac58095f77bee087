namespace Renmevik.Library.Base
{
    /// <summary>
    /// Kind of a tagging template and of its panel, written to XML as its integer value.
    /// TaggingPanel is the template default; a panel is always requested as TaggingPanelModel.
    /// </summary>
    public enum TaggingTemplateKindEnum
    {
        TaggingPanel,
        TaggingPanelModel,
        // The local library's (018) kinds: a plain template and a video zones template.
        Normal,
        VideoZones,
        // A tagging panel kept as its serialized text (054's TaggingPanelProWrapper).
        RenmevikPro
    }
}
