using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Reads the colours of brushes at a given time. A brush has colour slots: a solid brush one,
	/// a dash brush two (dash and gap). A missing brush has none and reads as transparent.
	/// </summary>
	public static class ColorHelper
	{
		public static int GetColorSlotCount(IBrush brush)
		{
			if (brush is SolidColorBrush)
				return 1;
			if (brush is DashColorBrush)
				return 2;
			return 0;
		}

		public static ColorDouble GetColorDouble(IBrush brush, DataTime time)
		{
			return GetColorDouble(brush, 0, time);
		}

		public static ColorDouble GetColorDouble(IBrush brush, int colorSlotIndex, DataTime time)
		{
			Color color = GetColor(brush, colorSlotIndex);
			if (color == null)
				return new ColorDouble(0, 0, 0, 0);
			return GetColorDouble(color, time);
		}

		public static ColorDouble GetColorDouble(Color color)
		{
			return GetColorDouble(color, DataTime.Zero);
		}

		public static ColorByte GetColorByte(IBrush brush, DataTime time)
		{
			return GetColorByte(GetColorDouble(brush, time));
		}

		public static ColorByte GetColorByte(IBrush brush, int colorSlotIndex, DataTime time)
		{
			return GetColorByte(GetColorDouble(brush, colorSlotIndex, time));
		}

		/// <summary>
		/// Multiplying by 255.99999 maps 1.0 to 255 and splits 0 to 1 into even byte steps.
		/// </summary>
		public static ColorByte GetColorByte(ColorDouble c)
		{
			return new ColorByte((byte)(c.R * 255.99999), (byte)(c.G * 255.99999),
				(byte)(c.B * 255.99999), (byte)(c.A * 255.99999));
		}

		public static SolidColorBrush GetSolidColorBrush(ColorDouble c)
		{
			return new SolidColorBrush(new Color(c.R, c.G, c.B, c.A));
		}

		/// <summary>
		/// True for a solid brush with an animated channel, whose colour must be read at each time.
		/// </summary>
		public static bool IsDynamicSolidColorBrush(IBrush brush)
		{
			SolidColorBrush solidColorBrush = brush as SolidColorBrush;
			if (solidColorBrush == null || solidColorBrush.Color == null)
				return false;
			Color color = solidColorBrush.Color;
			return !(color.R is ConstData<double>) || !(color.G is ConstData<double>)
				|| !(color.B is ConstData<double>) || !(color.A is ConstData<double>);
		}

		/// <summary>
		/// True when the fill paints anything at this time: it has a brush that is not fully
		/// transparent.
		/// </summary>
		public static bool HasColor(FillAttribute fillAttribute, DataTime time)
		{
			if (fillAttribute == null || GetColorSlotCount(fillAttribute.FillBrush) == 0)
				return false;
			return GetColorDouble(fillAttribute.FillBrush, time).A > 0;
		}

		private static Color GetColor(IBrush brush, int colorSlotIndex)
		{
			if (brush is SolidColorBrush && colorSlotIndex == 0)
				return ((SolidColorBrush)brush).Color;
			DashColorBrush dashColorBrush = brush as DashColorBrush;
			if (dashColorBrush != null && colorSlotIndex == 0)
				return dashColorBrush.Color0;
			if (dashColorBrush != null && colorSlotIndex == 1)
				return dashColorBrush.Color1;
			return null;
		}

		private static ColorDouble GetColorDouble(Color color, DataTime time)
		{
			return new ColorDouble(color.R.GetValue(time), color.G.GetValue(time),
				color.B.GetValue(time), color.A.GetValue(time));
		}
	}
}
