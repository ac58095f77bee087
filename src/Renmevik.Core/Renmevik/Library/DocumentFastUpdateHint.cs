using System;

namespace Renmevik.Library
{
    /// <summary>
    /// This class contains various informations to be used when synching a document
    /// </summary>
    public class DocumentFastUpdateHint
    {                
        /// <summary>
        /// Standard ctor to be used when operation is Added, AddedMultiple, or Modified 
        /// Does not require any locator parameter
        /// </summary>
        public DocumentFastUpdateHint(UpdatedElementKind element, UpdateOperationKind operation)
        {
            // In this constructor a Document element is only valid with Modified. Document hints
            // never carry a locator.
            if ((element == UpdatedElementKind.Document) && (operation != UpdateOperationKind.Modified))
            {
                throw new ArgumentException("invalid argument to DocumentFastUpdateHint ctor: for document element, the only valid operation is \"modified\" value");
            }
            // Scenes and segments only accept Added or AddedMultiple here. A Deleted or Modified
            // scene or segment must use the locator constructor.
            if (element == UpdatedElementKind.Segment || element == UpdatedElementKind.Scene) 
            {
                 if (( operation != UpdateOperationKind.AddedMultiple ) && ( operation != UpdateOperationKind.Added ))
                     throw new ArgumentException("invalid argument to DocumentFastUpdateHint ctor: valid operations for segments and scenes are \"AddedMultiple\" or \"Added\" values");             
            }  
          
            // Locator stays 0 and LocatorKind stays 0. No LocatorKindKind member has the value 0,
            // since the members start at 1.
            Element = element;
            Operation = operation;
        }

        /// <summary>
        /// Gets the kind of document element to which the update applies
        /// </summary>
        public UpdatedElementKind Element { get; private set; }

        /// <summary>
        /// Standard ctor to be used when operation is Deleted (or Added but then prefer the ctor above)
        /// Requires that a value is passed to the locator parameter
        /// </summary>
        public DocumentFastUpdateHint(UpdatedElementKind element, UpdateOperationKind operation, int locator, LocatorKindKind locatorKind)
        {      
            // Documents are rejected outright here. The only document hint is (Document, Modified)
            // from the other constructor.
            if (element == UpdatedElementKind.Document)
            {
                throw new ArgumentException("invalid argument to DocumentFastUpdateHint ctor: this ctor cannot be used for documents (element parameter)");
            }
            // AddedMultiple has no single element to locate, so only the locator-free constructor
            // accepts it.
            if (operation == UpdateOperationKind.AddedMultiple)
            {
                throw new ArgumentException("invalid argument to DocumentFastUpdateHint ctor: this ctor cannot be used for \"AddedMultiple\" operation type");
            }
            // Added may use ReferenceId or IndexInList. For example, (Segment, Added, 3,
            // IndexInList) is accepted.
            if (operation == UpdateOperationKind.Added && locatorKind == LocatorKindKind.DatabaseId)
            {
                throw new ArgumentException("invalid argument to DocumentFastUpdateHint ctor: locatorKind cannot be DatabaseId when operation is Added");
            }
            // Deleted must use DatabaseId. For example, (Scene, Deleted, 42, DatabaseId) is
            // accepted, while (Scene, Deleted, 3, ReferenceId) throws. Modified is not constrained
            // by these checks and accepts any locator kind.
            if (operation == UpdateOperationKind.Deleted && locatorKind != LocatorKindKind.DatabaseId)
            {
                throw new ArgumentException("invalid argument to DocumentFastUpdateHint ctor: locatorKind must be DatabaseId when operation is Deleted");
            }
            Element = element;
            Operation = operation;
            // Locator is not range-checked, so negative values are stored as given.
            Locator = locator;
            LocatorKind = locatorKind;
        }

        /// <summary>
        /// Gets the kind of operation that was performed on the element
        /// </summary>
        public UpdateOperationKind Operation { get; private set; }

        /// <summary>
        /// Gets the kind of locator that will tell us where the element will have to be looked for 
        /// </summary>
        public LocatorKindKind LocatorKind { get; private set; }

        /// <summary>
        /// Gets the value of locator that will tell us where the element will have to be looked for 
        /// </summary>
        public int Locator { get; private set; }

        /// <summary>
        /// Describes the locator kind ("locator" is the 'how-to-find') data inside a hint
        /// </summary>
        public enum LocatorKindKind
        {
            /// <summary>
            /// Locator is the Class::Id property (i.e. database Id) for the element to be located
            /// </summary>
            DatabaseId = 1, //< locator is an identifier ( Class::Id property ), appropriate for Added & Deleted
			
            /// <summary>
            /// Locator is the ReferenceId property for the element to be located
            /// </summary>
            ReferenceId = 2, //< locator is a reference id ( Class::ReferenceId property ), appropriate for only Deleted	
			
            /// <summary>
            /// Only for use with collection elements: locator is the index in the collection to find element
            /// </summary>
            IndexInList = 3 //< locator is the index in Medias, valid for only Deleted		
        };

        /// <summary>
        /// Describes what the update did to the element.
        /// </summary>
        public enum UpdateOperationKind
        {
            /// <summary>
            /// A document element (among Scene, Segment or Document) has been added
            /// </summary>
            Added = 0,
            
            /// <summary>
            /// A document element (among Scene, Segment or Document) has been deleted
            /// </summary>
            Deleted = 1,
            
            /// <summary>
            /// A document element (among Scene, Segment or Document) has been modified
            /// </summary>
            Modified = 2,
            
            /// <summary>
            /// a mass insertion of scenes or segments took place: We are likely in the middle of an 
            /// import of data (i.e. document upload)
            /// </summary>
            AddedMultiple = 3 //< multiple operation: likely import is being performed            
        };

        /// <summary>
        /// Describes the kind of document element which was updated
        /// </summary>
        public enum UpdatedElementKind
        {
            /// <summary>
            /// Document is 0, so an unset UpdatedElementKind reads as Document.
            /// </summary>
            Document = 0, //< A document has been ( added | deleted | modified )
            Scene = 1, //< A scene has been ( added | deleted | modified) 
            Segment = 2, //< A segment has been ( added | deleted | modified )                
        };                       
    };
}
