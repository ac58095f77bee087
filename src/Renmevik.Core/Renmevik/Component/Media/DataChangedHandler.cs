/*
 * Callback for a new value on a tagged data stream, with its timestamp and a last-value flag.
 */
using Renmevik.Model.Data;

namespace Renmevik.Component.Media
{
	public delegate void DataChangedHandler(string streamTag, long timestamp, Renmevik.Model.Data.IDataValue value, bool isLastValue);
}
