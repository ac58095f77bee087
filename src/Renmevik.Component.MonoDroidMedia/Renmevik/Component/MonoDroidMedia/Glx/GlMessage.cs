/*
 * A plain data holder for one renderer event: its type plus optional surface, format, size, frame
 * time or action.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
public class GlMessage
{
	public GlEventTypeEnum EventType;
	public ISurfaceHolder Holder;
    public Format Format;
    public int Width, Height;
    public long FrameTimeNanoSecs;
    public System.Action Action;
}
}
