/*
 * A frame node that adds a settable free-text Description.
 */
namespace Renmevik.Model.Drawing
{
	public interface ISectionNode : IFrame
	{
		string Description {get;set;}
	}
}
