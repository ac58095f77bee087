namespace Renmevik.Windows.Controls
{
    /// <summary>
    /// Raised by a control once its template is applied.
    /// </summary>
    public delegate void TemplateAppliedHandler(object sender);
}
