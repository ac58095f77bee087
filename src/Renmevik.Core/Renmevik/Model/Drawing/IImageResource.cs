/*
 * Declares a cloneable image resource with read-only Id and Url.
 */
using System;

namespace Renmevik.Model.Drawing
{
	public interface IImageResource : ICloneable
	{
		string Id {get;}
		string Url {get;}
	}
}
