/*
 * Enumerates three video rendering technologies, valued zero through two in declaration order.
 */
namespace Renmevik.Component.Media
{
	public enum VideoRenderingTechnology
	{
		DotNet,
		DFMediaSDKWin32,
		WPF
	};
}
