using System.Globalization;
using System.IO;
using Renmevik.Model.Data;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// Writes a data source's records as CSV (CsvHelper, invariant culture: comma-delimited) into
    /// the given text writer; each record reaches the writer when it ends, so closing the writer
    /// keeps every finished record.
    /// </summary>
    public class CsvWriter : ICsvWriter
    {
        private readonly CsvHelper.CsvWriter m_writer;

        public CsvWriter(TextWriter writer)
        {
            m_writer = new CsvHelper.CsvWriter(writer, CultureInfo.InvariantCulture);
        }

        public char Delimiter
        {
            get { return m_writer.Configuration.Delimiter[0]; }
        }

        public void WriteField(string field, bool shouldQuote)
        {
            m_writer.WriteField(field, shouldQuote);
        }

        public void NextRecord()
        {
            m_writer.NextRecord();
            m_writer.Flush();
        }
    }
}
