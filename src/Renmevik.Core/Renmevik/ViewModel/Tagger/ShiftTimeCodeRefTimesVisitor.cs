/*
 * Shifts the reference time of each time-code text node it visits by a fixed delta and refreshes
 * that node's text stroke; a result within 0.01 seconds of zero, converted to reference time, is
 * snapped to exactly zero before the refresh.
 */
using System;

using Renmevik.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.Data;
using Renmevik.Math;

namespace Renmevik.ViewModel.Tagger
{
	internal class ShiftTimeCodeRefTimesVisitor : GroupVisitor, IVisitor<ITextNode>
	{
		private long m_deltaTime;
		
		public ShiftTimeCodeRefTimesVisitor(long deltaTime)
		{
			m_deltaTime = deltaTime;
		}
				
		#region IVisitor<ITextNode> Members

		public void Visit(ITextNode textNode)
		{
			if (textNode.Text is TimeCodeData)
			{
				var timeCodeData = textNode.Text as TimeCodeData;
				timeCodeData.RefTime += m_deltaTime;
				
				//hack to correct double precision 
				if(System.Math.Abs (timeCodeData.RefTime) < TimeConversion.SecondsToReferenceTime(0.01))
					timeCodeData.RefTime = 0;
					
				TimeCodeDrawingTool.UpdateTimeCodeTextStroke(textNode, timeCodeData.RefTime);
			}
		}

		#endregion
	}
}
