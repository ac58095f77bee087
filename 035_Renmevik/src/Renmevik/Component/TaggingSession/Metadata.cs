namespace Renmevik.Component.TaggingSession
{
}
