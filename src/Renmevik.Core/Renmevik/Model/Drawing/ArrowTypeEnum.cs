/*
 * Lists arrow styles: none, a plain arrow, or a filled one.
 */
namespace Renmevik.Model.Drawing
{
    public enum ArrowTypeEnum
    {
        None,
        Arrow,
        Filled
    }
}
