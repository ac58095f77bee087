using System;
using System.Collections.Generic;
using System.Threading;
using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// Information regarding the discussion with a consumer thread
	/// </summary>
	class ConsumerThreadInfo
	{
		/// <summary>
		/// Guards only the next-element index; the other properties are read and written without
		/// locking.
		/// </summary>
		object m_access = new object();
		/// <summary>
		/// Extra handles that can interrupt a wait; the list itself is not locked, so it should
		/// only be changed by the consumer thread that waits.
		/// </summary>
		List<EventWaitHandle> m_addedEventList = new List<EventWaitHandle>();

		/// <summary>
		/// Signaled by the producer when data is added.
		/// </summary>
		EventWaitHandle m_producerEvent;

		long m_nextElementToAcquireIndex;
		
		public ConsumerThreadInfo(ConsumerRegistrationToken token)
		{
			// Created signaled, so a consumer's first wait returns at once and the caller resets
			// it and rechecks the producer index.
			m_producerEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
			this.RegistrationToken = token;
			this.m_nextElementToAcquireIndex = 0;
			this.MaintainOriginalOffset = false;
			this.OriginalOffset = 0;
			this.OriginalOffsetTo = null;
		}


		public ConsumerRegistrationToken RegistrationToken
		{
			get; set;
		}

		public long NextElementToAcquireIndex
		{
			get
			{
				lock(m_access)
				{
					return m_nextElementToAcquireIndex;
				}
			}
			set
			{
				lock(m_access)
				{
					m_nextElementToAcquireIndex = value;
				}
			}
		}


		public bool MaintainOriginalOffset
		{
			get; set;
		}

		public uint OriginalOffset
		{
			get; set;
		}

		public ConsumerRegistrationToken OriginalOffsetTo
		{
			get; set;
		}

		public ConsumerRegistrationToken StayBehindOf
		{
			get; set;
		}

		public void AddEvent(EventWaitHandle ev)
		{
			if (m_addedEventList.Contains(ev))
				return;

			m_addedEventList.Add(ev);
		}


		public void RemoveEvent(EventWaitHandle ev)
		{
			if (!m_addedEventList.Contains(ev))
				return;

			m_addedEventList.Remove(ev);
		}

		/// <summary>
		/// Blocking wait on the producer event.
		/// The wait is interrupted if other events in the list become signaled too, to avoid any deadlocks.
		/// </summary>
		/// <returns>0 if the wait is satisfied by a signal from the producer, otherwise 1 + the index of the event that became signaled.</returns>
		public int WaitOnProducerEvent()
		{
			// The event is not reset here, so a signal set after the caller's last check still
			// wakes the wait; callers reset it and recheck the producer index after each wake-up.
			int nbrAdditionalEvents = m_addedEventList.Count;

			// Slot 0 is the producer event, so WaitAny returning 0 means new data and k > 0 means
			// extra event k - 1.
			EventWaitHandle[] evArray = new EventWaitHandle[nbrAdditionalEvents + 1];
			evArray[0] = m_producerEvent;

			for (int i = 1; i <= nbrAdditionalEvents; i++)
			{
				evArray[i] = m_addedEventList[i - 1];
			}

			return WaitHandle.WaitAny(evArray);
		}


		public void SignalProducerEvent()
		{
			lock(m_producerEvent)
			{
				m_producerEvent.Set();
			}
		}

		public void ResetProducerEvent()
		{
			lock(m_producerEvent)
			{
				m_producerEvent.Reset();
			}
		}
	}

	/// <summary>
	/// Data within the ring buffer: the elements plus information
	/// </summary>
	class ElementInfo<T>
	{
		T m_element;

		public ElementInfo()
		{
			this.ProductionIndex = 0;
			this.IsValid = false;
			
		}

		public ElementInfo(ElementInfo<T> other)
		{
			this.IsValid = other.IsValid;
			this.m_element = other.m_element;
		}

		public T Element
		{
			set
			{
				this.m_element = value;
				this.IsValid = true;
			}
			get
			{
				return this.m_element;
			}
		}
		public bool IsValid
		{
			get; protected set;
		}

		public long ProductionIndex
		{
			get; internal set;
		}
	}


	/// <summary>
	/// Ring buffer with one producer and several registered consumers. Indices are absolute and
	/// grow without bound; slot = index % capacity. The producer never waits, so a consumer that
	/// lags by more than the capacity reads overwritten elements.
	/// </summary>
	public class CircularBuffer<T>  : BindableObject where T : class
	{
        #region Constructors

		/// <summary>
		/// A capacity of zero makes IndexInBuffer divide by zero; the offset clamps below assume a
		/// capacity of at least 2.
		/// </summary>
		public CircularBuffer(uint nbrOfElements)
		{
			m_nbrOfElements = nbrOfElements;
			m_elementInfoArray = new ElementInfo<T>[nbrOfElements];
            for(int i = 0; i < nbrOfElements; i++)
            {
			    m_elementInfoArray[i] = new ElementInfo<T>();
            }
			m_consumerThreadInfoList = new List<ConsumerThreadInfo>();
		}

        #endregion

        #region Properties

		public long ProducerIndex
		{
			get
			{
				return Interlocked.Read(ref m_producerIndex);
			}
		}

		public uint NbrOfElements
		{
			get
			{
				return m_nbrOfElements;
			}
		}

        #endregion

        #region Methods

        public ConsumerRegistrationToken GetRegistrationToken(string threadName = "undefined")
        {
			ConsumerRegistrationToken consumerRegistrationToken;
			lock(m_consumerThreadInfoList)
			{
				consumerRegistrationToken = new ConsumerRegistrationToken(threadName);
				ConsumerThreadInfo consumerThreadInfo = new ConsumerThreadInfo(consumerRegistrationToken);
				// The token is already Inactive after construction; this sets it again explicitly.
				consumerThreadInfo.RegistrationToken.ConsumerState = ConsumerState.Inactive;
				m_consumerThreadInfoList.Add(consumerThreadInfo);
			}
			return consumerRegistrationToken;
        }

        public void ReleaseRegistrationToken(ConsumerRegistrationToken token)
        {
			lock(m_consumerThreadInfoList)
			{
				// Unknown or already released tokens are ignored; the token is set back to
				// Inactive before removal.
				ConsumerThreadInfo consumerThreadInfo = GetConsumerThreadInfo(token);
				if (consumerThreadInfo != null)
				{
					consumerThreadInfo.RegistrationToken.ConsumerState = ConsumerState.Inactive;
					m_consumerThreadInfoList.Remove(consumerThreadInfo);
				}
			}
        }

        public long GetConsumerIndex(ConsumerRegistrationToken token)
        {
			ConsumerThreadInfo threadInfo = GetConsumerThreadInfo(token);
			if (threadInfo == null)
			{
				throw new ArgumentException("Invalid consumer registration token passed in GetConsumerIndex");
			}

			return threadInfo.NextElementToAcquireIndex;
        }

        public void AddEventToConsumer(ConsumerRegistrationToken token, EventWaitHandle ev)
        {
			ConsumerThreadInfo threadInfo = GetConsumerThreadInfo(token);
			if (threadInfo == null)
			{
				throw new ArgumentException("Invalid consumer registration token passed in AddEventToConsumer");
			}

			threadInfo.AddEvent(ev);
        }

        public void RemoveEventFromConsumer(ConsumerRegistrationToken token, EventWaitHandle ev)
        {
			ConsumerThreadInfo threadInfo = GetConsumerThreadInfo(token);
			if (threadInfo == null)
			{
				throw new ArgumentException("Invalid consumer registration token passed in AddEventToConsumer");
			}

			threadInfo.RemoveEvent(ev);
        }

        public T ConsumeFirstElement(ConsumerRegistrationToken token, ref uint offsetToProducer, Predicate<T> condition, bool maintainOffset)
		{
			LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): request with offset of {1} to producer thread with condition (producer index {2})", token.ThreadName, offsetToProducer, ProducerIndex));

			ConsumerThreadInfo threadInfo = GetConsumerThreadInfo(token);
			if (threadInfo == null)
			{
				throw new ArgumentException("Invalid consumer registration token passed in ConsumeFirstElement");
			}

			//find the index of the first available element
			long producerIndex = ProducerIndex;
			// Absolute index the consumer wants; zero or negative means the producer has not yet
			// gone far enough and this call waits.
			long consumerIndex = producerIndex - offsetToProducer; //Should only be used to test wait.

			if (consumerIndex <= 0)
			{
				LogVerbose(string.Format("ConsumeFirstElement (by thread '{0}'): checking availability of element at index {1} (producer index {2})", token.ThreadName, consumerIndex, ProducerIndex));
				threadInfo.RegistrationToken.ConsumerState = ConsumerState.Buffering;

				//Wait until a valid element is available at the given index
				while (consumerIndex < 0 || consumerIndex >= ProducerIndex)
				{
					LogVerbose(string.Format("ConsumeFirstElement (by thread '{0}'): element at index {1} not available (producer index {2}). Waiting", token.ThreadName, consumerIndex, ProducerIndex));
					int signaledEvent = threadInfo.WaitOnProducerEvent(); //WARNING: this assumes exclusive access to the event in the ConsumerThreadInfo (not shared with an other consumer or producer) and checking the index at reception.
					threadInfo.ResetProducerEvent();
					if (signaledEvent != 0)
					{
						LogWarning(string.Format("ConsumeFirstElement (by thread '{0}'): Wait interrupted for offset {1}.", token.ThreadName, offsetToProducer));
						return null;
					}

					consumerIndex = ProducerIndex - offsetToProducer;
					// Records the current distance, which stays negative while buffering.
					threadInfo.RegistrationToken.BufferingLevel = (int)consumerIndex;
					LogVerbose(string.Format("ConsumeFirstElement (by thread '{0}'): Wait ended. Updating index (absConsumerIndex: {1}, producer index: {2}, offsetToProducer: {3}).", token.ThreadName, consumerIndex, ProducerIndex, offsetToProducer));
				}

				LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): element at index {1} available. Waiting for condition", token.ThreadName, consumerIndex));


				T element;

				long testedIndex;

				// Every test is followed by a wait for the next produced element, so each failed
				// condition costs one production cycle.
				do
				{
					LogVerbose(string.Format("ConsumeFirstElement (by thread '{0}'): testing element at index {1}.", token.ThreadName, consumerIndex));
					testedIndex = consumerIndex;
					uint indexInBuffer = IndexInBuffer(consumerIndex);
					lock(m_elementInfoArray[indexInBuffer])
					{
						element = m_elementInfoArray[indexInBuffer].Element;
					}
						
					int signaledEvent = threadInfo.WaitOnProducerEvent();
					threadInfo.ResetProducerEvent();
					if (signaledEvent != 0)
					{
						LogWarning(string.Format("ConsumeFirstElement (by thread '{0}'): Wait interrupted for offset {1}.", token.ThreadName, offsetToProducer));
						return null;
					}
					// Recomputed after waiting so the next test uses the newest element at the
					// same offset.
					consumerIndex = ProducerIndex - offsetToProducer;
				} while ( !condition(element));

				threadInfo.RegistrationToken.ConsumerState = ConsumerState.Running;
				LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): Element found.", token.ThreadName));
				// The next acquisition starts at the successor of the element just tested.
				threadInfo.NextElementToAcquireIndex = testedIndex + 1;
				threadInfo.MaintainOriginalOffset = maintainOffset;
				threadInfo.OriginalOffset = offsetToProducer;
				return element;
			}

			long searchIndex;
			long minIndex = System.Math.Max(consumerIndex, 0);
			// Oldest absolute index still held in the ring, e.g. producer 105 and capacity 100
			// give 5.
			long smallestDelta = System.Math.Max(producerIndex - m_nbrOfElements, 0);
			//Not waiting on the element: search backward then forward
			//search from an initial guess, first backward, then forward
			searchIndex = minIndex;
			// Searches backward from the guess down to the oldest held element, skipping slots
			// never written, then forward up to the newest.
			for (; searchIndex >= smallestDelta; searchIndex--)
			{
				uint indexInBuffer = IndexInBuffer(searchIndex);
				ElementInfo<T> elementInfo = m_elementInfoArray[indexInBuffer];
				if (!elementInfo.IsValid)
				{
					continue;
				}

				if (condition(elementInfo.Element))
				{
					LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): Searching backward element found at {1}.", token.ThreadName, searchIndex));
					return ConsumeFirstElement(threadInfo, searchIndex, maintainOffset);
				}
			}

			searchIndex = minIndex;
			for (; searchIndex < producerIndex; searchIndex++)
			{
				uint indexInBuffer = IndexInBuffer(searchIndex);
				ElementInfo<T> elementInfo = m_elementInfoArray[indexInBuffer];
				if (!elementInfo.IsValid)
				{
					continue;
				}

				if (condition(elementInfo.Element))
				{
					LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): Searching forward element found at {1}.", token.ThreadName, searchIndex));
					return ConsumeFirstElement(threadInfo, searchIndex, maintainOffset);
				}
			}

			//No success!
			return null;
        }

		

		private T ConsumeFirstElement(ConsumerThreadInfo consumerThreadInfo, long absConsumerIndex, bool maintainOffset)
		{
			uint indexInBuffer = IndexInBuffer(absConsumerIndex);
			T element;
			lock(m_elementInfoArray[indexInBuffer])
			{
				element = m_elementInfoArray[indexInBuffer].Element;
			}
			
			//increment the index of the consumer thread
			consumerThreadInfo.NextElementToAcquireIndex = absConsumerIndex + 1;
			// Offset to the producer at the moment of the match, e.g. producer 50 and element 47
			// give 3.
			consumerThreadInfo.OriginalOffset = (uint)(ProducerIndex - absConsumerIndex);
			consumerThreadInfo.MaintainOriginalOffset = maintainOffset;
			return element;
		}

		private T ConsumeFirstElement(ConsumerThreadInfo consumerThreadInfo, ConsumerThreadInfo otherConsumerThreadInfo, long absConsumerIndex, bool maintainOffset, bool stayBehind)
		{
			uint indexInBuffer = IndexInBuffer(absConsumerIndex);
			T element;
			lock(m_elementInfoArray[indexInBuffer])
			{
				element = m_elementInfoArray[indexInBuffer].Element;
			}
			
			//increment the index of the consumer thread
			consumerThreadInfo.NextElementToAcquireIndex = absConsumerIndex + 1;
			consumerThreadInfo.MaintainOriginalOffset = maintainOffset;
			// Offset is measured from the other consumer's next index, not from its last acquired
			// element.
			consumerThreadInfo.OriginalOffset = (uint)(otherConsumerThreadInfo.NextElementToAcquireIndex - absConsumerIndex);
			if (stayBehind)
			{
				consumerThreadInfo.StayBehindOf = otherConsumerThreadInfo.RegistrationToken;
			}
			return element;
		}

		/// <summary>
		/// Consume the next frame after a buffer is consumed
		/// </summary>
		/// <param name="offsetToProducer">Offset of this element from the producer, possibly 0. You may specify a higher value if waitForElement is false (this indicates what you want avoid, e.g. if it has already been captured). The specified value is updated on return.</param>
		/// <param name="waitForElement">if true, the call is blocking until a suitable element is available, then returns the element. Otherwise, it uses always the best element available.</param>
		/// <param name="maintainOffset">Should subsuquent calls return elements using the most recent offset as given (typically used if the consuming thread e.g. has a slower execution rate the producer. .).</param>
		/// <returns>the element, if it is able to find one. NULL otherwise (e.g. no consumer thread or increasing offset value.)</returns>
		public T ConsumeFirstElement(ConsumerRegistrationToken token, ref uint offsetToProducer, bool waitForElement, bool maintainOffset)
		{
			ConsumerThreadInfo threadInfo = GetConsumerThreadInfo(token);
			if (threadInfo == null)
			{
				throw new ArgumentException("Invalid consumer registration token passed in ConsumeFirstElement");
			}

			LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): request with offset of {1} producer thread (producer index {2})", token.ThreadName, offsetToProducer, ProducerIndex));

			//ring buffer validation
			offsetToProducer = offsetToProducer <= 0 ? 1 : offsetToProducer;
			// Offsets as large as the capacity are cut to capacity - 2, keeping the target inside
			// the ring with one slot of margin.
			offsetToProducer = offsetToProducer >= m_nbrOfElements ? m_nbrOfElements - 2 : offsetToProducer;

			//stall avoidance
			if (!waitForElement)
			{
				// Without waiting, the offset is capped at the producer index so the target is
				// never negative; with no production yet the offset stays 1 and the loop below
				// waits for the first element.
				offsetToProducer = offsetToProducer >= ProducerIndex ? (uint)System.Math.Max(ProducerIndex, 1) : offsetToProducer;
			}

			//set offsets for subsequent calls to NextElement
			threadInfo.MaintainOriginalOffset = false;
			if (maintainOffset)
			{
				threadInfo.MaintainOriginalOffset = true;
				threadInfo.OriginalOffsetTo = null;
				threadInfo.OriginalOffset = offsetToProducer;
			}

			//find the index of the first available element
			long consumerIndex = ProducerIndex - offsetToProducer;
			LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): checking availability of element at index {1} (producer index {2})", token.ThreadName, consumerIndex, ProducerIndex));

			//Wait until an element is available at the given index
			while (consumerIndex < 0 || consumerIndex >= ProducerIndex)
			{
				threadInfo.RegistrationToken.ConsumerState = ConsumerState.Buffering;
				LogVerbose(string.Format("ConsumeFirstElement (by thread '{0}'): element at index {1} not available (producer index {2}). Waiting", token.ThreadName, consumerIndex, ProducerIndex));
				int signaledEvent = threadInfo.WaitOnProducerEvent(); //WARNING: this assumes exclusive access to the event in the ConsumerThreadInfo (not shared with an other consumer or producer) and checking the index at reception.
				threadInfo.ResetProducerEvent();
				if (signaledEvent != 0)
				{
					LogWarning(string.Format("ConsumeFirstElement (by thread '{0}'): Wait interrupted for offset {1}.", token.ThreadName, offsetToProducer));
					return null;
				}

				// Recomputed after each wake-up, so the target slides forward with the producer
				// and keeps the same offset.
				consumerIndex = ProducerIndex - offsetToProducer;
				threadInfo.RegistrationToken.BufferingLevel = (int)consumerIndex;
				LogVerbose(string.Format("ConsumeFirstElement (by thread '{0}'): Wait ended. Updating index (absConsumerIndex: {1}, producer index: {2}, offsetToProducer: {3}).", token.ThreadName, consumerIndex, ProducerIndex, offsetToProducer));
			}
			
				threadInfo.RegistrationToken.ConsumerState = ConsumerState.Running;
				LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): element at index {1} available", token.ThreadName, consumerIndex));
				uint indexInBuffer = IndexInBuffer(consumerIndex);
				T element;
				lock(m_elementInfoArray[indexInBuffer])
				{
					element = m_elementInfoArray[indexInBuffer].Element;
				}

				//increment the index of the consumer thread
				threadInfo.NextElementToAcquireIndex = consumerIndex + 1;
				return element;
		}

		/// <summary>
		/// Consume the next frame after a buffer is consumed, relatively to the last element acquired in an other consumer. Typically to synchronize audio and changing to video when the data rate differs.
		/// </summary>
		/// <param name="offsetToOtherConsumer">Offset of this element from the last element acquired by the other consumer, possibly 0. You may specify a higher value if waitForElement is false (this indicates what you want avoid, e.g. if it has already been captured). The specified value is updated on return.</param>
		public T ConsumeFirstElement(ConsumerRegistrationToken token, ref uint offsetToOtherConsumer, ConsumerRegistrationToken otherConsumerToken, bool waitForElement, bool maintainOffset, bool stayBehind)
		{
			ConsumerThreadInfo threadInfo = GetConsumerThreadInfo(token);
			if (threadInfo == null)
			{
				throw new ArgumentException("Invalid consumer registration token passed in ConsumeFirstElement");
			}

			ConsumerThreadInfo otherConsumerThreadInfo = GetConsumerThreadInfo(otherConsumerToken);
			if (otherConsumerThreadInfo == null)
			{
				throw new ArgumentException("Invalid other consumer registration token passed in ConsumeFirstElement");
			}

			LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): request offset of {1} to other consumer thread {2} (producer index {3})", token.ThreadName, offsetToOtherConsumer, otherConsumerToken.ThreadName, ProducerIndex));

			//find the index of the first available element
			long otherConsumerOriginIndex = otherConsumerThreadInfo.NextElementToAcquireIndex - 1; //the index it frobbed last or needs to acscquire next.

			//ring buffer validation
			offsetToOtherConsumer = offsetToOtherConsumer >= m_nbrOfElements ? m_nbrOfElements - 2 : offsetToOtherConsumer;

			//stall avoidance
			if (!waitForElement)
			{
				// Caps the offset so the target is not negative, measured from the other
				// consumer's last element.
				offsetToOtherConsumer = offsetToOtherConsumer >= otherConsumerOriginIndex ? (uint)System.Math.Max(otherConsumerOriginIndex, 0) : offsetToOtherConsumer;
			}

			//set offsets for subsequent calls to NextElement

			threadInfo.MaintainOriginalOffset = false;
			// Maintaining an offset takes precedence; stayBehind is only recorded when
			// maintainOffset is false.
			if (maintainOffset)
			{
				threadInfo.MaintainOriginalOffset = true;
				threadInfo.OriginalOffsetTo = otherConsumerThreadInfo.RegistrationToken;
				threadInfo.OriginalOffset = offsetToOtherConsumer;
			}
			else if (stayBehind)
			{
				threadInfo.StayBehindOf = otherConsumerThreadInfo.RegistrationToken;
			}

			long consumerIndex = otherConsumerOriginIndex - offsetToOtherConsumer;
			LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): checking availability of element at index {1}", token.ThreadName, consumerIndex));

			//Wait until an element is available at the given index
			while (consumerIndex < 0 || consumerIndex >= ProducerIndex)
			{
				LogVerbose(string.Format("ConsumeFirstElement (by thread '{0}'): element at index {1} not available. Waiting", token.ThreadName, consumerIndex));
				int signaledEvent = threadInfo.WaitOnProducerEvent(); //WARNING: this assumes exclusive access to the event in the ConsumerThreadInfo (not shared with an other consumer or producer) and checking the index at reception.
				threadInfo.ResetProducerEvent();
				if (signaledEvent != 0)
				{
					LogWarning(string.Format("ConsumeFirstElement (by thread '{0}'): Wait interrupted for offset {1}.", token.ThreadName, offsetToOtherConsumer));
					return null;
				}

				// The other consumer may have advanced while this thread waited, so its position
				// is read again.
				otherConsumerOriginIndex = otherConsumerThreadInfo.NextElementToAcquireIndex - 1;
				consumerIndex = otherConsumerOriginIndex - offsetToOtherConsumer;
				threadInfo.RegistrationToken.BufferingLevel = (int)consumerIndex;
			}

			threadInfo.RegistrationToken.ConsumerState = ConsumerState.Running;
			LogInfo(string.Format("ConsumeFirstElement (by thread '{0}'): element at index {1} available", token.ThreadName, consumerIndex));
			uint indexInBuffer = IndexInBuffer(consumerIndex);
			T element;
			lock(m_elementInfoArray[indexInBuffer])
			{
				element = m_elementInfoArray[indexInBuffer].Element;
			}

			//increment the index of the consumer thread
			threadInfo.NextElementToAcquireIndex = consumerIndex + 1;
			return element;
		}


		/// <summary>
		/// Consume the next frame after a buffer is consumed. Must have been called in ConsumeFirstElement before, which updates internal variables.
		/// </summary>
		public T ConsumeNextElement(ConsumerRegistrationToken token)
		{
			ConsumerThreadInfo consumerThreadInfo = GetConsumerThreadInfo(token);
			if (consumerThreadInfo == null)
			{
				throw new ArgumentException("Invalid consumer registration token passed in TryAcquireFirstElement");
			}

			long absConsumerIndex = consumerThreadInfo.NextElementToAcquireIndex;

			LogVerbose(string.Format("ConsumeNextElement (by thread {0}): request consumer index: {1}, producer index {2}", token.ThreadName, absConsumerIndex, ProducerIndex));

			//Wait until a valid element is available at the given index
			//code duplication, to avoid to test these conditions twice...
			ConsumerThreadInfo otherConsumerThreadInfo = null;
			Func<bool> waitCondition;
			if (!consumerThreadInfo.MaintainOriginalOffset)
			{
				if (consumerThreadInfo.StayBehindOf == null)
				{
					waitCondition = () => absConsumerIndex >= ProducerIndex;
				}
				else
				{
					otherConsumerThreadInfo = GetConsumerThreadInfo(consumerThreadInfo.StayBehindOf);
					// Staying behind waits until this index is before the other consumer's last
					// acquired element, as well as already produced; a released other consumer no
					// longer holds it back.
					waitCondition = () => absConsumerIndex >= ProducerIndex ||
						(otherConsumerThreadInfo != null && !(absConsumerIndex < otherConsumerThreadInfo.NextElementToAcquireIndex - 1));
				}
			}
			else
			{
				if (consumerThreadInfo.OriginalOffsetTo == null)
				{
					// Maintaining an offset to the producer waits until the producer is at least
					// OriginalOffset past this index, e.g. offset 3 and index 10 wait until the
					// producer index exceeds 13.
					waitCondition = () => absConsumerIndex >= ProducerIndex - consumerThreadInfo.OriginalOffset;
				}
				else
				{
					otherConsumerThreadInfo = GetConsumerThreadInfo(consumerThreadInfo.OriginalOffsetTo);
					// With an offset to another consumer, this index must be more than
					// OriginalOffset behind that consumer's last acquired element; a released other
					// consumer no longer holds it back.
					waitCondition = () => absConsumerIndex >= ProducerIndex ||
						(otherConsumerThreadInfo != null && !(absConsumerIndex < otherConsumerThreadInfo.NextElementToAcquireIndex - 1 - consumerThreadInfo.OriginalOffset));
				}
			}

			while (waitCondition())
			{
				LogVerbose(string.Format("ConsumeNextElement (by thread '{0}'): element at index {1} not available. Waiting", token.ThreadName, absConsumerIndex));
				int signaledEvent = consumerThreadInfo.WaitOnProducerEvent(); //WARNING: this assumes exclusive access to the event in the ConsumerThreadInfo (not shared with an other consumer or producer) and checking the index at reception.
				consumerThreadInfo.ResetProducerEvent();
				if (signaledEvent != 0)
				{
					LogWarning(string.Format("ConsumeNextElement (by thread '{0}'): Wait interrupted.", token.ThreadName));
					return null;
				}
			}
			
			token.ConsumerState = ConsumerState.Running;
			LogVerbose(string.Format("ConsumeNextElement (by thread '{0}'): element at index {1} available", token.ThreadName, absConsumerIndex));
			uint indexInBuffer = IndexInBuffer(absConsumerIndex);
			T element;
			lock(m_elementInfoArray[indexInBuffer])
			{
				element = m_elementInfoArray[indexInBuffer].Element;
			}

			//the next attempt will attempt to retrieve the next element
			consumerThreadInfo.NextElementToAcquireIndex++;
			return element;
		}
		
        /// <summary>
		/// Produce the next element. Warn about the consumers that lag too far.
		/// </summary>
		public void ProduceNextElement(T element)
		{
			lock(m_consumerThreadInfoList)
			{
				foreach(ConsumerThreadInfo ti in m_consumerThreadInfoList)
				{
					long tiAbsIndex = ti.NextElementToAcquireIndex;
					// Only logs; the element is still written and the lagging consumer is not
					// moved.
					if (ProducerIndex - tiAbsIndex > m_nbrOfElements)
					{
						LogWarning(string.Format("ProduceNextElement: OVERFLOW for thread {0} (Prod: {1}, Cons.: {2}, Length: {3}", ti.RegistrationToken.ThreadName, ProducerIndex, tiAbsIndex, m_nbrOfElements));
					}
				}
			}

			long absIndex = ProducerIndex;
			uint index = IndexInBuffer(absIndex);

			LogVerbose(string.Format("ProduceNextElement: Pushing to index {0}", absIndex));
			lock(m_elementInfoArray[index])
			{
				// The setter marks the slot valid; the slot is locked so readers do not see it
				// half updated.
				m_elementInfoArray[index].Element = element;
				m_elementInfoArray[index].ProductionIndex = absIndex;
			}
			
			// Runs after the slot is written, so a consumer woken by the new index finds the
			// element already stored.
			IncrementProducerIndex();
		}

		void IncrementProducerIndex()
		{
			// Incremented before signaling, so woken consumers see the new index.
			Interlocked.Increment(ref m_producerIndex);

			SignalProducerEvent();
			this.RaisePropertyChanged("ProducerIndex");
		}

		void SignalProducerEvent()
		{
			// Wakes every registered consumer; each one checks its own condition again.
			lock(m_consumerThreadInfoList)
			{
				foreach(ConsumerThreadInfo ti in m_consumerThreadInfoList)
				{
					ti.SignalProducerEvent();
				}
			}
		}



		ConsumerThreadInfo GetConsumerThreadInfo(ConsumerRegistrationToken token)
		{
			lock (m_consumerThreadInfoList)
			{
				// Matched by token reference; an unregistered token gives null and the public
				// methods throw.
				return m_consumerThreadInfoList.Find(x => x.RegistrationToken == token);
			}
		}
		 
		
		uint IndexInBuffer(long absIndex)
		{
			// Assumes a non-negative index; a negative one would give a negative remainder that
			// the cast turns into an out-of-range slot.
			return (uint)(absIndex % m_nbrOfElements);
		}

        #endregion

        #region Member variables

		object m_access = new object();
		uint m_nbrOfElements;
		ElementInfo<T>[] m_elementInfoArray;

		List<ConsumerThreadInfo> m_consumerThreadInfoList;

		/// <summary>
		/// absolute index of the next frame that will be produced
		/// </summary>
		long m_producerIndex;

        #endregion

		#region Logging
		
		protected void LogError(string msg, Exception exception)
		{
			Logger.LogError(msg);
			Logger.LogError(exception.Message);
		}

		protected void LogError(string msg)
		{
			Logger.LogError(msg);
		}

		protected void LogError(Exception ex)
		{
			Logger.LogError(ex.Message);
		}

		protected void LogWarning(string msg)
		{
			Logger.LogWarning(msg);
		}

		protected void LogInfo(string msg)
		{
			Logger.LogInfo(msg);
		}

		protected void LogVerbose(string msg)
		{
			Logger.Log(msg);
		}
		#endregion
	}
}
