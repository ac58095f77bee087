/*
 * Stores an app type, edition and app version and turns them into a Base64 string and back.
 * Serialize writes a version byte, the app type as one byte, then both strings with BinaryWriter
 * length prefixes, and Base64-encodes the buffer. Deserialize decodes the string and reads the
 * same fields in the same order, so the two binary methods must change together. A null string is
 * written as empty and an empty string is read back as null, so a round trip cannot tell null from
 * empty.
 */
using System;
using System.IO;

namespace Renmevik.Common.Statistics
{
	public class AppTrackingInfoBase
	{
		public StatisticsAppType AppType { get; protected set; }
		public string Edition { get; set; }
		public string AppVersion { get; set; }

        public AppTrackingInfoBase(StatisticsAppType appType)
        {
			Init(appType);
        }

        private void Init(StatisticsAppType appType)
		{
			AppType = appType;
			Edition = null;
			AppVersion = null;
		}

		public string Serialize()
		{
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                SerializeBinaryTo(writer);
                stream.Flush();
                return Convert.ToBase64String(stream.ToArray());
            }
		}

        public bool Deserialize(string serializedAppTrackingInfo)
		{
			try
			{
                byte[] buffer = Convert.FromBase64String(serializedAppTrackingInfo);

                using (var reader = new BinaryReader(new MemoryStream(buffer, 0, buffer.Length)))
                {
                    DeserializeBinaryFrom(reader);
                }

                return true;
			}
            catch (Exception)
			{
				// Decoding may have assigned some fields before it threw, so all three are reset
				// here and false tells the caller the values are defaults.
				AppType = StatisticsAppType.WebPresenter;
                Edition = null;
                AppVersion = null;

				return false;
			}
		}

        protected void SerializeBinaryTo(BinaryWriter writer)
        {
            // version
            byte version = 0x01;
            // The version byte is part of the layout, but DeserializeBinaryFrom reads it and
            // discards it.
            writer.Write(version);

            // App Type
            writer.Write((byte)AppType);

            // Edition
            writer.Write(Edition != null ? Edition : string.Empty);

            // Application version
            writer.Write(AppVersion != null ? AppVersion : string.Empty);
        }

        protected void DeserializeBinaryFrom(BinaryReader reader)
        {
            // version
            reader.ReadByte();

            // App Type
            AppType = (StatisticsAppType)reader.ReadByte();

            // Edition
            Edition = reader.ReadString();
            // Reverses the empty string that SerializeBinaryTo writes for a null edition.
            if (string.IsNullOrEmpty(Edition))
            {
                Edition = null;
            }

            // Application version
            AppVersion = reader.ReadString();
            // The same null-for-empty rule applies to the application version.
            if (string.IsNullOrEmpty(AppVersion))
            {
                AppVersion = null;
            }
        }
	}
}
