namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// How a shape's vertices form triangles: a strip, a fan or a plain list (FlatShadedProgram
    /// names the list Normral).
    /// </summary>
    public enum TriangleMode
    {
        Strip,
        Fan,
        List,
        Normral = List,
    }
}
