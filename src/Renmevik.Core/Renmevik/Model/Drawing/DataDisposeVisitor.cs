/*
 * Disposes a data value and, depth-first, all of its input data, calling Dispose only on values
 * that implement IDisposable.
 */
using System;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public class DataDisposeVisitor : DataPropertyVisitorBase
	{
		protected override void VisitDataProtected(IData data)
		{
			IDisposable disposableData = data as IDisposable;
			if (disposableData != null)
			{
				disposableData.Dispose();
			}
		}

		public static void DisposeData(IData data)
		{
			if (data == null)
			{
				return;
			}
			// Each call gets its own visitor; VisitData passes a value's inputs to the hook before
			// the value itself.
			DataDisposeVisitor ddv = new DataDisposeVisitor();
			ddv.VisitData(data);
		}
	}
}
