using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Renmevik.Common;
using Renmevik.Component.MonoDroidMedia.Classic;
using Renmevik.Math;
using static Android.Opengl.GLES20;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	public class GlFontManager : DisposableObject
	{
		/// <summary>
		/// Guards the queue of missing chars between callers and the atlas thread.
		/// </summary>
		object m_queueSyncObject = new object();
		/// <summary>
		/// Held by the atlas thread while drawing into bitmaps; the GL thread only tries it, so
		/// uploads never see a half drawn atlas.
		/// </summary>
		object m_renderSyncObject = new object();
		Thread m_atlasThread;
		AutoResetEvent m_exitRequestedEvent = new AutoResetEvent(false);
		AutoResetEvent m_charsRequestedEvent = new AutoResetEvent(false);

		/// <summary>
		/// Keyed by Unicode code point; a char is added once and stays in the map whatever its
		/// atlas state.
		/// </summary>
		Dictionary<int, CharDescriptor> m_charDescriptorMap;
		/// <summary>
		/// List of glyph descriptors that miss in the Atlas, they will be processed in batch by a thread.
		/// </summary>
		List<CharDescriptor> m_missingCharDescriptors;
		List<GlFontAtlas> m_fontAtlases;
		int m_maxRetryCount;
		int m_retryCount;

		public GlFontManager()
		{
			m_charDescriptorMap = new Dictionary<int, CharDescriptor>();
			m_missingCharDescriptors = new List<CharDescriptor>();
			m_fontAtlases = new List<GlFontAtlas>();
		}

		protected override void DisposeDerived()
		{
			for (var i = 0; i < m_fontAtlases.Count; i++)
				m_fontAtlases[i].Dispose();
		}

		public void ReleaseGlObjects()
		{
			for (var i = 0; i < m_fontAtlases.Count; i++)
			{
				m_fontAtlases[i].ReleaseGlObjects();
			}
			foreach (var kvp in m_charDescriptorMap)
			{
				// Negative texture ids make RequestCharDescriptors treat printable chars as not
				// ready until textures are uploaded again.
				kvp.Value.TextureId = -1;
			}
		}

		public void StartAtlasThread()
		{
			// When both a device canvas and a flattening canvas want to start a thread, we must accept only one.
			// This is not catastrophic because the secondary canvas will discover the newly created Text Atlas too.

			if (m_atlasThread != null)
			{
				// The existing thread is not yet finished, try again in 10ms
				ExtendedDispatcher.Dispatcher.TimedInvoke(10, StartAtlasThread);
				// These counters only record how many retries were needed; the count resets when
				// the thread is stopped.
				++m_retryCount;
				m_maxRetryCount = System.Math.Max(m_retryCount, m_maxRetryCount);
				return;
			}

			m_atlasThread = new Thread(DoAtlasLoop);
			m_atlasThread.Name = "FontManager";
			m_atlasThread.Start();
		}

		public void StopAtlasThread()
		{
			m_retryCount = 0;
			m_exitRequestedEvent.Set();
		}

		void DoAtlasLoop()
		{
			// The first Alpha8 atlas is created on the atlas thread itself, before any request is
			// handled.
			CreateFontAtlas(FontAtlasType.Alpha8);

			var handleEvents = new WaitHandle[] { m_charsRequestedEvent, m_exitRequestedEvent };
			while (true)
			{
				int index = WaitHandle.WaitAny(handleEvents);
				if (index == 1)
				{
					// Exit event is set
					break;
				}
				if (index == 0)
				{
					// Chars Requested event is set
					// Only take a very short time to queue the mission,
					// Then, do some heavy drawing without hesitation.
					var courseList = new List<CharDescriptor>();

					lock (m_queueSyncObject)
					{
						// The queue is copied and cleared under the short lock so requesters are
						// not blocked during drawing.
						courseList.AddRange(m_missingCharDescriptors);
						m_missingCharDescriptors.Clear();
					}

					lock (m_renderSyncObject)
					{
						AddAndDrawMissingCharsToBitmap(0, courseList);
					}
				}
			}
			m_atlasThread = null;
		}

		public void UpdateTextures(List<int> atlasTextureIds)
		{
			var lockTaken = false;
			try
			{
				// Don't block with a lock
				Monitor.TryEnter(m_renderSyncObject, ref lockTaken);
				if (!lockTaken)
					return;

				for (var i = 0; i < m_fontAtlases.Count; i++)
				{
					var atlas = m_fontAtlases[i];
					atlas.UpdateTexture();
					atlasTextureIds.Add(atlas.TextureId);
				}
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(m_renderSyncObject);
			}
		}

		public bool RequestCharDescriptors(string text, bool measureOnly, List<CharDescriptor> destList)
		{
			var ret = false;
			var trigger = false;
			lock (m_queueSyncObject)
			{
				// Queue check and lookup share one lock so a char added here cannot miss the
				// following wake up.
				ret = RequestCharDescriptorsPrivate(text, measureOnly, destList);
				if (m_missingCharDescriptors.Count > 0)
					trigger = true;
			}
			if (trigger)
				m_charsRequestedEvent.Set();

			return ret;
		}

		/// <summary>
		/// Used by the rendering thread (UI Thread) to request some animated texture text.
		/// Chars descriptors come either from the direct cache (from a previous Atlas) or from the current Atlas.
		/// If glyphs are missing in the current Atlas, they are pushed into a queue.
		/// </summary>
		bool RequestCharDescriptorsPrivate(string text, bool measureOnly, List<CharDescriptor> destList)
		{
			var ret = true;

			var charLength = 1;
			for (var i = 0; i < text.Length; i += charLength)
			{
				var character = char.ConvertToUtf32(text, i);
				// Surrogate pairs step two code units so a code point outside the BMP becomes one
				// descriptor.
				charLength = char.IsSurrogatePair(text, i) ? 2 : 1;
				var displayString = text.Substring(i, charLength);

				// Retrieve an existing descriptor or create a new one.

				CharDescriptor desc;
				if (!m_charDescriptorMap.TryGetValue(character, out desc))
				{
					// We are going to draw a new char
					desc = new CharDescriptor { Codepoint = character, Char = displayString, CharLength = charLength };
					// The descriptor is cached before drawing, so later requests for the same char
					// find it and wait for its texture instead of queueing it again.
					m_charDescriptorMap.Add(desc.Codepoint, desc);

					if (desc.IsPrintable)
					{
						m_missingCharDescriptors.Add(desc);
						// A false result means at least one printable glyph is not yet available
						// and the text should be requested again later.
						ret = false;
					}
					else
					{
						// We don't even have to measure nor find this char in an atlas for non printable chars
						desc.BitmapRect = new Rect2(0, 0, 0, 0);
						desc.LayoutBitmapRect = new Rect2(0, 0, 0, 0);
						desc.UVRect = new Rect2(0, 0, 0, 0);

						// Newlines are kept in the list of chars descriptors to know the text layout.
						if (desc.IsNewline)
						{
							destList.Add(desc);
						}
					}
				}

				// This char is queued but its bitmap is not yet in an atlas.
				else if (desc.IsPrintable && !desc.HasZeroWidth && desc.TextureId < 0)
				{
					ret = false;
				}

				// This char is already processed and its bitmap is in an atlas.
				else
				{
					// Reached by ready glyphs, zero width glyphs and repeated non printable chars;
					// first time non printable chars are added only if they are newlines.
					destList.Add(desc);
				}
			}

			return ret;
		}

		void AddAndDrawMissingCharsToBitmap(int firstAtlasIndex, List<CharDescriptor> missingCharDescriptors)
		{
			// Draw missing chars, maximize the number of glyphs of different rasters per Atlas.
			for (var i = firstAtlasIndex; i < m_fontAtlases.Count; i++)
			{
				var drawCount = m_fontAtlases[i].DrawCharsToBitmap(missingCharDescriptors);

				// A count equal to the list size means every char was drawn or found to have zero
				// width.
				if (drawCount >= missingCharDescriptors.Count)
				{
					missingCharDescriptors.Clear();
					break;
				}

				// Keep a list of unfinished char descriptors
				var difficultyList = new List<CharDescriptor>();
				for (var j = 0; j < missingCharDescriptors.Count; j++)
				{
					var desc = missingCharDescriptors[j];
					// Retry only if this char has an actual shape.
					if (desc.AtlasId < 0 && !desc.HasZeroWidth)
						difficultyList.Add(desc);
				}

				missingCharDescriptors = difficultyList;
			}

			// If we should still have glyphs to create in new atlases.
			if (missingCharDescriptors.Count > 0)
			{
				// A new atlas takes the type of the first leftover char; other types are rejected
				// there and cause further atlases in the recursion.
				var type = missingCharDescriptors[0].AtlasType;
				CreateFontAtlas(type);

				AddAndDrawMissingCharsToBitmap(m_fontAtlases.Count - 1, missingCharDescriptors);
			}
		}

		GlFontAtlas CreateFontAtlas(FontAtlasType type)
		{
			var id = m_fontAtlases.Count;
			// Alpha8 atlases are 1024 pixels square, others 512; at 4 bytes per pixel the smaller
			// one uses 1 MB.
			var size = type == FontAtlasType.Alpha8 ? 1024 : 512;

			var atlas = new GlFontAtlas(type, id, size, size, 100, DrawingCanvas.BestFontSize);
			m_fontAtlases.Add(atlas);
			return atlas;
		}
	}
}
