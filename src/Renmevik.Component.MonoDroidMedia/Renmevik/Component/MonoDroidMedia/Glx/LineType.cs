namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// The line kinds by the number of stroke colour slots GlShapeVisualObject.SetLineAttribute
    /// reports: one colour is a continuous line, two are a dashed line.
    /// </summary>
    public static class LineType
    {
        public const int CONTINUOUS = 1;
        public const int DASHED = 2;
    }
}
