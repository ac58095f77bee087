namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Bytes moved so far by a job out of its total, and the whole percent they make.
	/// </summary>
	public class JobProgress
	{
		public ulong BytesTransferred { get; set; }
		public ulong BytesTotal { get; set; }
		public int Percent { get; set; }
	}
}
