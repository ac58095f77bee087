using System;

using Renmevik.LibraryCore.WebServices.Queries;

namespace Renmevik.Library.Queries
{
    /// <summary>
    /// Definition of a general query against the library.
    /// This query consists of a request part (what type of data and filtering), 
    /// and a returned values part (what values to return).
    /// </summary>
    [System.Xml.Serialization.XmlSchemaProvider("GetSchema")]
    public class FullQueryParams : Renmevik.LibraryCore.WebServices.Queries.FullQueryParams, ISQLQueryCreator
    {
        public FullQueryParams() : base(LocalFactory.Instance)
        {
        }

        /// <summary>
        /// Hides the base GetSchema so the XmlSchemaProvider attribute on this class finds a static
        /// method; it returns the base type's schema.
        /// </summary>
        public new static System.Xml.XmlQualifiedName GetSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
        {
            return Renmevik.LibraryCore.WebServices.Queries.FullQueryParams.GetSchema(schemaSet);
        }

        // begin ISQLQueryCreator implementation

        void ISQLQueryCreator.GenerateSQLCode(SQLQueryBuilder builder)
        {
            if (builder == null)
                throw new ArgumentNullException();

            // With no request part nothing is written, and SQLWhereQuery then returns "1=1".
            if (Request == null)
                return;
            ((ISQLQueryCreator)this.Request).GenerateSQLCode(builder);
        }
    }
}
