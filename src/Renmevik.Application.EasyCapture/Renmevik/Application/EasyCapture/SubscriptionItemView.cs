/*
 * Declares an empty static class in the EasyCapture namespace; it has no members.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Renmevik.Application.EasyCapture
{
	public static class SubscriptionItemView
	{
    }
}
