/*
 * Replaces time-dependent property data in visited drawing nodes with constants sampled at one
 * fixed time. The base visitor calls the typed VisitData overloads and, as the text-node check
 * shows, stores what they return. Null and constant data pass through unchanged. Expression data
 * is kept unless evaluation was requested, and time-code strings are always kept.
 */
using Renmevik.Model.Drawing;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Common;

namespace Renmevik.ViewModel.Tagger
{
	public class EvaluateDataVisitor : PropertyUpdateVisitor
	{
		#region Constructor(s)

		private DataTime m_time;
		private bool m_evaluateExpressionData;

		public EvaluateDataVisitor(DataTime time, bool evaluateExpressionData)
		{
			m_time = time;
			m_evaluateExpressionData = evaluateExpressionData;
		}

		#endregion

		#region IVisitor<ITextNode> Members

		public override void Visit(ITextNode textNode)
		{
			// The resolved flag is set only when this pass turns non-constant text into a constant
			// string; text that was already constant, or that stays non-constant such as a time
			// code, leaves the flags unchanged.
			bool hadStringConstData = textNode.Text is StringConstData;
			base.Visit(textNode);
			bool hasStringConstData = textNode.Text is StringConstData;
			if (!hadStringConstData & hasStringConstData)
				textNode.SetFlags(NodeFlags.TextNodeContentResolved);
		}

		#endregion
		
		#region PropertyUpdateVisitor Members

		protected override IData<double> VisitData (IData<double> data)
		{
			if (data == null)
				return null;
				
			if (data is DoubleConstData)
				return data;
			
			if (data is DoubleExpressionData && !m_evaluateExpressionData)
				return data;
			
			// Any other double data is sampled once at m_time and wrapped as a constant.
			return new DoubleConstData(data.GetValue(m_time));
		}

		protected override IData<string> VisitData (IData<string> data)
		{
			if (data == null)
				return null;
			
			if (data is StringConstData)
				return data;

			// Time-code text is kept as it is, even when expression evaluation is requested.
			if (data is TimeCodeData)
				return data;

			return new StringConstData(data.GetValue(m_time));
		}

		protected override IData<Vector2> VisitData (IData<Vector2> data)
		{
			if (data == null)
				return null;
			
			if (data is Vector2ConstData)
				return data;
			
			if (data is Vector2ExpressionXYData && !m_evaluateExpressionData)
				return data;
			
			return new Vector2ConstData(data.GetValue(m_time));
		}

		protected override IData<Rect2> VisitData (IData<Rect2> data)
		{
			if (data == null)
				return null;
			
			if (data is Rect2ConstData)
				return data;
			
			// Rectangle data has no expression exception: any data that is not constant is
			// sampled.
			return new Rect2ConstData(data.GetValue(m_time));
		}

		#endregion
	}
}
