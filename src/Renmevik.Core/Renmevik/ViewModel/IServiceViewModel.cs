namespace Renmevik.ViewModel
{
    /// <summary>
    /// Marks a view model that offers a service to the views and to other view models.
    /// </summary>
    public interface IServiceViewModel
    {
    }
}
