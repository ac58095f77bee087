namespace Renmevik.Library
{
    /// <summary>
    /// Methods to be implemented when implementing an IAggregatedObject
    /// </summary>
    public interface IAggregatedObject
    {
        /// <summary>
        /// Init the aggregation.
        /// </summary>        
        /// <param name="aggregatingObject">The object which aggregates this object.</param>
        void InitAggregate(object aggregatingObject);

        /// <summary>
        /// Clones the extension.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        IAggregatedObject Clone();

        /// <summary>
        /// Notifies a property change.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        void NotifyPropertyChanged(string propertyName);
    }
}
