namespace Renmevik.Component.MonoDroidMedia.Glx
{
    using Renmevik.Component.MediaCore;
    using Renmevik.Model.Drawing;
}
