namespace Renmevik.Component.Media
{
	/// <summary>
	/// Common base of the control interfaces (scene drawing, live preview, record transport) that
	/// a ControlInterfaceDispatcher hands out.
	/// </summary>
	public interface IControlInterface
	{
	}
}
