/*
 * Describes an item that holds audio comments, textual annotations and an author signature and
 * reports property changes through INotifyPropertyChanged. Each add, remove or update call takes
 * an updateDB flag next to the item, and PresenterContext is read-only.
 */
using System.ComponentModel;
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    public interface IAnnotatableItem : INotifyPropertyChanged
    {
		AudioCommentList AudioCommentList { get; set; }
		void AddAudioComment(AudioComment audioComment, bool updateDB);
		void RemoveAudioComment(AudioComment audioComment, bool updateDB);

		int AnnotationCount { get; set; }
		TextualAnnotationList AnnotationList { get; set; }
		void AddAnnotation(TextualAnnotation annotation, bool updateDB);
		void RemoveAnnotation(TextualAnnotation annotation, bool updateDB);
		void UpdateAnnotation(TextualAnnotation annotation, bool updateDB);

		AuthorSignature Signature { get; set; }
		
        IPresenterContext PresenterContext { get; } // needed by descendants
    }
}
