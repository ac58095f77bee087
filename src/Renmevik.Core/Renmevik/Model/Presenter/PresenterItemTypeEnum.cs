using System;

namespace Renmevik.Model.Presenter
{	
	/// <summary>
	/// Specifies the available presenteritem categories. This enum can be combined (via binary OR) as to build a combined category specific to a target or a item filter
	/// E.g. use it to specify a list if match and scene are to be displayed.
	/// </summary>
	[Flags]
	public enum PresenterItemTypeEnum
	{
		/// <summary>
		/// Flags so filters can combine types, e.g. Match | Scene = 12.
		/// </summary>
		Channel		= 1 << 0, 	//< Specifies a IPresenterItemChannel
		Collection	= 1 << 1,	//< Specifies a IPresenterItemCollection
		Match		= 1 << 2,	//< Specifies a IPresenterItemMatch
		Scene		= 1 << 3,	//< Specifies a IPresenterItemScene
		Segment		= 1 << 4	//< Specifies a IPresenterItemSegment
	}

}
