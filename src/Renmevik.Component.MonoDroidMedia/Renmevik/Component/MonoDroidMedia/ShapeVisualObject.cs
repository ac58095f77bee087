/*
 * Gives a shape node in the visual object tree an Android ShapeDrawable, created empty in the
 * constructor and exposed through Drawable. It also holds a parent group that callers set.
 */
using MediaComponentCore = Renmevik.Component.MediaCore;
using Android.Graphics.Drawables;

namespace Renmevik.Component.MonoDroidMedia
{
  public class ShapeVisualObject : Component.MediaCore.VisualObjectBase, MediaComponentCore.IShapeVisualObject, IVisualObjectInternal
  {
      public ShapeVisualObject(string id)
          : base(id)
      {
          m_shapeDrawable = new ShapeDrawable();
      }

      /// <summary>
      /// Only drops the reference, so Drawable returns null after disposal.
      /// </summary>
      protected override void DisposeDerived()
      {
          m_shapeDrawable = null;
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
          get { return m_shapeDrawable; }
      }

    #endregion

      private GroupVisualObject m_parentVisualObject;
      private ShapeDrawable m_shapeDrawable;
  }
}
