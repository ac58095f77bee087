/*
 * Gives two kinds of repository object: All, or Document alone.
 */
namespace Renmevik.Library
{
	public enum RepositoryObjectKind
	{
		All,
		Document
	}
}
