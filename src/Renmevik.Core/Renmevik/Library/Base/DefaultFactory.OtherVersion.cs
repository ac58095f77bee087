/*
 * Builds each library element type with a plain constructor and passes itself in as that element's
 * factory, so the element can use the same factory for the child objects it creates. Every Create
 * method is virtual, so a derived factory can return subclasses, and any code handed that factory,
 * such as SpecificCloner, will then produce them. One shared Instance serves the parameterless
 * constructors of elements such as MediaProperties and TextualAnnotation, which chain to
 * DefaultFactory.Instance.
 */
namespace Renmevik.Library.Base
{
	public class DefaultFactory : IElementFactory, IElementFactoryWeb, IKeywordManagerFactory
	{
		/// <summary>
		/// Used by every element built without an explicit factory; the class holds no fields, so
		/// sharing it carries no state between callers.
		/// </summary>
		public static readonly DefaultFactory Instance = new DefaultFactory();

		public virtual MatchBasic CreateMatchBasic()
		{
			return new MatchBasic(this);
		}

		public virtual MatchExtended CreateMatchExtended()
		{
			return new MatchExtended(this);
		}

		public virtual SceneBasic CreateSceneBasic()
		{
			return new SceneBasic(this);
		}

		public virtual SceneExtended CreateSceneExtended()
		{
			return new SceneExtended(this);
		}

		public virtual SegmentBasic CreateSegmentBasic()
		{
			return new SegmentBasic(this);
		}

		public virtual SegmentExtended CreateSegmentExtended()
		{
			return new SegmentExtended(this);
		}

		public virtual SegmentPrint CreateSegmentPrint()
		{
			return new SegmentPrint(this);
		}

		public virtual SegmentSearchInfo CreateSegmentSearchInfo()
		{
			return new SegmentSearchInfo(this);
		}

		public virtual NavigationGroup CreateNavigationGroup()
		{
			return new NavigationGroup(this);
		}

		public virtual NavigationTreeDefinition CreateNavigationTreeDefinition()
		{
			return new NavigationTreeDefinition(this);
		}

		public virtual NavigationTreeDefinitionList CreateNavigationTreeDefinitionList()
		{
			return new NavigationTreeDefinitionList(this);
		}

		public virtual NavigationTreeDefinitionItemList CreateNavigationTreeDefinitionItemList()
		{
			return new NavigationTreeDefinitionItemList(this);
		}

		public virtual NavigationTreeDefinitionItem CreateNavigationTreeDefinitionItem()
		{
			return new NavigationTreeDefinitionItem(this);
		}

		public virtual Keyword CreateKeyword()
		{
			return new Keyword(this);
		}

		public virtual KeywordList CreateKeywordList()
		{
			return new KeywordList(this);
		}

		public virtual AudioComment CreateAudioComment()
		{
			return new AudioComment(this);
		}

		public virtual AudioCommentList CreateAudioCommentList()
		{
			return new AudioCommentList(this);
		}

		public virtual MediaProperties CreateMediaProperties()
		{
			return new MediaProperties(this);
		}

		/// <summary>
		/// A TextualAnnotation built here creates its AuthorSignature through this same factory, so
		/// overriding CreateAuthorSignature also changes the signature type inside annotations.
		/// </summary>
		public virtual TextualAnnotation CreateTextualAnnotation()
		{
			return new TextualAnnotation(this);
		}

		public virtual TextualAnnotationList CreateTextualAnnotationList()
		{
			return new TextualAnnotationList(this);
		}

		public virtual AuthorSignature CreateAuthorSignature()
		{
			return new AuthorSignature(this);
		}

		public virtual KeywordManager CreateKeywordManager()
		{
			return new KeywordManager(this);
		}

		public virtual KMKeyword CreateKMKeyword()
		{
			return new KMKeyword(this);
		}

		public virtual KMKeywordList CreateKMKeywordList()
		{
			return new KMKeywordList(this);
		}
	}
}
