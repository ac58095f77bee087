/*
 * Provides the container node of the Android visual object tree. It owns a GroupDrawable created
 * in the constructor and exposes it both as a plain Drawable and with its concrete type. It also
 * holds a parent group that callers set.
 */
using Android.Graphics.Drawables;
using MediaComponentCore = Renmevik.Component.MediaCore;
using Renmevik.Component.MonoDroidMedia.Classic;

namespace Renmevik.Component.MonoDroidMedia
{
  public class GroupVisualObject : Component.MediaCore.VisualObjectBase, MediaComponentCore.IGroupVisualObject, IVisualObjectInternal
  {
        protected GroupVisualObject m_parentVisualObject;
        protected GroupDrawable m_groupDrawable;

      public GroupVisualObject(string id)
        : base(id)
      {
          m_groupDrawable = new GroupDrawable();
      }

      /// <summary>
      /// Only drops the reference, so after disposal Drawable and GroupDrawable return null.
      /// </summary>
      protected override void DisposeDerived()
      {
          m_groupDrawable = null;
      }

    #region IVisualObject Members

      protected override void Invalidate ()
      {
      }


      public GroupVisualObject ParentVisualObject
      {
          get { return m_parentVisualObject; }
          set { m_parentVisualObject = value; }
      }

      public Drawable Drawable
      {
          get { return m_groupDrawable; }
      }

      public GroupDrawable GroupDrawable
      {
          get { return m_groupDrawable; }
      }
    #endregion

  }
}
