/*
 * Serializes a document to XML through XMLSerializer inside a single doc element, writing to the
 * console, to a returned string, or to a numbered file in a dump folder under the current
 * directory. Each method opens its own XmlWriter and passes both flags straight to the serializer.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// This class is used for debugging purposes only.
	/// It is used to dump an xml representation of the document.
	/// </summary>
	public static class XMLDumper
	{
		/// <summary>
		/// Shared by all Dump calls and incremented even when the write fails, so each call in a
		/// process gets a new file number.
		/// </summary>
		static int cc = 0;


		public static void DumpToConsole(IDocument rootNode, bool writeTemporaryProperties, bool throwExceptionForUnknownTypes)
		{
			using (XmlWriter writer = XmlWriter.Create(Console.Out))
			{
				writer.WriteStartElement("doc");
				XMLSerializer s = new XMLSerializer(writer, writeTemporaryProperties, throwExceptionForUnknownTypes);
				s.Write(rootNode);
				writer.WriteFullEndElement();
				writer.Close();
			}
		}

		public static string DumpToString(IDocument rootNode, bool writeTemporaryProperties, bool throwExceptionForUnknownTypes)
		{
            // create a string builder
            StringBuilder stringBuilder = new StringBuilder();
			// The writer is closed before the builder is read, so all buffered output is in the
			// returned string.
			using (XmlWriter writer = XmlWriter.Create(stringBuilder))
			{
				writer.WriteStartElement("doc");
				XMLSerializer s = new XMLSerializer(writer, writeTemporaryProperties, throwExceptionForUnknownTypes);
				s.Write(rootNode);
				writer.WriteFullEndElement();
				writer.Close();
			}

			// create and return the resulting string
			return stringBuilder.ToString();
		}

		public static void Dump(IDocument rootNode, bool writeTemporaryProperties, bool throwExceptionForUnknownTypes)
		{
			string dir = "dump";
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			// With cc at 12 this yields dump_0012.xml; values past 9999 simply get more digits.
			string fileName = string.Format("dump_{0:0000}.xml", cc++);
			string filePath = Path.Combine(dir, fileName);
			// Write failures are swallowed, while errors creating the folder above still
			// propagate.
			try
			{
				using (XmlWriter writer = XmlWriter.Create(filePath))
				{
					writer.WriteStartElement("doc");
					XMLSerializer s = new XMLSerializer(writer, writeTemporaryProperties, throwExceptionForUnknownTypes);
					s.Write(rootNode);
					writer.WriteFullEndElement();
					writer.Close();
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
