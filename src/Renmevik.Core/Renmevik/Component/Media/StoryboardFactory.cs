/*
 * Keeps the presenter item factory passed to its constructor in a private field.
 */
using Renmevik.Model.Presenter;

namespace Renmevik.Component.Media
{
	public class StoryboardFactory
	{
		public StoryboardFactory(IPresenterItemFactory presenterItemFactory)
		{
			m_presenterItemFactory = presenterItemFactory;
		}

		private IPresenterItemFactory m_presenterItemFactory = null;
	}
}
