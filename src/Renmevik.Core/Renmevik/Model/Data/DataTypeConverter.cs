/*
 * Converts values of a fixed set of types (int, bool, float, double, long, string, Vector2,
 * Vector3 and Vector) to and from text through StringWriter and StringReader. The type is chosen
 * by comparing typeof(T), so each closed generic type always takes the same branch.
 * DataStreamBuffer uses it for XML with the default space separator and for CSV with the writer's
 * delimiter. Any other T produces an empty string, or default(T) when parsing.
 */
namespace Renmevik.Model.Data
{
    using System;
    using Renmevik.Common;
    using Renmevik.Math;

    public class DataTypeConverter<T>
    {
        public static string ToString(T value, char? separator = null)
        {
            // A null separator means a space. CSV callers pass their delimiter instead, so
            // multi-part values such as vectors stay within one field.
            var writer = separator == null ? new StringWriter(' ') : new StringWriter(separator.Value);

            // The value is already a T, so each branch only needs to reach it as its concrete type
            // before the matching writer call.
            if (typeof(T) == typeof(int))
                writer.WriteInt((int)Convert.ChangeType(value, typeof(T)));
            else if (typeof(T) == typeof(bool))
                writer.WriteBool((bool)Convert.ChangeType(value, typeof(T)));
            else if (typeof(T) == typeof(float))
                writer.WriteFloat((float)Convert.ChangeType(value, typeof(T)));
            else if (typeof(T) == typeof(double))
                writer.WriteDouble((double)Convert.ChangeType(value, typeof(T)));
            else if (typeof(T) == typeof(long))
                writer.WriteLong((long)Convert.ChangeType(value, typeof(T)));
            else if (typeof(T) == typeof(string))
                writer.WriteString((string)Convert.ChangeType(value, typeof(T)));
            else if (typeof(T) == typeof(Vector2))
                ((Vector2)Convert.ChangeType(value, typeof(T))).Write(writer);
            else if (typeof(T) == typeof(Vector3))
                ((Vector3)Convert.ChangeType(value, typeof(T))).Write(writer);
            else if (typeof(T) == typeof(Vector))
                ((Vector)Convert.ChangeType(value, typeof(T))).Write(writer);

            // For a T not in the list nothing was written, so the result is whatever an empty
            // StringWriter yields.
            return writer.String;
        }

        public static T FromString(string value,char? separator = null)
        {
            // The separator must be the one used by ToString. For example, a Vector2 written with
            // ';' will not split if it is read back with a space.
            var reader = separator == null ? new StringReader(value, ' ') : new StringReader(value, separator.Value);

            if (typeof(T) == typeof(int))
                return (T)Convert.ChangeType(reader.ReadInt(), typeof(T));
            else if (typeof(T) == typeof(bool))
                return (T)Convert.ChangeType(reader.ReadBool(), typeof(T));
            else if (typeof(T) == typeof(float))
                return (T)Convert.ChangeType(reader.ReadFloat(), typeof(T));
            else if (typeof(T) == typeof(double))
                return (T)Convert.ChangeType(reader.ReadDouble(), typeof(T));
            else if (typeof(T) == typeof(long))
                return (T)Convert.ChangeType(reader.ReadLong(), typeof(T));
            else if (typeof(T) == typeof(string))
                return (T)Convert.ChangeType(reader.ReadString(), typeof(T));
            else if (typeof(T) == typeof(Vector2))
            {
                // A fresh vector is filled component by component from the reader, in the order
                // Write emits them.
                Vector2 res = new Vector2();
                res.Read(reader);
                return (T)Convert.ChangeType(res, typeof(T));
            }
            else if (typeof(T) == typeof(Vector3))
            {
                Vector3 res = new Vector3();
                res.Read(reader);
                return (T)Convert.ChangeType(res, typeof(T));
            }
            else if (typeof(T) == typeof(Vector))
            {
                Vector res = new Vector();
                res.Read(reader);
                return (T)Convert.ChangeType(res, typeof(T));
            }

            // An unsupported T falls through to default(T), giving no sign that parsing was
            // skipped.
            return default(T);
        }
    }
}
