using System;
using System.Text;
using Renmevik.Model.Session;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// The media a video element plays: one (id, path) pair per media, two for a composition of
	/// two videos. A list of no media stands for a medialess source.
	/// </summary>
	public class MediaPathList
	{
		public MediaPathList(int mediaCount)
		{
			m_ids = new string[mediaCount];
			m_paths = new string[mediaCount];
		}

		public MediaPathList(string id, string path)
		{
			m_ids = new string[] { id };
			m_paths = new string[] { path };
		}

		public MediaPathList(string id0, string path0, string id1, string path1)
		{
			m_ids = new string[] { id0, id1 };
			m_paths = new string[] { path0, path1 };
		}

		public int MediaCount
		{
			get { return m_paths.Length; }
		}

		public bool IsMedialess
		{
			get { return MediaCount == 0; }
		}

		public string GetId(int index)
		{
			return m_ids[index];
		}

		public string GetPath(int index)
		{
			return m_paths[index];
		}

		/// <summary>
		/// True when one of the paths is played over the network.
		/// </summary>
		public bool IsAnyRemote
		{
			get
			{
				foreach (string path in m_paths)
				{
					if (path != null && IsRemote(path))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// A path is remote when it is an http or https address.
		/// </summary>
		public static bool IsRemote(string path)
		{
			return path.StartsWith(MediaSchemes.HttpScheme + ":", StringComparison.OrdinalIgnoreCase)
				|| path.StartsWith(MediaSchemes.HttpsScheme + ":", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Two lists are equal when they hold the same ids and paths in the same order.
		/// </summary>
		public override bool Equals(object obj)
		{
			MediaPathList other = obj as MediaPathList;
			if (other == null || other.MediaCount != MediaCount)
			{
				return false;
			}
			for (int i = 0; i < MediaCount; i++)
			{
				if (m_ids[i] != other.m_ids[i] || m_paths[i] != other.m_paths[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			int hash = MediaCount;
			foreach (string path in m_paths)
			{
				hash = hash * 31 + (path != null ? path.GetHashCode() : 0);
			}
			return hash;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < MediaCount; i++)
			{
				sb.AppendFormat("{0}[{1}] {2}", i > 0 ? "; " : string.Empty, m_ids[i], m_paths[i]);
			}
			return sb.ToString();
		}

		private readonly string[] m_ids;
		private readonly string[] m_paths;
	}
}
