/*
 * Turns an input time series into its running integral, optionally median-filtering each input
 * sample first, and caches the results in a buffer sorted by input time. The cache only grows
 * forward: a query reaching past the last integrated time fetches the newer input samples and adds
 * one trapezoid per sample. GetValues then copies stored results, and GetValue interpolates
 * between them. Vector3IntegrationData and DoubleIntegrationData supply the arithmetic, the median
 * and the XML element. XMLDataFactory maps element names to new instances for XMLDeserializer.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Renmevik.Math;
using System.Linq;
using Renmevik.Common;

namespace Renmevik.Model.Data
{
	/// <summary>
	/// Encapsulates a long value and a value (most of the time sum or accu)
	/// </summary>
	public class LongValuePair<T>
	{
		/// <summary>
		/// Secs is computed once here, so later changes to Time do not update it.
		/// </summary>
		public LongValuePair(long l, T v)
		{
			Time = l;
			Secs = TimeConversion.ReferenceTimeToSeconds( Time );
			V = v;
		}

		public double Secs;
		public long Time;
		public T V;

		public override string ToString()
		{
			return string.Format("{0}  {1}  {2}", Secs, Time, V);
		}
	}

	/// <summary>
	/// The integration state is the last input time and filtered value plus the last integral time
	/// and value. The constructor, ModifyOffset and DeepCopyTo set these the same way: to
	/// long.MinValue, the invalid value or the start value.
	/// </summary>
	public abstract class IntegrationDataBase<T> : BaseData<T>, IInputDataEnumerator, IBufferedData
	{
		protected IData<T> m_inputData;
		/// <summary>
		/// Integral value given to the first input sample; later samples add area on top of it.
		/// </summary>
		protected T m_startValue;
		
		/// <summary>
		/// Time of the first sample integrated since the last reset; long.MinValue means none yet.
		/// </summary>
		private long m_startTimeForIntegration;

		/// <summary>
		/// Newest time already in m_integralBuffer. A query whose maxTime is not beyond it reuses
		/// the buffer unchanged.
		/// </summary>
		private long m_lastIntegralTime;
		private long m_lastInputTime;
		/// <summary>
		/// The filtered value of the previous sample, not the raw one, used as one side of the next
		/// trapezoid.
		/// </summary>
		private T m_lastInputValue;
		private T m_lastIntegralValue;

		#region median filter time sync

		/// <summary>
		/// Median-Filterer for input data. A value of 0 or 1 means no filtering.
		/// </summary>
		private T[] m_lastInputValues;

		#endregion

		/// <summary>
		/// Maps input time to integral value. It stays null until the first successful input fetch
		/// and is set back to null on reset; while null, GetValue returns the invalid value and
		/// GetValues returns false.
		/// </summary>
		private SortedList<long, T> m_integralBuffer;

		#region debug data

		/// <summary>
		/// Record every filtered input sample, the first list under its input time and the second
		/// under the time held in relCurTime.
		/// </summary>
		private List<LongValuePair<T>> m_inputDataBufferForDebugging;
		private List<LongValuePair<T>> m_inputDataBufferForDebugging2;

		#endregion

		#region IInputDataEnumerator

		private IData[] m_inputDatas;


		/// <summary>
		/// Same reused one-element array pattern as in DataToStringConverter: the slot is refreshed
		/// on each get, and all callers share the array.
		/// </summary>
		public IData[] InputDatas
		{
			get
			{
				if (m_inputDatas == null)
				{
					m_inputDatas = new IData[1];
				}
				m_inputDatas[0] = m_inputData;
				return m_inputDatas;
			}
		}

		#endregion

		protected const string INPUTDATA_XMLELEMENT_NAME = "input"; // for the internal xml format "inputs" is correct, but in most cases the binding contributor expects "input" tag.

		/// <summary>
		/// invalidValue seeds the previous input value. It is never read before a real sample
		/// replaces it, because the first sample adds no area.
		/// </summary>
		protected IntegrationDataBase(IData<T> inputData, T startValue, T invalidValue, int medianFilterSize)
		{
			m_inputData = inputData;
			m_startValue = startValue;
			m_startTimeForIntegration = long.MinValue;

			m_lastIntegralTime = long.MinValue;
			m_lastInputTime = long.MinValue;
			m_lastInputValue = invalidValue;
			if(medianFilterSize > 1)
			{
				m_lastInputValues = new T[medianFilterSize];
			}
			m_lastIntegralValue = startValue;

			m_integralBuffer = null;
		}

		/// <summary>
		/// Value generator of this data
		/// This function may also return null, if this data is a constant data
		/// </summary>
		public IData<T> InputData
		{
			get { return m_inputData; }
			set
			{
				m_inputData = value;
			}
		}

		#region IData

		/// <summary>
		/// Discards all integrated results and resets the state to how the constructor left it, so
		/// the next query integrates again from the first sample the input returns. The median
		/// window keeps its previous samples.
		/// </summary>
		public void ModifyOffset(long deltaOffset)
		{
			// just clear everything
			m_startTimeForIntegration = long.MinValue;

			m_lastIntegralTime = long.MinValue;
			m_lastInputTime = long.MinValue;
			m_lastInputValue = InvalidValue();
			m_lastIntegralValue = m_startValue;

			m_integralBuffer = null;

		}

		/// <summary>
		/// Makes sure the buffer covers t.Time, using the sample interval of the latest GetValues
		/// call (0 before any). It then returns an exact match, clamps to the first or last value
		/// outside the buffer, or interpolates linearly between the two neighbours.
		/// </summary>
		public override T GetValue(DataTime t)
		{
			long queryTime = t.Time;
			UpdateIntegralBuffer(queryTime, queryTime, m_sampleIntervalForGetValue);

			if(m_integralBuffer == null)
			{
				return InvalidValue();
			}

			int size = m_integralBuffer.Keys.Count;
			if(size == 0)
			{
				try
				{
					throw new Exception("n == 0");
				}
				catch(Exception){}
				return InvalidValue();
			}

			// A negative result is read as the bitwise complement of the insertion point, so
			// ~index - 1 is the last key before queryTime. With keys 10, 20 and 30, a query of 15
			// gives indexBelow 0. A query of 5 gives -1 and returns the first value; 35 gives 2
			// and returns the last value.
			int index = Helper.BinarySearch(m_integralBuffer.Keys, queryTime);
			if(index >= 0)
			{
				if (index >= size)
				{
					try
					{
						throw new Exception("index >= n");
					}
					catch (Exception) { }
					index = size - 1;
				}
				return m_integralBuffer.Values[index];
			}
			else
			{
				int indexBelow = ~index - 1;
				if(indexBelow < 0)
				{
					return m_integralBuffer.Values[0];
				}
				else if(indexBelow >= size - 1)
				{
					return m_integralBuffer.Values[size - 1];
				}

				//
				// interpolation
				//
				long timeBelow = m_integralBuffer.Keys[indexBelow];
				long timeAbove = m_integralBuffer.Keys[indexBelow + 1];

				// Example: keys 10 and 20 with values 1 and 3, queried at 15, give ratio 0.5 and
				// the result 2.
				double ratio = (double)(queryTime - timeBelow) / (double)(timeAbove - timeBelow);

				T valBelow = m_integralBuffer.Values[indexBelow];
				T valAbove = m_integralBuffer.Values[indexBelow + 1];

				return Interpolate(valBelow, valAbove, ratio);
			}
		}

		private long m_sampleIntervalForGetValue;

		/// <summary>
		/// Stores sampleInterval for later GetValue calls and extends the buffer to maxTime. It
		/// then copies the stored entries in the index range chosen by Helper.GetIndexRange,
		/// including the extra samples before and after.
		/// </summary>
		public override bool GetValues(long minTime, long maxTime, long sampleInterval, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, ValueBuffer<T> valueBuffer)
		{
			m_sampleIntervalForGetValue = sampleInterval;

			UpdateIntegralBuffer(minTime, maxTime, sampleInterval);

			if (m_integralBuffer == null)
			{
				return false;
			}

			int i1, i2;
			if (!Helper.GetIndexRange(m_integralBuffer.Keys, minTime, maxTime, additionalSampleCountBeforeTimeRange, additionalSampleCountAfterTimeRange, out i1, out i2))
			{
				return false;
			}

			for (int i = i1; i <= i2; i++)
			{
				long time = m_integralBuffer.Keys[i];
				T val = m_integralBuffer.Values[i];

				valueBuffer.Values.Add(time, val);
			}

			return true;
		}

		/// <summary>
		/// Works only when maxTime lies beyond the last integrated time. It fetches input from just
		/// after that time, or from long.MinValue on the first pass, so minTime never limits the
		/// fetch and all earlier input the source returns gets integrated. InputData must be set,
		/// because it is dereferenced here.
		/// </summary>
		private void UpdateIntegralBuffer(long minTime, long maxTime, long sampleInterval)
		{
			if (maxTime > m_lastIntegralTime)
			{
				long dMinTime = long.MinValue;
				if (m_lastIntegralTime > long.MinValue)
				{
					dMinTime = m_lastIntegralTime + 1; // +1 (100 ns) since m_lastIntegralTime is already computed
				}

				double sBase0 = TimeConversion.ReferenceTimeToSeconds(minTime);
				double sMax = TimeConversion.ReferenceTimeToSeconds(maxTime);
				double sBase = TimeConversion.ReferenceTimeToSeconds(dMinTime);
				double dTBase0 = TimeConversion.ReferenceTimeToSeconds(maxTime - minTime);
				double dT = TimeConversion.ReferenceTimeToSeconds(maxTime - dMinTime);

				ValueBuffer<T> vbuffer = new ValueBuffer<T>();
				// No extra samples are requested, because every earlier sample needed is already
				// integrated.
				if (m_inputData.GetValues(dMinTime, maxTime, sampleInterval, 0, 0, vbuffer))
				{
					if (m_integralBuffer == null)
					{
						// Created only here, so a failed first fetch leaves the buffer null.
						m_integralBuffer = new SortedList<long, T>();

						m_inputDataBufferForDebugging = new List<LongValuePair<T>>();
						m_inputDataBufferForDebugging2 = new List<LongValuePair<T>>();
					}

					int n = m_lastInputValues != null ? m_lastInputValues.Length : 0;

					foreach (KeyValuePair<long, T> kv in vbuffer.Values)
					{
						long curTime = kv.Key;
						T curVal = kv.Value;

						if(m_startTimeForIntegration == long.MinValue)
						{
							// first data point of the data -> store start time
							m_startTimeForIntegration = curTime;
						}

						double s = TimeConversion.ReferenceTimeToSeconds(m_startTimeForIntegration);
						double s2 = TimeConversion.ReferenceTimeToSeconds(m_lastInputTime);

						// Non-increasing times are not rejected here; they carry on to the buffer
						// insert.
						if (curTime <= m_lastInputTime)
						{
							try
							{
								throw new Exception("input times should constantly increase");
							}
							catch (Exception) { }
						}

						T inputVal = curVal;
						// The window shifts left and the newest raw value goes last. Its median
						// then replaces the raw value for both the debug lists and the integral.
						if(m_lastInputValues != null)
						{
							// shift stuff
							for(int i = 0; i < n - 1; i++)
							{
								m_lastInputValues[i] = m_lastInputValues[i+1];
							}
							// add new data
							m_lastInputValues[n - 1] = curVal; 
							// compute median
							inputVal = GetMedian(m_lastInputValues);
						}

						long relCurTime = dMinTime - m_startTimeForIntegration;
						double sEvalPos = TimeConversion.ReferenceTimeToSeconds(relCurTime);

						int n_inputDataBufferForDebugging = m_inputDataBufferForDebugging.Count;
						if ((n_inputDataBufferForDebugging > 0) && (curTime <= m_inputDataBufferForDebugging[n_inputDataBufferForDebugging - 1].Time))
						{
							try
							{
								throw new Exception("input times should constantly increase [debug input array]");
							}
							catch (Exception) { }
						}

						m_inputDataBufferForDebugging.Add(new LongValuePair<T>(curTime, inputVal));
						m_inputDataBufferForDebugging2.Add(new LongValuePair<T>(relCurTime, inputVal));

						T integralVal;
						// From the second sample on, the area between the previous and current
						// filtered values is added. Example: start 0, with value 2 at 0 s and
						// value 4 at 1 s, gives mean 3, delta 3 and integral 3.
						if (m_lastInputTime > long.MinValue)
						{
							// partial integral since last time
							double dt = TimeConversion.ReferenceTimeToSeconds(curTime - m_lastInputTime);

							// trapezoid interpolation method, int f(t') dt' between lastTime and curTime
							T valMean = Interpolate(inputVal, m_lastInputValue, 0.5);
							T delta = Multiply(valMean, dt);
							integralVal = Add(m_lastIntegralValue, delta);
						}
						else
						{
							// The first sample only records the running value, which starts at
							// m_startValue.
							integralVal = m_lastIntegralValue;
						}

						// SortedList.Add throws ArgumentException if curTime is already a key.
						m_integralBuffer.Add(curTime, integralVal);

						// store variables
						m_lastInputTime = curTime;
						m_lastInputValue = inputVal;

						m_lastIntegralTime = curTime;
						m_lastIntegralValue = integralVal;
					}
				}
			}
		}

		#endregion

		#region functions to be implemented after this

		/// <summary>
		/// Hooks used by the integration: an invalid marker, linear interpolation (t of 0 gives
		/// value0, 1 gives value1), scaling by seconds, addition, and the median of the filter
		/// window. GetMedian receives the live window array, so it must not reorder it in place.
		/// </summary>
		protected abstract T InvalidValue();
		protected abstract T Interpolate(T value0, T value1, double t);
		protected abstract T Multiply(T value, double t);
		protected abstract T Add(T value0, T value1);
		protected abstract T GetMedian(T[] values);

		#endregion

		#region copy function and IClonable

		/// <summary>
		/// Copies only the configuration (a clone of the input, the start value and the filter
		/// size) and resets all integration state, so the copy integrates afresh on its first
		/// query. The input must not be null, because it is cloned.
		/// </summary>
		public override void DeepCopyTo(IData target)
		{
			base.DeepCopyTo(target);

			IntegrationDataBase<T> cTarget = (IntegrationDataBase<T>)target;
			cTarget.m_inputData = (IData<T>)m_inputData.Clone();
			cTarget.m_startValue = m_startValue;

			cTarget.m_startTimeForIntegration = long.MinValue;
			cTarget.m_lastIntegralTime = long.MinValue;
			cTarget.m_lastInputTime = long.MinValue;
			cTarget.m_lastInputValue = InvalidValue();
			if (m_lastInputValues != null)
			{
				cTarget.m_lastInputValues = new T[m_lastInputValues.Length];
			}
			else
			{
				cTarget.m_lastInputValues = null;
			}
			cTarget.m_lastIntegralValue = cTarget.m_startValue;

			cTarget.m_integralBuffer = null;
		}

		#endregion
	}

	/// <summary>
	/// Integration class for vector 3 d
	/// </summary>
	public class Vector3IntegrationData : IntegrationDataBase<Vector3>
	{
		/// <summary>
		/// Null input, zero start value and no median filter; ReadXml or DeepCopyTo fills it in
		/// afterwards.
		/// </summary>
		public Vector3IntegrationData()
			: this(null, new Vector3(0, 0, 0), 0) { }

		public Vector3IntegrationData(IData<Vector3> inputData, Vector3 startValue, int medianFilterSize)
			: base(inputData, startValue, Vector3.Invalid(), medianFilterSize) { }


		#region integration helper functions

		protected override Vector3 InvalidValue()
		{
			return Vector3.Invalid();
		}

		protected override Vector3 Interpolate(Vector3 value0, Vector3 value1, double t)
		{
			return value0 + (value1 - value0) * t;
		}

		protected override Vector3 Multiply(Vector3 value, double t)
		{
			return value * t;
		}

		protected override Vector3 Add(Vector3 value0, Vector3 value1)
		{
			return value0 + value1;
		}

		/// <summary>
		/// Orders by squared length and takes index Length / 2, so an even window of 4 yields the
		/// third smallest.
		/// </summary>
		protected override Vector3 GetMedian(Vector3[] values)
		{
			return values.OrderBy(k => k.LengthSquared()).ElementAt(values.Length / 2);
		}
		
		#endregion

		#region copy function and IClonable

		public override object Clone()
		{
			Vector3IntegrationData cClone = new Vector3IntegrationData();
			DeepCopyTo(cClone);
			return cClone;
		}

		#endregion

		#region IXmlSerializable

		/// <summary>
		/// A string representation of the class. Can be used as an XML element name
		/// </summary>
		public static string XMLClassName
		{
			get { return "v3integration"; }
		}

		/// <summary>
		/// Only the input is read back. Start value and filter size are not in the XML, so a
		/// deserialized instance integrates from zero without filtering. Other children are skipped
		/// until the closing tag.
		/// </summary>
		public override void ReadXml(System.Xml.XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);

			while (true)
			{
				if(reader.IsStartElement(INPUTDATA_XMLELEMENT_NAME))
				{
					reader.ReadStartElement();
					XMLDeserializer deserializer = new XMLDeserializer(reader);
					m_inputData = deserializer.ReadIDataVector3();
					reader.ReadEndElement();
				}
				else
				{
					if (reader.IsStartElement())
					{
						reader.Skip();
					}
					else
					{
						break;
					}
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Writes only the input, which must be set.
		/// </summary>
		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);

			writer.WriteStartElement(INPUTDATA_XMLELEMENT_NAME);
			m_inputData.WriteXml(writer);
			writer.WriteFullEndElement();

			writer.WriteFullEndElement();
		}

		#endregion
	}

	/// <summary>
	/// Integration class for double
	/// </summary>
	public class DoubleIntegrationData : IntegrationDataBase<double>
	{
		/// <summary>
		/// Null input, start value 0 and no median filter; filled in by ReadXml or DeepCopyTo.
		/// </summary>
		public DoubleIntegrationData()
			: this(null, 0, 0) { }

		public DoubleIntegrationData(IData<double> inputData, double startValue, int medianFilterSize)
			: base(inputData, startValue, double.NaN, medianFilterSize) { }

		#region integration helper functions

		protected override double InvalidValue()
		{
			return double.NaN;
		}

		protected override double Interpolate(double value0, double value1, double t)
		{
			return value0 + (value1 - value0) * t;
		}

		protected override double Multiply(double value, double t)
		{
			return value * t;
		}

		protected override double Add(double value0, double value1)
		{
			return value0 + value1;
		}

		/// <summary>
		/// Sorted ascending and indexed at Length / 2: [3, 1, 2] gives 2, and an even window of 4
		/// yields the third smallest.
		/// </summary>
		protected override double GetMedian(double[] values)
		{
			return values.OrderBy(k => k).ElementAt(values.Length/2);
		}

		#endregion

		#region copy function and IClonable

		public override object Clone()
		{
			DoubleIntegrationData cClone = new DoubleIntegrationData();
			DeepCopyTo(cClone);
			return cClone;
		}

		#endregion

		#region IXmlSerializable

		/// <summary>
		/// A string representation of the class. Can be used as an XML element name
		/// </summary>
		public static string XMLClassName
		{
			get { return "dblintegration"; }
		}

		/// <summary>
		/// Same layout as the Vector3 version. The input is read through ReadIDataDouble, so an
		/// input of another type becomes null.
		/// </summary>
		public override void ReadXml(System.Xml.XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);

			while(true)
			{
				if (reader.IsStartElement(INPUTDATA_XMLELEMENT_NAME))
				{
					reader.ReadStartElement();
					XMLDeserializer deserializer = new XMLDeserializer(reader);
					m_inputData = deserializer.ReadIDataDouble();
					reader.ReadEndElement();
				}
				else
				{
					if (reader.IsStartElement())
					{
						reader.Skip();
					}
					else
					{
						break;
					}
				}
			}

			reader.ReadEndElement();
		}

		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);

			writer.WriteStartElement(INPUTDATA_XMLELEMENT_NAME);
			m_inputData.WriteXml(writer);
			writer.WriteFullEndElement();

			writer.WriteFullEndElement();
		}

		#endregion
	}

	#region data factory function 

	/// <summary>
	/// This implementation support all data models of this library
	/// </summary>
	public class XMLDataFactory : IXMLDataFactory
	{
		/// <summary>
		/// Compares the element name with each class's XMLClassName in turn. A name that matches
		/// none returns a NonSupportedData instance rather than null, so XMLDeserializer can always
		/// call ReadXml on the result. Being virtual, it can be overridden to map further names.
		/// </summary>
		public virtual IData CreateIData(string xmlClassName)
		{
			if(xmlClassName == DoubleConstData.XMLClassName)
				return CreateDoubleConstData();
			else if(xmlClassName == IntConstData.XMLClassName)
				return new IntConstData();
			else if(xmlClassName == LongConstData.XMLClassName)
				return new LongConstData();
			else if(xmlClassName == Vector2ConstData.XMLClassName)
				return CreateVector2ConstData();
			else if(xmlClassName == DoubleExpressionData.XMLClassName)
				return CreateDoubleExpressionData();
			else if(xmlClassName == DoubleListExpressionData.XMLClassName)
				return new DoubleListExpressionData();
			else if(xmlClassName == Vector2ExpressionXYData.XMLClassName)
				return CreateVector2ExpressionXYData();
            else if (xmlClassName == Rect2ConstData.XMLClassName)
                return CreateRect2ConstData();
            else if (xmlClassName == StringConstData.XMLClassName)
                return CreateStringConstData();
            else if (xmlClassName == TimeCodeData.XMLClassName)
                return CreateTimeCodeData();
            else if (xmlClassName == TimeDataStreamData.XMLClassName)
                return CreateTimeDataStreamData();
            else if (xmlClassName == FadeOutDataStreamData.XMLClassName)
                return CreateFadeOutDataStreamData();
            else if (xmlClassName == LapTimeDataStreamData.XMLClassName)
                return CreateLapTimeDataStreamData();
            else if (xmlClassName == Vector3DataStreamData.XMLClassName)
                return new Vector3DataStreamData();
            else if (xmlClassName == VectorDataStreamData.XMLClassName)
                return new VectorDataStreamData();
            else if (xmlClassName == XYZDataStreamData.XMLClassName)
                return new XYZDataStreamData();
			else if (xmlClassName == Vector3ToDoubleConverter.XMLClassName)
                return new Vector3ToDoubleConverter();
            else if (xmlClassName == Vector3ToStringConverter.XMLClassName)
                return new Vector3ToStringConverter();
            else if (xmlClassName == VectorToStringConverter.XMLClassName)
                return new VectorToStringConverter();
			else if (xmlClassName == Vector3IntegrationData.XMLClassName)
                return new Vector3IntegrationData();
            else if (xmlClassName == DoubleIntegrationData.XMLClassName)
                return new DoubleIntegrationData();
            else if (xmlClassName == DoubleDoubleToVector2Converter.XMLClassName)
                return new DoubleDoubleToVector2Converter();
            else
				return new NonSupportedData();
		}
		/// <summary>
		/// Static creation helpers for some of the types, each returning a new default instance.
		/// </summary>
		static public DoubleConstData CreateDoubleConstData()
		{
			return new DoubleConstData();
		}

		static public Vector2ConstData CreateVector2ConstData()
		{
			return new Vector2ConstData();
		}

		static public DoubleExpressionData CreateDoubleExpressionData()
		{
			return new DoubleExpressionData();
		}

		static public Vector2ExpressionXYData CreateVector2ExpressionXYData()
		{
			return new Vector2ExpressionXYData();
		}
        static public Rect2ConstData CreateRect2ConstData()
        {
            return new Rect2ConstData();
        }
        static public StringConstData CreateStringConstData()
        {
            return new StringConstData();
        }
        static public TimeCodeData CreateTimeCodeData()
        {
            return new TimeCodeData();
        }
        static public TimeDataStreamData CreateTimeDataStreamData()
        {
            return new TimeDataStreamData();
        }
        static public FadeOutDataStreamData CreateFadeOutDataStreamData()
        {
            return new FadeOutDataStreamData();
        }
        static public LapTimeDataStreamData CreateLapTimeDataStreamData()
        {
            return new LapTimeDataStreamData();
        }

	}
	#endregion data factory functions 
}
