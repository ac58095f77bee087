namespace Renmevik.ViewModel
{
    /// <summary>
    /// The user's answer to a confirmed exception. None: nobody was asked. Submit (the Android
    /// handler's name for a confirmation) is Confirmed.
    /// </summary>
    public enum UserExceptionConfirmation
    {
        None,
        Confirmed,
        Skip,
        Submit = Confirmed
    }
}
