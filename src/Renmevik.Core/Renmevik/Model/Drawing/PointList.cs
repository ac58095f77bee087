/*
 * List of point data whose DeepCopyTo empties a target and fills it with clones of each point,
 * plus a read-only wrapper over a PointList that shows its current contents.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Renmevik.Model.Data;
using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
	public class PointList : List<IData<Vector2>>
	{
		public void DeepCopyTo(PointList pointList)
		{
			pointList.Clear();

            foreach(IData<Vector2> point in this)
            {
                IData<Vector2> copyPoint = (IData<Vector2>)point.Clone();
				pointList.Add(copyPoint);
			}
		}
	}		

	public class ReadOnlyPointList : ReadOnlyCollection<IData<Vector2>>
	{
		public ReadOnlyPointList(PointList pointList) : base(pointList)
        {
		}
	}
}
