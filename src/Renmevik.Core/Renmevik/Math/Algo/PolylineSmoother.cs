/*
 * Three independent operations on 2D point lists: a moving-average smoother, a filter that drops
 * points lying too close to the last kept point, and a subdivider that inserts evenly spaced
 * points into long segments. Each method clears its output list and then fills it from the input,
 * so passing the same list as both input and output would empty it before it is read. The methods
 * share no state and can be called in any order or chained.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Renmevik.Math.Algo
{
	public class PolylineSmoother
	{
		public PolylineSmoother()
		{
		}

		public void Smooth( List<Vector2> input, List<Vector2> output, bool keepEndPoints)
		{
			output.Clear();
			int n = input.Count;

			for (int i = 0; i < n; i++)
			{
				double sum = 0.0;
				// The window spans up to five points (i-2 to i+2), clamped at the ends, so point 0
				// averages only indices 0, 1 and 2.
				int pointsBothSides = 2;
				int leftInd = System.Math.Max(i - pointsBothSides, 0);
				int rightInd = System.Math.Min(i + pointsBothSides, n-1);
				Vector2 v = new Vector2(0.0, 0.0);

				for (int j = leftInd; j <= rightInd; j++)
				{
					sum ++;
					v = v + input[j];
				}

				// sum counts the points actually in the window and is at least 1, because leftInd
				// <= i <= rightInd.
				Vector2 sv = v * (1.0 / sum);

				output.Add(sv);
			}

			// Averaging pulls the ends inward; this puts back the exact first and last input
			// points.
			if (keepEndPoints && n > 0)
			{
				output[0] = input[0];
				output[n - 1] = input[n - 1];
			}
		}

		public void ApplyMinSegmentLengthConstraint(List<Vector2> input, List<Vector2> output, double minSegmentLength)
		{
			output.Clear();
			int n = input.Count;

			if (n == 0)
				return;

			Vector2 lastAccepted = input[0];
			output.Add(lastAccepted);

			// The last point is left out of the loop and handled afterwards, so it always ends up
			// last in the output.
			for (int i = 1; i < n - 1; i++)
			{
				Vector2 v = input[i];
				Vector2 delta = v - lastAccepted;

				if (delta.Length() >= minSegmentLength)
				{
					output.Add(v);
					lastAccepted = v;
				}
			}

			Vector2 end = input[n - 1];
			Vector2 delta2 = end - lastAccepted;

			// If the end is too close, it overwrites the last accepted point, which may be
			// input[0]. Example with minimum 1: (0,0),(0.3,0),(0.5,0) gives only (0.5,0). With a
			// single input point, a minimum above zero leaves that point alone in the output,
			// while a minimum of zero or less adds it a second time.
			if (delta2.Length() >= minSegmentLength)
				output.Add(end);
			else
				output[output.Count - 1] = end;	// We wish that end is the last point in the output list.
		}

		public void ApplyMaxSegmentLengthConstraint(List<Vector2> input, List<Vector2> output, double maxSegmentLength)
		{
			output.Clear();
			int n = input.Count;

			if (n == 0)
				return;

			// Add as is if no constraint
			if (maxSegmentLength <= 0.0)	
				maxSegmentLength = double.MaxValue;

			// We can assume leftmost insertion point not on the border
			Vector2 lastAccepted = input[0];
			output.Add(lastAccepted);

			for (int i = 1; i < n; i++)
			{
				Vector2 v = input[i];
				Vector2 delta = v - lastAccepted;

				double d = delta.Length();
				
				// The (i - 1) segment length hasn't satisfied the constraint 
				if (d > maxSegmentLength)
				{
					// count intermediate points split the segment into count+1 equal pieces, each
					// shorter than the maximum. Example: d=2.5 and max=1 give count=2 and three
					// pieces of about 0.83.
					int count = (int) System.Math.Floor(d / maxSegmentLength);
					Vector2 unit = (v - lastAccepted) * (1.0 / (1.0 + count));

					for (int j = 0; j < count; j++)
					{
						Vector2 intermediate = lastAccepted + unit * (1.0 + j);
						output.Add(intermediate);
					}
				}

				// Original points are always kept, so the input is a subsequence of the output.
				output.Add(v);	// we know it tests Length() for the next iteration. 
				lastAccepted = v;
			}
		}
	}
}
