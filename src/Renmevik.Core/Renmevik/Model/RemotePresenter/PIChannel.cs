/*
 * Remote-presenter channel item that only forwards its two internal constructors to the web
 * presenter base.
 */
using Renmevik.Model.PresenterCommon;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.RemotePresenter;
using Renmevik.Model.WebPresenter;

namespace Renmevik.Model.RemotePresenter
{
	public class PIChannel : Renmevik.Model.WebPresenter.PIChannel
	{
		internal PIChannel() :
			base()
		{
		}

		internal PIChannel(ChannelBasic channelBasic) :
			base(channelBasic)
		{
		}
	}
}
