/*
 * A list of strings that adds nothing to ListWithOwnership<string>.
 */
namespace Renmevik.Library.Base
{
	public class MediaSet : ListWithOwnership<string>
	{
		public MediaSet()
		{
		}
	}
}
