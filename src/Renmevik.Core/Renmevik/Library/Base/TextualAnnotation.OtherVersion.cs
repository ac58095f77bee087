/*
 * A text annotation with an id, a thread number, a title, a comment and an AuthorSignature that it
 * owns. InitializeMembers creates the signature and makes the annotation its parent, and both the
 * constructors and DataContract deserialization run that step, so a fresh instance has one.
 * DeepCopyTo and CompareByThreadNbrAndDate both read the signature directly.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
	[DataContract]
	public class TextualAnnotation : IOwnership, IParentHood
	{
		private IParentHood m_parent;

		private AuthorSignature m_signature;

		private IElementFactory m_factory;

		private int m_threadNbr;

		private string m_title;

		private string m_comment;

		[DataMember]
		public long Id { get; set; }

		[DataMember]
		public int ThreadNbr
		{
			get
			{
				return this.m_threadNbr;
			}
			set
			{
				this.m_threadNbr = value;
			}
		}

		[DataMember]
		public string Title
		{
			get
			{
				return this.m_title;
			}
			set
			{
				this.m_title = value;
			}
		}

		[DataMember]
		public string Comment
		{
			get
			{
				return this.m_comment;
			}
			set
			{
				this.m_comment = value;
			}
		}

		[DataMember]
		public AuthorSignature Signature
		{
			get
			{
				return this.m_signature;
			}
			set
			{
				this.m_signature = value;
				if (value != null)
				{
					value.SetParent(this);
				}
			}
		}

		public TextualAnnotation() : this(DefaultFactory.Instance)
		{
		}

		public void DeepCopyTo(TextualAnnotation target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("DeepCopyTo(TextualAnnotation)");
			}
			target.Id = this.Id;
			target.Title = this.Title;
			target.Comment = this.Comment;
			target.ThreadNbr = this.ThreadNbr;
			// Copies into the signature the target already owns, so the target keeps its own
			// signature object, whose parent is still the target.
			this.m_signature.DeepCopyTo(target.m_signature);
			this.DerivedDeepCopyTo(target);
		}

		[OnDeserializing]
		public void Deserializing(StreamingContext sc)
		{
			// DataContract deserialization does not run constructors, so the factory and the
			// defaults, including a fresh signature, are set here before member values are read
			// in.
			this.m_factory = DefaultFactory.Instance;
			this.InitializeMembers();
		}

		public static int CompareByThreadNbrAndDate(TextualAnnotation item1, TextualAnnotation item2)
		{
			// Orders by thread number first, then by signature creation date. For example, threads
			// 1 and 2 give -1 without looking at dates, while two items in thread 3 are compared
			// by date.
			if (item1.ThreadNbr < item2.ThreadNbr)
			{
				return -1;
			}
			if (item1.ThreadNbr > item2.ThreadNbr)
			{
				return 1;
			}
			return DateTime.Compare(item1.m_signature.CreationDate, item2.m_signature.CreationDate);
		}

		protected internal TextualAnnotation(IElementFactory factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException();
			}
			this.m_factory = factory;
			this.InitializeMembers();
		}

		protected virtual void DerivedDeepCopyTo(TextualAnnotation target)
		{
		}

		public void SetParent(IParentHood parent)
		{
			this.m_parent = parent;
		}

		public IParentHood Parent
		{
			get
			{
				return this.m_parent;
			}
		}

		private void InitializeMembers()
		{
			this.Id = 0L;
			this.Title = string.Empty;
			this.Comment = string.Empty;
			this.ThreadNbr = 0;
			this.m_signature = this.m_factory.CreateAuthorSignature();
			this.m_signature.SetParent(this);
		}
	}
}
