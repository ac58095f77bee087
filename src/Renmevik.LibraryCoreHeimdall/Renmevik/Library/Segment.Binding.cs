/*
 * Persists segments to a relational database through IDbCommand objects built by private factory
 * methods, and exposes Name as an observable property. A new segment goes in through
 * SaveNewToDatabase, which requires it to be unsaved, owned by a document and linked to a scene,
 * and then takes its Id from the last inserted row. Later edits go through UpdateToDatabase, which
 * requires a nonzero Id. Static helpers read the id and reference id of each segment in a
 * document's scenes, and delete a segment row by id. Name and keywords are written twice: once as
 * given and once with diacritics removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Library.Data;


namespace Renmevik.Library;

internal partial class Segment : Data.Segment, ISegment
{
    // === Binding on observable properties ==========================
    private const string NamePropertyName = "Name";

    /// <summary>
    /// The base name is written before notifying, so listeners that read Name during the
    /// notification see the new value.
    /// </summary>
    public string Name
    {
        get { return base.Name; }
        set
        {
            base.Name = value;
            NotifyPropertyChanged(NamePropertyName);
        }
    }


    // === Database interface =========================================

    internal void SetId( int dbId )
    {
        // Sets the database id without any check. An Id of 0 is what both save methods read as
        // "not yet stored".
        base.Id = dbId;
    }

    /// <summary>
    /// Preconditions are checked in order before any SQL runs: Id must be 0, the parent's parent
    /// must be a Document, and Scene must be set. Each failure throws LibraryCoreException with
    /// ERR_INTERNAL_ERROR and writes nothing.
    /// </summary>
    internal void SaveNewToDatabase( IDatabaseConnection connection )
    {
        // Detect error if were in update mode
        if( Id != 0 )
        {
            throw new LibraryCoreException( LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR,
                "call to Segment.SaveNewToDatabase while segment is already saved" );
        }


        Document document = null;

        // Detect if parent is a document
        IParentHood parent = Parent;
        if( parent != null )
        {
            // The segment's Parent is a container such as a segment list, and the owning document
            // is that container's own Parent.
            document = parent.Parent as Document;
        }

        if( document == null )
        {
            throw new LibraryCoreException( LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR,
                "Segment.SaveNewToDatabase invoked while parent is not a document" );
        }

        if( Scene == null )
        {
            throw new LibraryCoreException( LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR,
                "Cannot save a segment not linked to an existing scene, in the database" );
        }

        // Creation and modified dates both come from DateTime.UtcNow, read in two separate calls.
        // The scene's database Id is cast to int for the SceneId column.
        using( IDbCommand commandInsert = CreateInsertCommand( connection.Connection, Name, CommentDescription,
                    ReferenceId, DateTime.UtcNow, DateTime.UtcNow, Thumbnail, (int)((Scene)Scene).Id, (KeywordList)Keywords, ThumbnailRemote ) )
        {
            int notused = commandInsert.ExecuteNonQuery();
        }

        // This is read right after the insert on the same connection, so it returns the new row's
        // id. If ExecuteNonQuery throws, this line is skipped and Id stays 0.
        base.Id = connection.GetLastInsertedId();
    }


    /// <summary>
    /// Rewrites the editable columns of the row whose id equals Id. The creation date, reference id
    /// and scene id are left as stored.
    /// </summary>
    internal void UpdateToDatabase( IDatabaseConnection connection )
    {
        // Detect error if were in create mode
        if( Id == 0 )
        {
            throw new LibraryCoreException( LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR,
                "call to Segment.SaveNewToDatabase while segment is not already saved" );
        }

        IDbCommand command = CreateUpdateCommand( connection.Connection, (int)Id, Name, CommentDescription,
            Thumbnail, (KeywordList)Keywords, ThumbnailRemote );

        int notused = command.ExecuteNonQuery();

        command.Dispose();
    }


    /// <summary>
    /// Returns a map from segment id to reference id for every segment whose scene belongs to
    /// documentId, or an empty map if there are none. Dictionary.Add throws if the same segment id
    /// is read twice.
    /// </summary>
    internal static Dictionary<int, int> GetExistingSegmentIdRefIdFromDocument( IDatabaseConnection connection, int documentId )
    {
        IDbCommand command = CreateGetIdRefIdCommand( connection.Connection, documentId );
        IDataReader reader = command.ExecuteReader();

        var idToDelete = new Dictionary<int, int>();

        while( reader.Read() )
        {
            idToDelete.Add( reader.GetInt32( 0 ), reader.GetInt32( 1 ) );
        }

        reader.Close();
        command.Dispose();
        return idToDelete;
    }


    /// <summary>
    /// Issues a single delete by id. No error is raised when no row matches, because the
    /// affected-row count is ignored.
    /// </summary>
    internal static void DeleteSegmentFromId( IDatabaseConnection connection, int segmentId )
    {
        using( var command = CreateDeleteSegmentCommand( connection.Connection, segmentId ) )
        {
            int notused = command.ExecuteNonQuery();
        }
    }


    private static IDbCommand CreateInsertCommand( IDbConnection connection, string name, string description,
                int refId, DateTime date, DateTime modifiedDate, string thumbnail, int sceneId, KeywordList keywords, string thumbnailRemote )
    {
        IDbCommand command = connection.CreateCommand();
        command.CommandText = "INSERT INTO Segment(Name, Name_NA, ReferenceId, Description, CreationDate, ModifiedDate, Thumbnail, SceneId, Keywords, Keywords_NA, ThumbnailRemote) " +
                "VALUES(@Name, @Name_NA, @ReferenceId, @Description, @CreationDate, @ModifiedDate, @Thumbnail, @SceneId, @Keywords, @Keywords_NA, @ThumbnailRemote)";

        SQLQueryHelpers.AddValueParam( command, "@Name", name );
        // The _NA column stores the same name passed through RemoveDiacritics, alongside the
        // original.
        SQLQueryHelpers.AddValueParam( command, "@Name_NA", Renmevik.Library.Base.Keyword.RemoveDiacritics( name ) );
        SQLQueryHelpers.AddValueParam( command, "@ReferenceId", refId );
        SQLQueryHelpers.AddValueParam( command, "@Description", description );
        SQLQueryHelpers.AddValueParam( command, "@CreationDate", date );
        SQLQueryHelpers.AddValueParam( command, "@ModifiedDate", modifiedDate );
        SQLQueryHelpers.AddValueParam( command, "@Thumbnail", thumbnail );
        SQLQueryHelpers.AddValueParam( command, "@SceneId", sceneId );
        SQLQueryHelpers.AddValueParam( command, "@ThumbnailRemote", thumbnailRemote );
        // A null keyword list is written as empty strings in both keyword columns. Otherwise
        // GenerateDBColumn(false) fills Keywords and GenerateDBColumn(true) fills Keywords_NA,
        // mirroring the Name/Name_NA pair.
        if( keywords == null )
        {
            SQLQueryHelpers.AddValueParam( command, "@Keywords", "" );
            SQLQueryHelpers.AddValueParam( command, "@Keywords_NA", "" );
        }
        else
        {
            SQLQueryHelpers.AddValueParam( command, "@Keywords", keywords.GenerateDBColumn( false ) );
            SQLQueryHelpers.AddValueParam( command, "@Keywords_NA", keywords.GenerateDBColumn( true ) );
        }

        // Called after every parameter has been added, so it sees the full parameter set.
        SQLQueryHelpers.ReplaceNullParameters( command );
        return command;
    }

    private static IDbCommand CreateGetIdRefIdCommand( IDbConnection connection, int docId )
    {
        IDbCommand command = connection.CreateCommand();
        // Segments carry no document column, so they are matched to the document through their
        // scene's DocumentId.
        command.CommandText = "select Segment.id, Segment.ReferenceId from Segment inner join Scene on Scene.id = Segment.SceneId where Scene.DocumentId = @docId";
        SQLQueryHelpers.AddValueParam( command, "@docId", docId );

        return command;
    }

    private static IDbCommand CreateDeleteSegmentCommand( IDbConnection connection, int segmentId )
    {
        IDbCommand command = connection.CreateCommand();
        command.CommandText = "delete from Segment where Segment.id = @id";
        SQLQueryHelpers.AddValueParam( command, "@id", segmentId );

        return command;
    }

    private static IDbCommand CreateUpdateCommand( IDbConnection connection, int segmentId, string name, string description,
        string thumbnail, KeywordList keywords, string thumbnailRemote )
    {
        IDbCommand command = connection.CreateCommand();
        command.CommandText =
@"
update Segment
set Name = @Name, Name_NA = @Name_NA, Description = @Description, ModifiedDate = @ModifiedDate,
Thumbnail = @Thumbnail, Keywords = @Keywords, Keywords_NA = @Keywords_NA, ThumbnailRemote = @ThumbnailRemote
where Segment.id = @id";

        SQLQueryHelpers.AddValueParam( command, "@id", segmentId );
        SQLQueryHelpers.AddValueParam( command, "@Name", name );
        SQLQueryHelpers.AddValueParam( command, "@Name_NA", Renmevik.Library.Base.Keyword.RemoveDiacritics( name ) );
        SQLQueryHelpers.AddValueParam( command, "@Description", description );
        // ModifiedDate is stamped when the command is built, not passed in by the caller.
        SQLQueryHelpers.AddValueParam( command, "@ModifiedDate", DateTime.UtcNow );
        SQLQueryHelpers.AddValueParam( command, "@Thumbnail", thumbnail );
        SQLQueryHelpers.AddValueParam( command, "@ThumbnailRemote", thumbnailRemote );
        if( keywords == null )
        {
            SQLQueryHelpers.AddValueParam( command, "@Keywords", "" );
            SQLQueryHelpers.AddValueParam( command, "@Keywords_NA", "" );
        }
        else
        {
            SQLQueryHelpers.AddValueParam( command, "@Keywords", keywords.GenerateDBColumn( false ) );
            SQLQueryHelpers.AddValueParam( command, "@Keywords_NA", keywords.GenerateDBColumn( true ) );
        }

        SQLQueryHelpers.ReplaceNullParameters( command );
        return command;
    }

}
