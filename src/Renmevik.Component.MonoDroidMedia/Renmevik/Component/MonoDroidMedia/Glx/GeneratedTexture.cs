/*
 * Builds two fixed 64×64 test images in memory and turns either one into a GL texture on request.
 * Both pixel buffers are generated once, when the class is first used. createTestTexture then
 * passes the selected buffer to GlUtil.createImageTexture. Each pixel takes four bytes in R, G, B,
 * A order, with the color channels already multiplied by alpha.
 */
using Java.Nio;
using Android.Opengl;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	public class GeneratedTexture
	{
		public enum Image { COARSE, FINE };

		static uint BLACK = 0x00000000;
		static uint RED = 0x000000FF;
		static uint GREEN = 0x0000FF00;
		static uint BLUE = 0x00FF0000;
		static uint MAGENTA = RED | BLUE;
		static uint YELLOW = RED | GREEN;
		static uint CYAN = GREEN | BLUE;
		static uint WHITE = RED | GREEN | BLUE;
		static uint OPAQUE = 0xff000000;
		static uint HALF = 0x80000000;
		static uint LOW = 0x40000000;
		static uint TRANSP = 0x00000000;

		/// <summary>
		/// Colors for the coarse image's 4×4 cells, in row-major order. Red is in the low byte,
		/// blue in bits 16–23 and alpha in the top byte.
		/// </summary>
		static uint[] GRID = {
						OPAQUE | RED,          OPAQUE | YELLOW,    OPAQUE | GREEN,     OPAQUE | MAGENTA,
						OPAQUE | WHITE,        LOW | RED,          LOW | GREEN,        OPAQUE | YELLOW,
						OPAQUE | MAGENTA,      TRANSP | GREEN,     HALF | RED,         OPAQUE | BLACK,
						OPAQUE | CYAN,         OPAQUE | MAGENTA,   OPAQUE | CYAN,      OPAQUE | BLUE
					};


		const int TEX_SIZE = 64;

		static readonly int FORMAT = GLES20.GlRgba;
		const int BYTES_PER_PIXEL = 4;

		/// <summary>
		/// Both buffers are filled during static initialization and shared by every
		/// createTestTexture call.
		/// </summary>
		static ByteBuffer sCoarseImageData = generateCoarseData();
		static ByteBuffer sFineImageData = generateFineData();

		public static int createTestTexture(Image which)
		{
			ByteBuffer data;
			switch (which)
			{
				case Image.COARSE:
					data = sCoarseImageData;
					break;
				case Image.FINE:
					data = sFineImageData;
					break;
				default:
					throw new Java.Lang.RuntimeException("unknown image");
			}
			return GlUtil.createImageTexture(data, TEX_SIZE, TEX_SIZE, FORMAT);
		}



		
		private static ByteBuffer generateCoarseData()
		{
			byte[] buf = new byte[TEX_SIZE * TEX_SIZE * BYTES_PER_PIXEL];
			int cellSize = TEX_SIZE / 4;

			for (int i = 0; i < buf.Length; i += BYTES_PER_PIXEL)
			{
				// Worked example: at pixel index 1320 (i = 5280), row 20 and column 40 fall in
				// cell row 1 and cell column 2, so the pixel uses cell 6, LOW | GREEN.
				int rowNum = (i / BYTES_PER_PIXEL) / TEX_SIZE;
				int colNum = (i / BYTES_PER_PIXEL) % TEX_SIZE;
				int cellRow = rowNum / cellSize;
				int cellCol = colNum / cellSize;
				int cell = cellRow * 4 + cellCol;

				uint color = GRID[cell];

				// The first and last pixels of the buffer are forced to opaque white, whatever
				// their cell color is.
				if (i == 0)             color = OPAQUE | WHITE;
				if (i == buf.Length - BYTES_PER_PIXEL) color = OPAQUE | WHITE;

				uint r = color & 0xff;
				uint g = (color >> 8) & 0xff;
				uint b = (color >> 16) & 0xff;
				uint a = (color >> 24) & 0xff;

				// Premultiplies by alpha. For LOW | RED, a = 0x40 = 64, so fa is about 0.251 and
				// the red byte becomes 64.
				float fa = (float)a / 0xff;
				buf[i] = (byte)(((float)r) * fa);
				buf[i + 1] = (byte)((float)g * fa);
				buf[i + 2] = (byte)((float)b * fa);
				buf[i + 3] = (byte)a;
			}

			ByteBuffer bb = ByteBuffer.AllocateDirect(buf.Length);
			bb.Put(buf);
			// Put advances the buffer position, so it is rewound to 0 so that later readers start
			// at the first pixel.
			bb.Position(0);
			return bb;
		}

		
		private static ByteBuffer generateFineData()
		{
			byte[] buf = new byte[TEX_SIZE * TEX_SIZE * BYTES_PER_PIXEL];

			// Fills the four 32×32 quadrants with checkerboards of 1-, 2-, 4- and 8-pixel squares.
			// Rows 0–31 hold red/blue on the left and white/black on the right. Rows 32–63 hold
			// blue/green on the left and red/green on the right.
			checkerPattern(buf, 0, 0, TEX_SIZE / 2, TEX_SIZE / 2, OPAQUE | RED, OPAQUE | BLUE, 1);
			checkerPattern(buf, TEX_SIZE / 2, TEX_SIZE / 2, TEX_SIZE, TEX_SIZE, OPAQUE | RED, OPAQUE | GREEN, 2);
			checkerPattern(buf, 0, TEX_SIZE / 2, TEX_SIZE / 2, TEX_SIZE, OPAQUE | BLUE, OPAQUE | GREEN, 4);
			checkerPattern(buf, TEX_SIZE / 2, 0, TEX_SIZE, TEX_SIZE / 2, OPAQUE | WHITE, OPAQUE | BLACK, 8);

			ByteBuffer bb = ByteBuffer.AllocateDirect(buf.Length);
			bb.Put(buf);
			bb.Position(0);
			return bb;
		}


		
		private static void checkerPattern(byte[] buf, int left, int top, int right, int bottom, uint color1, uint color2, int bit)
		{
			for (int row = top; row < bottom; row++)
			{
				int rowOff = row * TEX_SIZE * BYTES_PER_PIXEL;
				for (int col = left; col < right; col++)
				{
					int i = rowOff + col * BYTES_PER_PIXEL;
					// For a power-of-two bit, the color flips each time row or column crosses a
					// multiple of bit. With bit 2, columns 0–1 and 2–3 differ.
					uint color = ((row & bit) ^ (col & bit)) == 0 ? color1 : color2;

					uint r = color & 0xff;
					uint g = (color >> 8) & 0xff;
					uint b = (color >> 16) & 0xff;
					uint a = (color >> 24) & 0xff;

					float fa = (float)a / 0xff;
					buf[i] = (byte)(((float)r) * fa);
					buf[i + 1] = (byte)((float)g * fa);
					buf[i + 2] = (byte)((float)b * fa);
					buf[i + 3] = (byte)a;
				}
			}
		}
	}
}
