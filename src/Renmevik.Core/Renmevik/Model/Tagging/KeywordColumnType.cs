namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// The type of a schema column whose values are keyword strings. It derives from
	/// SchemaColumnType, which is why the serializer tests it first.
	/// </summary>
	public class KeywordColumnType : SchemaColumnType
	{
	}
}
