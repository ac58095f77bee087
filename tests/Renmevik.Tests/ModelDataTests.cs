/*
 * Tests for recorded data sources, their streams and the time-driven data classes. The helpers
 * record one double stream of heart-rate samples one second apart. They serialize a source's info
 * and data to separate XML strings and read both into a fresh source, and they round-trip any
 * IData through XMLSerializer and XMLDeserializer. The facts then check interpolation modes,
 * offsets, CSV output, expressions, ramps, pulses, sampling ranges, cloning and time formatting,
 * with all times in ticks of Second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Renmevik.Common;
using Renmevik.Math;
using Renmevik.Model.Data;
using Xunit;

namespace Renmevik.Tests
{
    public class ModelDataTests
    {
        /// <summary>
        /// Ticks per second, as TimeSpan counts them (100 ns each). Half a second is Second / 2,
        /// and sample i of a recording sits at i * Second.
        /// </summary>
        const long Second = 10000000;

        /// <summary>
        /// Runs a write callback against an XmlWriter over a string and returns the text. The
        /// writer is disposed before the builder is read, which flushes all output. The XML
        /// declaration is left out so results compare as plain strings.
        /// </summary>
        static string Xml(Action<XmlWriter> write)
        {
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                write(w);
            }
            return sb.ToString();
        }

        /// <summary>
        /// MoveToContent skips any leading whitespace and leaves the reader on the root element
        /// before it is handed on.
        /// </summary>
        static XmlReader Reader(string xml)
        {
            var r = XmlReader.Create(new System.IO.StringReader(xml));
            r.MoveToContent();
            return r;
        }

        /// <summary>
        /// Builds a source tagged belt with one double stream, bpm, in the given interpolation
        /// mode. Sample i is recorded at i seconds: for example, (60, 80) gives 60 at 0 and 80 at
        /// Second. Samples are added while IsRecording is true, and recording is switched off
        /// before the source is returned.
        /// </summary>
        static IDataSource RecordHeartRate(InterpolationMode mode, params double[] bpmPerSecond)
        {
            var info = new DataSourceInfo("belt");
            info.AddStreamInfo(new DataStreamInfo("bpm", DataStreamBasicType.Double) { Interpolation = mode });
            IDataSource source = DataSource.CreateDataSource(info);
            source.IsRecording = true;
            var bpm = (IDataStream<double>)source.GetDataStreamFromTag("bpm");
            for (int i = 0; i < bpmPerSecond.Length; i++)
            {
                bpm.AddValue(i * Second, bpmPerSecond[i]);
            }
            source.IsRecording = false;
            return source;
        }

        /// <summary>
        /// Lets a test check what survives saving. ReadInfo is called before ReadData, in the same
        /// order the two parts are written.
        /// </summary>
        static IDataSource Reload(IDataSource source)
        {
            // As the document does: the info in the document, the samples in a file of their own.
            string info = Xml(source.WriteInfo);
            string data = Xml(source.WriteData);
            IDataSource loaded = DataSource.CreateDataSource();
            loaded.ReadInfo(Reader(info));
            loaded.ReadData(Reader(data));
            return loaded;
        }

        /// <summary>
        /// Writes the item with XMLSerializer and reads it back cast to T. The moreData flag from
        /// ReadIData is ignored, since the text holds a single item.
        /// </summary>
        static T RoundTrip<T>(T data) where T : IData
        {
            string xml = Xml(w => new XMLSerializer(w).WriteIData(data));
            bool moreData;
            return (T)new XMLDeserializer(Reader(xml)).ReadIData(out moreData);
        }

        [Fact]
        public void RecordedStreamIsReadBackThroughTheManager()
        {
            var manager = new DataSourceManager();
            // The source passes through Reload before reaching the manager, so the stream read
            // here is the one rebuilt from XML.
            manager.AddDataSource(Reload(RecordHeartRate(InterpolationMode.PIECEWISE_LINEAR, 60, 80)));

            var bpm = (IDataStream<double>)manager.GetDataStreamFromTag("bpm");
            Assert.Equal("belt", manager.DataSourceInfos[0].Tag);
            Assert.Equal(2, bpm.Count);
            // Linear interpolation halfway between 60 at 0 and 80 at Second gives 70.
            Assert.Equal(70.0, bpm.GetValue(Second / 2));
        }

        [Fact]
        public void OffsetMovesTheSamplesAndIsSaved()
        {
            var manager = new DataSourceManager();
            IDataSource source = RecordHeartRate(InterpolationMode.PIECEWISE_PREVIOUS, 60, 80);
            manager.AddDataSource(source);
            // The offset is changed through the manager, and the reload below shows that it is
            // written with the source's info.
            manager.ModifyOffset(10 * Second);

            IDataStream loaded = Reload(source).GetDataStreamFromTag("bpm");
            Assert.Equal(10 * Second, loaded.DataStreamInfo.TimeOffset);
            // With a 10 s offset, the samples sit at 10 s and 11 s. At 11 s the previous sample is
            // 80.
            Assert.Equal(80.0, ((IDataStream<double>)loaded).GetValue(11 * Second));
            // Indexing the stream returns each sample with the offset already added to its time.
            Assert.Equal(new KeyValuePair<long, double>(11 * Second, 80.0), ((IDataStream<double>)loaded)[1]);
        }

        [Fact]
        public void StreamModesPickTheSampleForATime()
        {
            // Each call records a fresh source with 60, 80 and 90 at 0, 1 and 2 s, then reads one
            // time in the given mode.
            Func<InterpolationMode, long, double> valueAt = (mode, t) =>
                ((IDataStream<double>)RecordHeartRate(mode, 60, 80, 90).GetDataStreamFromTag("bpm")).GetValue(t);

            // At 0.4 s, previous gives the 0 s sample (60) and next gives the 1 s sample (80).
            Assert.Equal(60.0, valueAt(InterpolationMode.PIECEWISE_PREVIOUS, Second * 4 / 10));
            Assert.Equal(80.0, valueAt(InterpolationMode.PIECEWISE_NEXT, Second * 4 / 10));
            // At exactly 0.5 s, halfway between two samples, nearest is expected to pick the
            // earlier one.
            Assert.Equal(60.0, valueAt(InterpolationMode.PIECEWISE_NEAREST, Second / 2));
            // At 1.5 s, linear interpolation halfway from 80 to 90 gives 85.
            Assert.Equal(85.0, valueAt(InterpolationMode.PIECEWISE_LINEAR, Second * 3 / 2));
            // Past the last sample, linear mode holds the last value (90) rather than
            // extrapolating.
            Assert.Equal(90.0, valueAt(InterpolationMode.PIECEWISE_LINEAR, 5 * Second));
            // Running time returns the last value plus the ticks elapsed since the last sample. At
            // 3 s that is 90 + (3 - 2) s, which is 90 + Second.
            Assert.Equal(90.0 + Second, valueAt(InterpolationMode.RUNNINGTIME, 3 * Second));
        }

        [Fact]
        public void CsvWritesTagsThenOneRowPerSample()
        {
            var csv = new CsvLines();
            RecordHeartRate(InterpolationMode.PIECEWISE_LINEAR, 60, 80.5).WriteData(csv);
            // Expected layout: the source tag, the stream tag, then one time,value record per
            // sample, with CsvLines closing each record with '|'.
            Assert.Equal("belt|bpm|0,60|10000000,80.5|", csv.Text.ToString());
        }

        [Fact]
        public void DataClassesSurviveAnXmlRoundTrip()
        {
            var expression = new DoubleListExpressionData("{0}*S+{1}");
            expression.AddData(new DoubleConstData(2));
            expression.AddData(new DoubleExpressionData("V/4") { InputData = new DoubleConstData(-1) });
            var position = new DoubleDoubleToVector2Converter(expression, new DoubleConstData(0.5));

            // At 3 s, {0} is 2 and {1} is -1 / 4, so X is 2 * 3 - 0.25 = 5.75 and Y is the
            // constant 0.5. The whole tree of converter, list expression and constants passes
            // through XML first.
            Vector2 loaded = RoundTrip(position).GetValue(new DataTime(3 * Second));
            Assert.Equal(5.75, loaded.X);
            Assert.Equal(0.5, loaded.Y);
            // A time code started at 1 s and read at 2.5 s shows the 1.5 s elapsed since its
            // start, with a plus sign.
            Assert.Equal("+0:01.50", RoundTrip(new TimeCodeData(Second)).GetValue(new DataTime(Second * 5 / 2)));
            Assert.Equal("a b", RoundTrip(new StringConstData("a b")).GetValue(DataTime.Zero));
        }

        [Fact]
        public void UnknownXmlIsKeptAndWrittenBackAsItWas()
        {
            string xml = "<other a=\"1\"><x>2</x></other>";
            bool moreData;
            IData data = new XMLDeserializer(Reader(xml)).ReadIData(out moreData);

            // The unrecognized element reads as a double data item yielding 0, and its XML is
            // written back exactly as given. The doc element gives the writer a root and is
            // stripped before the comparison.
            Assert.Equal(0.0, ((IData<double>)data).GetValue(DataTime.Zero));
            Assert.Equal(xml, Xml(w => { w.WriteStartElement("doc"); data.WriteXml(w); w.WriteEndElement(); })
                .Replace("<doc>", "").Replace("</doc>", ""));
        }

        [Fact]
        public void RampsPulsesConvertersAndExpressionsFollowTime()
        {
            var ramp = new DoubleRampData
            {
                StartTime = new LongConstData(2 * Second),
                Duration = new LongConstData(4 * Second),
                MinValue = new DoubleConstData(10),
                MaxValue = new DoubleConstData(20)
            };
            // The ramp starts at 2 s and lasts 4 s. Before the start it holds 10, at 4 s (halfway)
            // it is 15, and after the end at 6 s it holds 20.
            Assert.Equal(10.0, ramp.GetValue(new DataTime(Second)));
            Assert.Equal(15.0, ramp.GetValue(new DataTime(4 * Second)));
            Assert.Equal(20.0, ramp.GetValue(new DataTime(7 * Second)));

            var seconds = new ReferenceTimeToSecondsConverterData(new LongConstData(3 * Second / 2));
            // 1.5 s in ticks converts to 1.5 seconds, whatever time is asked for.
            Assert.Equal(1.5, seconds.GetValue(DataTime.Zero));
            // -1.5 gives -2, not the -1 that a plain cast toward zero would give.
            Assert.Equal(-2, new DoubleToIntConverterData(new DoubleConstData(-1.5)).GetValue(DataTime.Zero));

            // At 3 s with input 1, S*2+V gives 3 * 2 + 1 = 7.
            Assert.Equal(7.0, new DoubleExpressionData("S*2+V") { InputData = new DoubleConstData(1) }.GetValue(new DataTime(3 * Second)));
            // An expression that does not parse yields NaN instead of throwing.
            Assert.True(double.IsNaN(new DoubleExpressionData("2*(").GetValue(DataTime.Zero)));

            // A pulse is on in the closed range from its start to start + duration.
            var pulse = new PulseData
            {
                StartTime = new LongConstData(Second),
                Duration = new LongConstData(Second),
                OnValue = new DoubleConstData(1),
                OffValue = new DoubleConstData(-1)
            };
            // The pulse starts at 1 s and lasts 1 s. One tick before the start it is off, at 2 s
            // it is still on, and one tick later it is off.
            Assert.Equal(-1.0, pulse.GetValue(new DataTime(Second - 1)));
            Assert.Equal(1.0, pulse.GetValue(new DataTime(2 * Second)));
            Assert.Equal(-1.0, pulse.GetValue(new DataTime(2 * Second + 1)));
        }

        [Fact]
        public void SampledValuesCoverTheRangeWithExtraSamples()
        {
            var buffer = new ValueBuffer<double>();
            // The range runs from 5 s to 7 s in 1 s steps, with 2 extra samples before and 1
            // after. That gives keys at 3, 4, 5, 6, 7 and 8 seconds.
            new DoubleExpressionData("T").GetValues(5 * Second, 7 * Second, Second, 2, 1, buffer);
            Assert.Equal(new long[] { 3, 4, 5, 6, 7, 8 }, buffer.Values.Keys.Select(k => k / Second));
        }

        [Fact]
        public void TimesAreFormattedAsTimeCodes()
        {
            // 65.25 s with two decimals gives 1:05.25. 3725 s adds an hours field, giving 1:02:05.
            Assert.Equal("1:05.25", DataFormatter.FormatReferenceTime(65 * Second + Second / 4, 2));
            Assert.Equal("1:02:05", DataFormatter.FormatReferenceTime(3725 * Second, 0));
            // 59.5 s with no decimals rounds up to a full minute when the third argument is true.
            Assert.Equal("1:00", DataFormatter.FormatReferenceTime(59 * Second + Second / 2, 0, true));
            // A negative time keeps its minus sign even when plus prefixes are passed.
            Assert.Equal("-0:02.5", DataFormatter.FormatReferenceTime(-25 * Second / 10, 1, false, false, "+", "+"));

            // 65.129 s with two decimal digits shows .12, so extra digits are cut, not rounded.
            Assert.Equal("0:01:05.12", DataFormatter.FormatTimeHMS(65.129, "H_MM_SS_00"));
            // With MM_SS the minutes run past 59, so 3725 s shows as 62:05. With h_m_S, empty
            // hours and minutes are dropped, so 5 s is just 5.
            Assert.Equal("62:05", DataFormatter.FormatReferenceTimeHMS(3725 * Second, "MM_SS"));
            Assert.Equal("5", DataFormatter.FormatReferenceTimeHMS(5 * Second, "h_m_S"));
            Assert.Equal("1:00:05", DataFormatter.FormatReferenceTimeHMS(3605 * Second, "h_m_SS"));

            // Time format keys reach the formatter through format strings.
            var text = new FormatStringData("Lap {0:" + TimeFormat.M_SS_0 + "} at {1:F1}");
            text.AddData(new LongConstData(75 * Second));
            text.AddData(new DoubleConstData(2.26));
            // The time key formats 75 s as 1:15.0, and F1 rounds 2.26 to 2.3.
            Assert.Equal("Lap 1:15.0 at 2.3", text.GetValue(DataTime.Zero));
        }

        [Fact]
        public void SampledStreamWithAnOpenEndStopsAtItsSamples()
        {
            var bpm = (IDataStream<double>)RecordHeartRate(InterpolationMode.PIECEWISE_LINEAR, 60, 80).GetDataStreamFromTag("bpm");
            var buffer = new ValueBuffer<double>();
            // With an open end at long.MaxValue, the stream stops at its last sample. Stepping by
            // 0.5 s gives 60, 70 and 80, and the call returns true.
            Assert.True(bpm.GetValues(0, long.MaxValue, Second / 2, 0, 0, buffer));
            Assert.Equal(new[] { 60.0, 70.0, 80.0 }, buffer.Values.Values);
        }

        [Fact]
        public void SampledExpressionWithAnOpenEndGivesNoValues()
        {
            var buffer = new ValueBuffer<double>();
            // An expression given the same open-ended range returns false and leaves the buffer
            // empty.
            Assert.False(new DoubleExpressionData("T").GetValues(0, long.MaxValue, Second, 0, 0, buffer));
            Assert.Empty(buffer.Values);
        }

        [Fact]
        public void SourceWithoutStreamsIsReadBack()
        {
            IDataSource source = DataSource.CreateDataSource(new DataSourceInfo("belt"));
            // A source with no streams writes its data element with separate start and end tags.
            Assert.Equal("<dsrcd></dsrcd>", Xml(source.WriteData));
            Assert.Equal("belt", Reload(source).DataSourceInfo.Tag);

            // Data saved earlier as an empty element is read too, up to the element that follows.
            XmlReader stored = Reader("<doc><dsrcd /><next /></doc>");
            stored.ReadStartElement("doc");
            DataSource.CreateDataSource().ReadData(stored);
            // ReadData must consume the self-closing element and leave the reader on the next
            // sibling, so later reads of the document start in the right place.
            Assert.True(stored.IsStartElement("next"));
        }

        [Fact]
        public void ShiftedSamplesAreStillInterpolated()
        {
            IDataSource source = RecordHeartRate(InterpolationMode.PIECEWISE_LINEAR, 60, 80);
            // Shifting by 1 s moves the samples to 1 s and 2 s, so 1.5 s is their midpoint and
            // gives 70.
            source.ShiftSampleTimes(Second);
            Assert.Equal(70.0, ((IDataStream<double>)source.GetDataStreamFromTag("bpm")).GetValue(Second * 3 / 2));
        }

        [Fact]
        public void ClonesKeepTheirInputsAndCaption()
        {
            var text = new FormatStringData("{0:F1} km");
            text.AddData(new DoubleConstData(2.26));
            // The clone keeps the format string and its input list, giving the same 2.3 km.
            Assert.Equal("2.3 km", ((FormatStringData)text.Clone()).GetValue(DataTime.Zero));
            var sum = new DoubleListExpressionData("{0}+1");
            sum.AddData(new DoubleConstData(2));
            Assert.Equal(3.0, ((IData<double>)sum.Clone()).GetValue(DataTime.Zero));

            // A converter without a reference point turns or scales about the origin.
            var rotation = new Vector2DoubleToRotationMatrix3Converter(null, new DoubleConstData(90));
            Assert.True(Matrix3.Rotate(90) == ((IData<Matrix3>)rotation.Clone()).GetValue(DataTime.Zero));
            var scale = new Vector2Vector2ToScaleMatrix3Converter(null, new Vector2ConstData(new Vector2(2, 3)));
            Assert.True(Matrix3.Scale(2, 3) == ((IData<Matrix3>)scale.Clone()).GetValue(DataTime.Zero));

            // The caption is carried over by Clone.
            Assert.Equal("laps", ((StrokeDataStreamData)new StrokeDataStreamData { Caption = "laps" }.Clone()).Caption);
        }

        /// <summary>Collects the CSV as text: fields joined by ',', records ended by '|'.</summary>
        class CsvLines : ICsvWriter
        {
            public StringBuilder Text = new StringBuilder();
            /// <summary>
            /// True until a record's first field is written, so no comma goes before that field.
            /// NextRecord sets it again.
            /// </summary>
            bool m_first = true;

            /// <summary>
            /// The delimiter is reported as a comma, but WriteField appends its own literal comma
            /// and does not use shouldQuote.
            /// </summary>
            public char Delimiter { get { return ','; } }

            public void WriteField(string field, bool shouldQuote)
            {
                Text.Append(m_first ? "" : ",").Append(field);
                m_first = false;
            }

            public void NextRecord()
            {
                Text.Append('|');
                m_first = true;
            }
        }
    }
}
