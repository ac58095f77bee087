// Stands in for Silverlight's System.Windows.Browser.ScriptableMemberAttribute: marks a member
// that page script may call once its object is registered (HtmlPage.RegisterScriptableObject).
namespace System.Windows.Browser
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
	public sealed partial class ScriptableMemberAttribute : Attribute
	{
	}
}
