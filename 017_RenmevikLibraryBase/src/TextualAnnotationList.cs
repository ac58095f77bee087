using System;
using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
	[DataContract]
	public class TextualAnnotationList : ListWithOwnership<TextualAnnotation>
	{
		private IElementFactory m_factory;

		public TextualAnnotationList() : this(DefaultFactory.Instance)
		{
		}

		/// <summary>
		/// Existing target content is discarded first. New items come from the target's factory, so
		/// the target decides the element type.
		/// </summary>
		public void DeepCopyTo(TextualAnnotationList target)
		{
			if (target == null)
			{
				throw new ArgumentNullException();
			}
			target.Clear();
			foreach (TextualAnnotation current in this)
			{
				TextualAnnotation textualAnnotation = target.m_factory.CreateTextualAnnotation();
				target.Add(textualAnnotation);
				current.DeepCopyTo(textualAnnotation);
			}
			this.DerivedDeepCopyTo(target);
		}

		/// <summary>
		/// No constructor runs during deserialization, so the factory is restored to the default
		/// here.
		/// </summary>
		[OnDeserializing]
		public void Deserializing(StreamingContext sc)
		{
			this.m_factory = DefaultFactory.Instance;
		}

		protected internal TextualAnnotationList(IElementFactory factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException();
			}
			this.m_factory = factory;
		}

		protected virtual void DerivedDeepCopyTo(TextualAnnotationList target)
		{
		}
	}
}
