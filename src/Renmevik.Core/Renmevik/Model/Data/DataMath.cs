/*
 * Builds time-driven values from other data. RampData moves from a minimum to a maximum over a
 * window, and PulseData yields one value inside a window and another outside it. Every input,
 * including start time and duration, is itself data read at the queried time. Clone creates a
 * fresh object, and DeepCopyTo clones each input into it.
 */
namespace Renmevik.Model.Data
{
	using Renmevik.Common;
	using Renmevik.Math;

	public abstract class RampData<T> : CompositeDataBase<T>
	{   
		#region Constructors
		public RampData() : base(){}
		#endregion

		public IData<long> StartTime {get; set; }
		public IData<long> Duration {get; set; }
		public IData<T> MinValue {get; set; }
		public IData<T> MaxValue {get; set; }
		
		/// <summary>
		/// The array is reused and refilled from the inputs on each read, in the order start,
		/// duration, min, max.
		/// </summary>
		private IData[] m_inputDatas;
		public override IData[] InputDatas
		{
			get
			{
				if (m_inputDatas == null)
				{
					m_inputDatas = new IData[4];
				}
				
				m_inputDatas[0] = StartTime;
				m_inputDatas[1] = Duration;
				m_inputDatas[2] = MinValue;
				m_inputDatas[3] = MaxValue;
				
				return m_inputDatas;
			}
		}

		public override T GetValue(DataTime time)
		{
			long startTime = StartTime.GetValue(time);
			long duration = Duration.GetValue(time);
			T minValue = MinValue.GetValue(time);
			T maxValue = MaxValue.GetValue(time);

			// long.MinValue is taken as an unset start or duration, and a zero duration would
			// divide by zero below, so all these cases return the minimum.
			if (startTime == long.MinValue || duration == long.MinValue || duration == 0)
			{
				return minValue;
			}
			else
			{
				// This is the fraction of the window that has elapsed: start 100, duration 50 and
				// time 125 give 0.5. Before the start it is negative and after the end it is above
				// 1, and the checks below pin both of these to the end values.
				double t = (double)(time.Time - startTime) / (double)duration;
				
				if (t <= 0.0f)
				{
					return minValue;
				}
				else if (t >= 1.0f)
				{
					return maxValue;				
				}
				else
				{
					return this.Interpolate(t, minValue, maxValue);
				}
			}
		}
		
		protected abstract T Interpolate(double t, T minValue, T maxValue);

		/// <summary>
		/// Each input is cloned on its own, so the copy does not share them with the original.
		/// </summary>
		public override void DeepCopyTo(IData target)
		{
			base.DeepCopyTo(target);
			RampData<T> ramp = (RampData<T>)target;
			ramp.StartTime = (IData<long>)StartTime?.Clone();
			ramp.Duration = (IData<long>)Duration?.Clone();
			ramp.MinValue = (IData<T>)MinValue?.Clone();
			ramp.MaxValue = (IData<T>)MaxValue?.Clone();
		}
	}	

    public class DoubleRampData : RampData<double>
    {
		#region Constructors
		public DoubleRampData() : base(){}
		#endregion

		public override object Clone()
		{
			DoubleRampData clone = new DoubleRampData();
			this.DeepCopyTo(clone);
			return clone;
		}

		protected override double Interpolate(double t, double minValue, double maxValue)
		{
			return minValue + t * (maxValue - minValue);
		}
    }

    public class LongRampData : RampData<long>
    {
		#region Constructors
		public LongRampData() : base(){}
		#endregion

		public override object Clone()
		{
			LongRampData clone = new LongRampData();
			this.DeepCopyTo(clone);
			return clone;
		}

		protected override long Interpolate(double t, long minValue, long maxValue)
		{
			// The cast truncates the product toward zero: min 0, max 3 and t 0.5 give 0 +
			// (long)1.5 = 1.
			return minValue + (long)(t * (maxValue - minValue));
		}
    }
	
	public class PulseData : CompositeDataBase<double>
	{
		#region Constructors
		public PulseData() : base(){}
		#endregion

		public override object Clone()
		{
			PulseData clone = new PulseData();
			this.DeepCopyTo(clone);
			return clone;
		}

		/// <summary>
		/// Each input is cloned on its own, as in RampData.
		/// </summary>
		public override void DeepCopyTo(IData target)
		{
			base.DeepCopyTo(target);
			PulseData pulse = (PulseData)target;
			pulse.StartTime = (IData<long>)StartTime?.Clone();
			pulse.Duration = (IData<long>)Duration?.Clone();
			pulse.OnValue = (IData<double>)OnValue?.Clone();
			pulse.OffValue = (IData<double>)OffValue?.Clone();
		}

		public IData<long> StartTime {get; set; }
		public IData<long> Duration {get; set; }
		public IData<double> OnValue {get; set; }
		public IData<double> OffValue {get; set; }
        
        private IData[] m_inputDatas;
        public override IData[] InputDatas
        {
            get
            {
                if (m_inputDatas == null)
                {
                    m_inputDatas = new IData[4];
                }

                m_inputDatas[0] = StartTime;
                m_inputDatas[1] = Duration;
                m_inputDatas[2] = OnValue;
                m_inputDatas[3] = OffValue;

                return m_inputDatas;
            }
        }

		public override double GetValue(DataTime time)
		{
			// StartTime and Duration must be set. The on and off values are read only for the
			// branch that is taken.
			long startTime = StartTime.GetValue(time);
			long duration = Duration.GetValue(time);

			if (startTime == long.MinValue || duration == long.MinValue || duration == 0)
			{
				// An unset or zero-length window gives 0, not OffValue.
				return 0.0f;
			}
			else
			{
				double t = (double)(time.Time - startTime) / (double)duration;
				
				// Both ends of the window count as on. With start 100 and duration 50, times 100
				// through 150 give OnValue, and 99 or 151 give OffValue.
				if (t < 0.0f || t > 1.0f)
				{
					return OffValue.GetValue(time);
				}
				else
				{
					return OnValue.GetValue(time);
				}
			}
		}
	}

}
