namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using Renmevik.Component.MediaCore;

	/// <summary>
	/// A visual object holding OpenGL resources. On dispose they go through the object manager,
	/// which releases them at once on the render thread and parks them otherwise.
	/// </summary>
	public abstract class GlVisualObjectBase : VisualObjectBase, IManagedGlObject
	{
		protected IGlObjectManager m_glObjectManager;

		protected GlVisualObjectBase(string id, IGlObjectManager glObjectManager) : base(id)
		{
			m_glObjectManager = glObjectManager;
		}

		public abstract void ReleaseGlObjects();

		protected override void DisposeDerived()
		{
			if (m_glObjectManager != null)
			{
				m_glObjectManager.ReleaseGlObjects(this);
				m_glObjectManager = null;
			}
		}
	}
}
