#region Using directives

using System;

using System.CodeDom;

using MM = Renmevik.Math;
using MD = Renmevik.Model.Data;

#endregion

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A nonsupported node can be used by tools/templates not recognizing the 
	/// objecttype. This allows backward compatible objects.
	/// </summary>
	public class NonSupportedNode : Node, INonSupportedNode
	{
		#region Constructor.
		/// <summary>
		/// Constructor.
		/// </summary>
		public NonSupportedNode()
		{
		}
		#endregion

		#region Properties from INonSupportedNode
		/// <summary>
		/// The data of the nonsupported node.
		/// </summary>
		public string SerializedData
		{
			get { return m_serializedData; }
			set 
			{ 
				m_serializedData = value;
				RaisePropertyChanged("SerializedData");
			}
		}
		private string m_serializedData;
		#endregion

		#region Overrides from Node.
		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			((NonSupportedNode) target).m_serializedData = this.m_serializedData;
		}

		public override object Clone()
		{
			NonSupportedNode t = new NonSupportedNode();
			this.DeepCopyTo(t);
			// The copy gets new ids; this object keeps its own.
			t.ReplaceIds();
			return t;
		}

		public override int AnchorCount
		{
			get
			{
				// Reports no anchors, so the serialized node cannot be edited with the mouse;
				// positions read as invalid and writes are ignored.
				return 0;
			}
		}

		public override MM.Vector2 GetAnchorPos(int index, MD.DataTime time)
		{
			return new MM.Vector2(false);
		}

		public override void SetAnchorPos(int index, MD.DataTime time, MM.Vector2 pos)
		{
		}

		/// <summary>
		/// We replace the id in the string with a new on since this is a clone operation.
		/// In this object the id string is located between <id> and </id>; only ids spanning
		/// 40 characters from the start tag are replaced.
		/// This is used to prevent ID collisions in templates.
		/// </summary>
		private void ReplaceIds()
		{
			const string startTag = "<id>";
			const string endTag = "</id>";
			const int idSize = 40;
			string xml = m_serializedData;
			if (xml == null)
				return;
			int id_index = 0;
			while (id_index >= 0)
			{
				// An id counts only when "<id>" and "</id>" are exactly 40 characters apart, i.e.
				// 4 tag characters plus a 36-character GUID.
				id_index = xml.IndexOf(startTag, id_index);
				if (id_index >= 0)
				{
					int id_end_index = xml.IndexOf(endTag, id_index);
					int length = id_end_index - id_index;
					const int header_size = 4;
					if (length == idSize)
					{
						string new_guid = Guid.NewGuid().ToString();
						// The text between the tags is replaced by a new GUID in the 36-character
						// format, keeping the length unchanged.
						xml = xml.Substring(0, id_index + header_size) + new_guid + xml.Substring(id_end_index, xml.Length - id_end_index);
						id_index += idSize;
					}
					else
					{
						// A mismatched tag pair is skipped by moving past the start tag, so the
						// search always advances.
						id_index += header_size;
					}
				}
			}
			m_serializedData = xml;
		}
		#endregion
	}
}
