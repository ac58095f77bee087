namespace Renmevik.ViewModel
{
    /// <summary>
    /// Marks a settings object (login, playback, tagger, drawing... settings).
    /// </summary>
    public interface ISettings
    {
    }
}
