namespace Renmevik.Model.Data
{
    /// <summary>
    /// Writes comma-separated records: fields one after another, and NextRecord to end a row.
    /// Delimiter is the character between fields; values made of several numbers (a vector) are
    /// written with it too, so each number gets its own column.
    /// </summary>
    public interface ICsvWriter
    {
        char Delimiter { get; }

        void WriteField(string field, bool shouldQuote);

        void NextRecord();
    }
}
