/*
 * Flag values for presenter item kinds; each is a power of two, so Match | Scene is 12.
 */
using System;

namespace Renmevik.ViewModel.Presenter
{
	[Flags]
	public enum PresenterItemTypeEnum
	{
		Channel = 1,
		Collection = 2,
		Match = 4,
		Scene = 8,
		Segment = 16,
	}
}
