/*
 * Wraps one input data source and converts each value it yields to another numeric type or time
 * unit when GetValue is called, so no converted value is kept between calls. CompositeDataBase
 * exposes the inputs through InputDatas for code that walks a data graph, and refuses XML.
 * ConverterData holds the single input. Each concrete converter supplies only GetValue and a Clone
 * that clones the input, so a copy does not share the input with the original.
 */
namespace Renmevik.Model.Data
{
	using System;
	using Renmevik.Common;
	using Renmevik.Math;

    public abstract class CompositeDataBase<T> : BaseData<T>, IInputDataEnumerator
    {
        public abstract IData[] InputDatas { get; }

        /// <summary>
        /// The converters, ramps and pulses have no XML element name, and XMLDataFactory creates
        /// none of them, so they are not written to or read from XML.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException(GetType().Name + " has no XML form");
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotSupportedException(GetType().Name + " has no XML form");
        }
    }

    public abstract class ConverterData<T1,T2> : CompositeDataBase<T2>
    {
        public IData<T1> InputData { get; set; }

        public ConverterData() : base(){}

        public ConverterData(IData<T1> inputData) : base()
        {
            this.InputData = inputData;
        }


        /// <summary>
        /// The array is created once and refilled on every read, so callers get the same array each
        /// time and must copy it to keep a snapshot. A null InputData yields a one-element array
        /// holding null.
        /// </summary>
        private IData[] m_inputDatas;
        public override IData[] InputDatas
        {
            get
            {
                if (m_inputDatas == null)
                {
                    m_inputDatas = new IData[1];
                }

                m_inputDatas[0] = this.InputData;
                return m_inputDatas;
            }
        }
    }

	public class IntToLongConverterData : ConverterData<int, long>
	{
		#region Constructors
		public IntToLongConverterData(IData<Int32> inputData) : base(inputData){}
		#endregion

		/// <summary>
		/// The copy gets its own clone of the input.
		/// </summary>
		public override object Clone()
		{
			// Through the null-conditional call, a null input stays null in the clone.
			return new IntToLongConverterData((IData<Int32>)this.InputData?.Clone());
		}

		public override long GetValue(DataTime time)
		{
			// Widening from int to long is exact, so the value passes through unchanged.
			return this.InputData.GetValue(time);
		}
	}

	public class LongToIntConverterData : ConverterData<long, int>
	{
		#region Constructors
		public LongToIntConverterData(IData<long> inputData) : base(inputData){}
		#endregion

		public override object Clone()
		{
			return new LongToIntConverterData((IData<long>)this.InputData?.Clone());
		}

		public override int GetValue(DataTime time)
		{
			// Narrowing uses a plain cast, and no range check or clamping is done here.
			return (int)this.InputData.GetValue(time);
		}
	}

	public class IntToDoubleConverterData : ConverterData<int, double>
	{
		#region Constructors
		public IntToDoubleConverterData(IData<int> inputData) : base(inputData){}
		#endregion

		public override object Clone()
		{
			return new IntToDoubleConverterData((IData<int>)this.InputData?.Clone());
		}

		public override double GetValue(DataTime time)
		{
			// Every int converts exactly to a double.
			return this.InputData.GetValue(time);
		}
	}

	public class DoubleToIntConverterData : ConverterData<double, int>
	{
		#region Constructors
		public DoubleToIntConverterData(IData<double> inputData) : base(inputData){}
		#endregion

		public override object Clone()
		{
			return new DoubleToIntConverterData((IData<double>)this.InputData?.Clone());
		}

		public override int GetValue(DataTime time)
		{
			// Floor rounds toward negative infinity before the cast, so 2.7 gives 2 and -1.5 gives
			// -2, where a plain cast would give -1.
			return (int)System.Math.Floor(this.InputData.GetValue(time));
		}
	}

	public class LongToDoubleConverterData : ConverterData<long, double>
	{
		#region Constructors
		public LongToDoubleConverterData(IData<long> inputData) : base(inputData){}
		#endregion

		public override object Clone()
		{
			return new LongToDoubleConverterData((IData<long>)this.InputData?.Clone());
		}

		public override double GetValue(DataTime time)
		{
			// A long larger than 2^53 in magnitude may lose precision as a double.
			return this.InputData.GetValue(time);
		}
	}

	public class DoubleToLongConverterData : ConverterData<double, long>
	{
		#region Constructors
		public DoubleToLongConverterData(IData<double> inputData) : base(inputData){}
		#endregion

		public override object Clone()
		{
			return new DoubleToLongConverterData((IData<double>)this.InputData?.Clone());
		}

		public override long GetValue(DataTime time)
		{
			// Flooring works as in DoubleToIntConverterData but the result is a long, so -0.5
			// gives -1.
			return (long)System.Math.Floor(this.InputData.GetValue(time));
		}
	}

	/// <summary>
	/// Conversion from reference time to seconds
	/// </summary>
	public class ReferenceTimeToSecondsConverterData : ConverterData<long, double>
	{
		#region Constructors
		public ReferenceTimeToSecondsConverterData(IData<long> inputData) : base(inputData){}
		#endregion

		public override object Clone()
		{
			return new ReferenceTimeToSecondsConverterData((IData<long>)this.InputData?.Clone());
		}

		public override double GetValue(DataTime time)
		{
			// The scale between reference time and seconds lives in TimeConversion; this class
			// only applies it to each input value.
			return TimeConversion.ReferenceTimeToSeconds(this.InputData.GetValue(time));
		}
	}

	/// <summary>
	/// Conversion from seconds to reference time
	/// </summary>
	public class SecondsToReferenceTimeConverterData : ConverterData<double, long>
	{
		#region Constructors
		public SecondsToReferenceTimeConverterData(IData<double> inputData) : base(inputData){}
		#endregion

		public override object Clone()
		{
			return new SecondsToReferenceTimeConverterData((IData<double>)this.InputData?.Clone());
		}

		public override long GetValue(DataTime time)
		{
			return TimeConversion.SecondsToReferenceTime(this.InputData.GetValue(time));
		}
	}
}
