/*
 * Declares a callback that receives only the media properties for a scene change.
 */
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
    public delegate void SceneChangeHandler(MediaProperties mediaProperties);
}
