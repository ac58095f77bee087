/*
 * Wraps an audio comment's data fields (name or description, local audio URL and remote audio URL)
 * in properties that report each change, and supports binding one aggregated extension. Setters
 * write the base field before notifying. So by the time the extension, and then the
 * PropertyChanged subscribers, receive the property name, the getter already returns the new
 * value.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Library.Data;


namespace Renmevik.Library;

internal class AudioComment : Data.AudioComment, IAudioComment, System.ComponentModel.INotifyPropertyChanged
{
    private IAggregatedObject m_aggregatedObject;

    public AudioComment() {}

    public string NameOrDescription
    {
        get { return base.NameOrDescription; }
        set
        {
            base.NameOrDescription = value;
            NotifyPropertyChanged( "NameOrDescription" );
        }
    }

    public System.Uri AudioURL
    {
        get { return base.AudioURL; }
        set
        {
            base.AudioURL = value;
            NotifyPropertyChanged( "AudioURL" );
        }
    }

    public System.Uri AudioURLRemote
    {
        get { return base.AudioURLRemote; }
        set
        {
            base.AudioURLRemote = value;
            NotifyPropertyChanged( "AudioURLRemote" );
        }
    }

    // === IAggregable interface, and aggregation =====================

    public IAggregatedObject Extension
    {
        get { return m_aggregatedObject; }
        // Clearing detaches the current extension and notifies only if one was set. Assigning a
        // different object detaches the previous one before binding the new one with
        // InitAggregate(this). Re-assigning the same instance does nothing.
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
    /// Both listeners receive the same name, and the extension is called even when the event has no
    /// subscribers.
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
