/*
 * Deep-clones single library elements by asking a factory for a fresh, empty instance and then
 * having the source copy its state into it with DeepCopyTo. The clone's concrete type is whatever
 * the factory returns, so a derived factory yields derived clones, while the source decides only
 * what is copied. A null item gives null, and a null factory falls back to
 * DefaultFactory.Instance. Base elements take an IElementFactory, while match, scene, segment and
 * navigation elements take an IElementFactoryWeb.
 */
namespace Renmevik.Library.Base
{
	public class SpecificCloner
	{
		public static Keyword DeepClone(Keyword item, IElementFactory factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				// DefaultFactory implements both factory interfaces, so it can serve as the
				// fallback in every overload.
				factory = DefaultFactory.Instance;
			}
			// Creating through the factory matters: if an overridden CreateKeyword returns a
			// subclass, that subclass is what DeepCopyTo fills and what the caller gets back.
			Keyword keyword = factory.CreateKeyword();
			item.DeepCopyTo(keyword);
			return keyword;
		}

		public static KeywordList DeepClone(KeywordList item, IElementFactory factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			KeywordList keywordList = factory.CreateKeywordList();
			item.DeepCopyTo(keywordList);
			return keywordList;
		}

		public static AudioCommentList DeepClone(AudioCommentList item, IElementFactory factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			AudioCommentList audioCommentList = factory.CreateAudioCommentList();
			item.DeepCopyTo(audioCommentList);
			return audioCommentList;
		}

		public static MediaProperties DeepClone(MediaProperties item, IElementFactory factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			// MediaProperties.DeepCopyTo does not copy the parent link, so the clone starts
			// without a parent until an owner sets one.
			MediaProperties mediaProperties = factory.CreateMediaProperties();
			item.DeepCopyTo(mediaProperties);
			return mediaProperties;
		}

		public static AuthorSignature DeepClone(AuthorSignature item, IElementFactory factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			AuthorSignature authorSignature = factory.CreateAuthorSignature();
			item.DeepCopyTo(authorSignature);
			return authorSignature;
		}

		public static TextualAnnotation DeepClone(TextualAnnotation item, IElementFactory factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			// The new annotation already owns an AuthorSignature made by this factory, and
			// DeepCopyTo fills that signature rather than sharing the source's.
			TextualAnnotation textualAnnotation = factory.CreateTextualAnnotation();
			item.DeepCopyTo(textualAnnotation);
			return textualAnnotation;
		}

		public static MatchBasic DeepClone(MatchBasic item, IElementFactoryWeb factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			MatchBasic matchBasic = factory.CreateMatchBasic();
			item.DeepCopyTo(matchBasic);
			return matchBasic;
		}

		public static MatchExtended DeepClone(MatchExtended item, IElementFactoryWeb factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			MatchExtended matchExtended = factory.CreateMatchExtended();
			item.DeepCopyTo(matchExtended);
			return matchExtended;
		}

		public static SceneBasic DeepClone(SceneBasic item, IElementFactoryWeb factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			SceneBasic sceneBasic = factory.CreateSceneBasic();
			item.DeepCopyTo(sceneBasic);
			return sceneBasic;
		}

		public static SceneExtended DeepClone(SceneExtended item, IElementFactoryWeb factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			SceneExtended sceneExtended = factory.CreateSceneExtended();
			item.DeepCopyTo(sceneExtended);
			return sceneExtended;
		}

		public static SegmentBasic DeepClone(SegmentBasic item, IElementFactoryWeb factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			SegmentBasic segmentBasic = factory.CreateSegmentBasic();
			item.DeepCopyTo(segmentBasic);
			return segmentBasic;
		}

		public static SegmentExtended DeepClone(SegmentExtended item, IElementFactoryWeb factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			SegmentExtended segmentExtended = factory.CreateSegmentExtended();
			item.DeepCopyTo(segmentExtended);
			return segmentExtended;
		}

		public static NavigationGroup DeepClone(NavigationGroup item, IElementFactoryWeb factory)
		{
			if (item == null)
			{
				return null;
			}
			if (factory == null)
			{
				factory = DefaultFactory.Instance;
			}
			NavigationGroup navigationGroup = factory.CreateNavigationGroup();
			item.DeepCopyTo(navigationGroup);
			return navigationGroup;
		}

		public static DownloadFileInfo DeepClone(DownloadFileInfo item, IElementFactory factoryUnusedYet)
		{
			if (item == null)
			{
				return null;
			}
			// Built with its own parameterless constructor; the factory parameter is never read,
			// so passing null changes nothing.
			DownloadFileInfo downloadFileInfo = new DownloadFileInfo();
			item.DeepCopyTo(downloadFileInfo);
			return downloadFileInfo;
		}
	}
}
