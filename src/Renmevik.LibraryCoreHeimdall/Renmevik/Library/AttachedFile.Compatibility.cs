/*
 * Exposes an attached file's local and remote download URLs and its original name as observable
 * properties over its data base class, and lets one aggregated extension object be bound to the
 * file. Each setter stores the value in the base class first and then calls NotifyPropertyChanged.
 * That method forwards the property name to the bound extension and then to PropertyChanged
 * subscribers. OriginalFileName is stored in the base OriginalName member but is announced under
 * the name OriginalFileName.
 */
using System;
using Renmevik.Library.Base;


namespace Renmevik.Library;

internal class AttachedFile : Data.AttachedFile, IAttachedFile, System.ComponentModel.INotifyPropertyChanged
{
    private IAggregatedObject m_aggregatedObject;

    public AttachedFile() {}

    public string DownloadURL
    {
        get { return base.DownloadURL; }
        set
        {
            base.DownloadURL = value;
            NotifyPropertyChanged( "DownloadURL" );
        }
    }

    public string DownloadURLRemote
    {
        get { return base.DownloadURLRemote; }
        set
        {
            base.DownloadURLRemote = value;
            NotifyPropertyChanged( "DownloadURLRemote" );
        }
    }

    public string OriginalFileName
    {
        get { return base.OriginalName; }
        set
        {
            base.OriginalName = value;
            NotifyPropertyChanged( "OriginalFileName" );
        }
    }

    /// <summary>
    /// A new extension replaces the old one only after the old one is detached with
    /// InitAggregate(null), so at most one extension holds this file as its aggregate. Assigning
    /// the same instance again, or null when none is bound, changes nothing and raises no
    /// notification.
    /// </summary>
    public IAggregatedObject Extension
    {
        get { return m_aggregatedObject; }
        set
        {
            if( value == null )
            {
                if( m_aggregatedObject != null )
                {
                    m_aggregatedObject.InitAggregate( null );
                    m_aggregatedObject = null;
                    NotifyPropertyChanged( "Extension" );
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

    // === INotifyPropertyChanged interface ==========================

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// The extension hears the change before event subscribers, and both get the public property
    /// name.
    /// </summary>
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
}
