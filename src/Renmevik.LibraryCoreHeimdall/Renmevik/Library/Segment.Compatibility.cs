/*
 * Gives a segment the ISegment view used by the rest of the library. This covers observable
 * properties over its data base class, navigation to its document and scene, absolute media cue
 * points, and hooks for references, visitors and an aggregated extension. Each setter writes the
 * base member and then calls NotifyPropertyChanged, which informs the extension before
 * PropertyChanged subscribers. Dates live in an author Signature that the constructor creates and
 * that is kept in UTC. Cue points are stored as ticks in the base class and exposed as
 * MediaPosition values relative to the segment's scene.
 */
using System;
using System.Xml;
using Renmevik.Library;
using Renmevik.Library.Base;


namespace Renmevik.Library;

internal partial class Segment : Data.Segment, ISegment, IReferencable, System.ComponentModel.INotifyPropertyChanged,
    IReferenceBuildable, IReferenceLocator, ILibraryEntityVisitable
{
    // === Init Method ================================================

    public Segment()
        : base( DocumentFactory.Instance )
    {
        Signature = DocumentFactory.Instance.CreateAuthorSignature();
        // We don't use Signature.MarkCreation() here: dates must be in UTC format
        Signature.CreationDate = DateTime.UtcNow;
        // Copied from CreationDate, so a new segment's creation and modified times are identical
        // rather than two separate clock reads.
        Signature.ModifiedDate = Signature.CreationDate;
        Signature.UserId = 0;
    }


    // === IAggregable interface, and aggregation =====================

    public IAggregatedObject Extension
    {
        get { return m_aggregatedObject; }
        // Follows the same attach and detach order as the other aggregable entities, except that
        // clearing to null detaches without raising an Extension notification.
        set
        {
            if( value == null )
            {
                if( m_aggregatedObject != null )
                {
                    m_aggregatedObject.InitAggregate( null );
                    m_aggregatedObject = null;
                }
                return;
            }

            if( m_aggregatedObject != value )
            {
                if( m_aggregatedObject != null )
                {
                    m_aggregatedObject.InitAggregate( null );
                }

                m_aggregatedObject = value;
                m_aggregatedObject.InitAggregate( this );

                NotifyPropertyChanged( "Extension" );
            }
        }
    }

    private IAggregatedObject m_aggregatedObject;



    // === IDCPObject / DCP external reference ========================

    public long Id
    {
        get { return base.Id; }
    }


    // === ISegment members ===========================================

    public IDocument Document
    {
        get
        {
            // Returns null unless the segment sits in a SegmentList whose parent is an IDocument.
            // A list owned by anything else also yields null.
            var container = Parent as SegmentList;
            if( container == null )
            {
                return null;
            }
            return container.Parent as IDocument;
        }
    }


    public string Description
    {
        // Description is stored in the base CommentDescription field but announced under the name
        // Description.
        get { return CommentDescription; }
        set
        {
            CommentDescription = value;
            NotifyPropertyChanged( "Description" );
        }
    }


    public string Thumbnail
    {
        get { return base.Thumbnail; }
        set
        {
            base.Thumbnail = value;
            NotifyPropertyChanged( "Thumbnail" );
        }
    }

    public string ThumbnailRemote
    {
        get { return base.ThumbnailRemote; }
        set
        {
            base.ThumbnailRemote = value;
            NotifyPropertyChanged( "ThumbnailRemote" );
        }
    }


    public string Color
    {
        get { return base.Color; }
        set
        {
            base.Color = value;
            NotifyPropertyChanged( "Color" );
        }
    }


    public DateTimeOffset CreationDate
    {
        get
        {
            // Without a signature, the default DateTimeOffset value is returned instead of
            // throwing.
            if( Signature == null )
            {
                return new DateTimeOffset();
            }

            // The resulting offset follows the stored DateTime's Kind. Values from DateTime.UtcNow
            // or UtcDateTime give offset zero.
            return new DateTimeOffset( Signature.CreationDate );
        }
    }


    public DateTimeOffset ModifiedDate
    {
        get
        {
            if( Signature == null )
            {
                return new DateTimeOffset();
            }

            return new DateTimeOffset( Signature.ModifiedDate );
        }
        set
        {
            if( Signature == null )
            {
                // A missing signature is created on demand, so the modified date always has
                // somewhere to be stored.
                Signature = DocumentFactory.Instance.CreateAuthorSignature();
            }

            // Converted to UTC, so for example 12:00 at +02:00 is stored as 10:00 UTC.
            Signature.ModifiedDate = value.UtcDateTime;
            NotifyPropertyChanged( "ModifiedDate" );
        }
    }


    public IScene Scene
    {
        get { return (IScene)base.Scene; }
        // Interface-typed setters cast to the base-class types. An object that is not the expected
        // concrete class throws InvalidCastException, while null passes through.
        set
        {
            base.Scene = (Base.Scene)value;
            NotifyPropertyChanged( "Scene" );
        }
    }


    public IKeywordListList Keywords
    {
        get { return (IKeywordListList)base.Keywords; }
        set
        {
            base.Keywords = (Base.KeywordList)value;
            NotifyPropertyChanged( "Keywords" );
        }
    }


    public IAudioCommentList AudioComments
    {
        get { return (IAudioCommentList)base.AudioComments; }
        set
        {
            base.AudioComments = (Base.AudioCommentList)value;
            NotifyPropertyChanged( "AudioComments" );
        }
    }


    public IDrawing Drawing
    {
        get { return (IDrawing)base.Drawing; }
        set
        {
            base.Drawing = (Base.Drawing)value;
            NotifyPropertyChanged( "Drawing" );
        }
    }


    public IDeviceTrackPropertyList SecundaryTracksProperties
    {
        get { return (IDeviceTrackPropertyList)base.SecundaryTracksProperties; }
        set
        {
            base.SecundaryTracksProperties = (Base.DeviceTrackProperties)value;
            NotifyPropertyChanged( "SecundaryTracksProperties" );
        }
    }


    // === ILibraryEntityVisitable members ==========================

    public void Accept( ILibraryEntityVisitor visitor )
    {
        // Double dispatch: this is where the visitor's segment-specific method is chosen.
        visitor.VisitSegment( this );
    }


    // ==================================================================
    // ===  IReferencable interface

    public DCPReference GetDCPReference()
    {
        // A new ReferenceBuilder is created on each call and builds the reference from this
        // segment.
        var referenceBuilder = new ReferenceBuilder();
        return referenceBuilder.CreateDCPReference( this );
    }

    // ===  IReferencable interface
    // ==================================================================



    // ==================================================================
    // === methods / properties which belongs to IReferencable
    // ==================================================================

    public int ReferenceId
    {
        get { return base.ReferenceId; }
    }


    // ==================================================================
    // === methods / properties which belongs to IReferenceLocator
    // ==================================================================

    public IReferenceBuildable LocateReferencedItem( Type itemType, int referenceId )
    {
        return null;
    }

    // === INotifyPropertyChanged interface ==========================

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged( String propertyName )
    {
        if( m_aggregatedObject != null )
        {
            m_aggregatedObject.NotifyPropertyChanged( propertyName );
        }

        if( PropertyChanged != null )
        {
            PropertyChanged( this, new System.ComponentModel.PropertyChangedEventArgs( propertyName ) );
        }
    }


    // ==================================================================
    // === Overrides of MediaPtr methods
    // ==================================================================

    public new MediaPosition CueIn
    {
        // The base stores ticks. For example, a CueIn of 15,000,000 ticks reads back as 1.5
        // seconds, and setting it stores the TimeSpan's Ticks again.
        get { return new TimeSpan( base.CueIn ); }
        set
        {
            base.CueIn = ((TimeSpan)value).Ticks;
            NotifyPropertyChanged( "CueIn" );
        }
    }

    public new MediaPosition CueOut
    {
        get { return new TimeSpan( base.CueOut ); }
        set
        {
            base.CueOut = ((TimeSpan)value).Ticks;
            NotifyPropertyChanged( "CueOut" );
        }
    }


    // === ISegment (supplementary) members ===========================
    IScene ISegment.Scene
    {
        get { return Scene; }
        // The explicit ISegment.Scene setter rejects null with ERR_TYPE_MISMATCH, while the public
        // Scene setter accepts null.
        set {
                IScene asScene = value;
                if (asScene == null) {
                    throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_TYPE_MISMATCH);
                }
                Scene = asScene;
            }
    }


    /// <summary>
    /// Gives the absolute position in the media: the scene's CueIn plus this segment's CueIn. For
    /// example, a scene at 10 s and a segment CueIn of 2 s give 12 s. With no scene the result is
    /// MediaPosition.Zero.
    /// </summary>
    public MediaPosition MediaCueIn
    {
        get
        {
            IScene scene = Scene;
            if( scene == null )
            {
                return MediaPosition.Zero;
            }
            return new MediaPosition( scene.CueIn ) + CueIn;
        }
    }


    /// <summary>
    /// Also offset from the scene's CueIn, because both segment cue points are relative to the
    /// scene start. For example, a scene at 10 s and a CueOut of 5 s give 15 s.
    /// </summary>
    public MediaPosition MediaCueOut
    {
        get
        {
            IScene scene = Scene;
            if( scene == null )
            {
                return MediaPosition.Zero;
            }
            return new MediaPosition( scene.CueIn ) + CueOut;
        }
    }

    // ================================================================
    // === XML Serialization
    // ================================================================

    protected override void DerivedDeepCopyTo( Base.Segment target )
    {
        base.DerivedDeepCopyTo( target );
    }

    // Returns whether the element has been handled
    protected override bool DerivedReadXmlAsEmbedded( System.Xml.XmlReader xmlReader )
    {
        // The base call's result is discarded and false is returned, so this level reports the
        // element as not handled.
        base.DerivedReadXmlAsEmbedded( xmlReader );
        // No specific child core elements in segments
        return false;
    }

    protected override void DerivedWriteXmlAsEmbedded( System.Xml.XmlWriter writer )
    {
        base.DerivedWriteXmlAsEmbedded( writer );
        // No specific child core elements in segments
    }

}
