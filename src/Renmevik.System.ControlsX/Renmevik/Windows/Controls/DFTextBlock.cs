using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Renmevik.Common;

namespace Renmevik.Windows.Controls
{
	public partial class DFTextBlock : UserControl
	{
		public DFTextBlock()
		{
			InitializeComponent();

			Loaded += new RoutedEventHandler(DFTextBlock_Loaded);

			MouseEnter += new MouseEventHandler(DFTextBlock_MouseEnter);
			MouseMove += new MouseEventHandler(DFTextBlock_MouseMove);
			MouseLeave += new MouseEventHandler(DFTextBlock_MouseLeave);
			MouseLeftButtonUp += new MouseButtonEventHandler(DFTextBlock_MouseLeftButtonUp);

			AllowTooltip = true;
			VerticalTooltipOffset = 0;
			// A style change rebuilds the children, because they copy font values when they are
			// created.
			m_styleChangedHelper = new DependencyPropertyChangedHelper<Style>(this, "Style");
			m_styleChangedHelper.PropertyValueChanged
				+= new DependencyPropertyChangedEventHandler(m_styleChangedHelper_PropertyValueChanged);

			m_bForceDots = false;
			m_maxLineCount = 0;
		}

		void m_styleChangedHelper_PropertyValueChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			Update();
		}

		#region Mouse overrides

		private void DFTextBlock_MouseEnter(object sender, MouseEventArgs e)
		{
		}

		private void DFTextBlock_MouseMove(object sender, MouseEventArgs e)
		{
			// The tooltip is offered only when the panel reports truncated text and tooltips are
			// allowed.
			if (!IsAllTextDisplayed && DFTooltip.GlobalTooltip != null && AllowTooltip)
			{
				DFTooltip.GlobalTooltip.SetTarget(this, m_tooltipText, VerticalTooltipOffset);
				DFTooltip.GlobalTooltip.DoMouseMove(sender, e);
			}
		}

		private void DFTextBlock_MouseLeave(object sender, MouseEventArgs e)
		{
			// AllowTooltip is not checked here, so a tooltip already shown is still told about the
			// leave.
			if (!IsAllTextDisplayed && DFTooltip.GlobalTooltip != null)
			{
				DFTooltip.GlobalTooltip.DoMouseLeave(sender, e);
			}
		}

		private void DFTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// A click always hides the shared tooltip, whether or not it came from this control.
			if (DFTooltip.GlobalTooltip != null)
			{
				DFTooltip.GlobalTooltip.Hide();
			}
		}

		#endregion // Mouse overrides


		private void DFTextBlock_Loaded(object sender, RoutedEventArgs e)
		{
			// Skips the rebuild when no text has been set.
			if (m_text == null)
				return;

			Update();
		}

		/// <summary>
		/// Font settings are pushed to the panel before measuring, so font changes apply without a
		/// rebuild.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			DFWrapPanel wp = WrapPanel;
			if (wp != null)
			{
				wp.FontFamily = FontFamily;
				wp.FontWeight = FontWeight;
				wp.FontStyle = FontStyle;
				wp.FontSize = FontSize;
			}

			m_grid.Measure(availableSize);

			return m_grid.DesiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			// The tooltip is given at least 150 units of width, even for a narrow control.
			m_tooltipWidth = System.Math.Max(finalSize.Width, 150);

			m_grid.Arrange(new Rect(new Point(0, 0), finalSize));

			UpdateTooltip();

			return base.ArrangeOverride(finalSize);
		}

		#region Layout computations

		/// <summary>
		/// The panel is the grid's first child. It is null until Update has run with non-null text.
		/// </summary>
		public DFWrapPanel WrapPanel
		{
			get 
			{ 
				DFWrapPanel wp = null; 
				if (m_grid.Children.Count > 0)
					wp = m_grid.Children[0] as DFWrapPanel;
				return wp; 
			}
		}

		public int LineCount
		{
			get
			{
				// Same lock as Update, so these reads never see the grid while Update is replacing
				// its panel.
				lock (this)
				{
					DFWrapPanel wp = WrapPanel;
					return (wp != null ? wp.LineCount : 0);
				}
			}
		}

		public bool IsAllTextDisplayed
		{
			get 
			{
				lock (this)
				{
					DFWrapPanel wp = WrapPanel;
					// With no panel there is nothing cut off, so this reports true.
					return (wp != null ? wp.IsAllTextDisplayed : true);
				}
			}
		}
		
		public bool IsLongWordClipped
		{
			get 
			{
				lock (this)
				{
					DFWrapPanel wp = WrapPanel;
					return (wp != null ? wp.IsLongWordClipped : false);
				}
			}
		}

		public double LongWordWidth
		{
			get 
			{
				lock (this)
				{
					DFWrapPanel wp = WrapPanel;
					return (wp != null ? wp.LongWordWidth : 0);
				}
			}
		}

		public double MaxWordWidth
		{
			get
			{
				lock (this)
				{
					DFWrapPanel wp = WrapPanel;
					return (wp != null ? wp.MaxWordWidth : 0);
				}
			}
		}

		#endregion // Layout computations

		
		#region Text

		public string FormattedText
		{
			get
			{
				// String.Format is used only when some parameter is set. Then braces in Text must
				// be valid format items, or Format throws. Without parameters the text is shown
				// literally.
				if (m_textParam0 != null || m_textParam1 != null || m_textParam2 != null)
				{
					return String.Format(m_text, m_textParam0, m_textParam1, m_textParam2);
				}
				return m_text;
			}
		}

		static string separators = ".,:;<>?'\"/\\[]{}()=+-_|`~!@#$%^&*";
		static char[] charSeparators = separators.ToCharArray();
		static char[] spaceSeparator = new char[] { ' ' };

		bool IsSeparatorChar(char ch)
		{
			return charSeparators.Contains(ch);
		}

		/// <summary>
		/// Splits one phrase into TextBlock children of the panel. An empty phrase adds nothing.
		/// </summary>
		void AddWordsToWrapPanel(string phrase, DFWrapPanel wp)
		{
			string[] words = null;
			bool separateWords = true;

			// this is based on the assumption that separate words of asian languages are delivered
			//  as a whole string with no space characters, one letter at a time (this actually might be wrong)
			System.Globalization.CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;
			// For Japanese or Chinese UI cultures the phrase is cut into fixed blocks with no
			// added spaces.
			if (cultureInfo.TwoLetterISOLanguageName == "ja"
				|| cultureInfo.TwoLetterISOLanguageName == "zh")
			{
				separateWords = false;
			}
			
			if (separateWords)
			{
				// Long-word splitting needs both sizes above zero. separateWords is cleared
				// because spaces are appended to analyzedWords here, and the final loop must not
				// add them again.
				if (m_longWordSize > 0 && m_blockSize > 0)
				{
					separateWords = false;
					// Runs of spaces collapse to one, and leading and trailing spaces are dropped.
					string[] words2 = phrase.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
					if (words2 != null && words2.Length > 0)
					{
						List<string> analyzedWords = new List<string>();
						for (int iWord = 0; iWord < words2.Length; iWord++)
						{
							string word = words2[iWord];
							// Words at least m_longWordSize long are cut after each separator
							// char, with the separator as its own entry, and into slices of
							// m_blockSize. For example, with block size 4 "foo.example" gives
							// "foo", ".", "exam", "ple".
							if (word.Length >= m_longWordSize)
							{
								int iStart = 0;
								for (int i = 0; i < word.Length; i++)
								{
									char ch = word[i];
									if (IsSeparatorChar(ch))
									{
										if (i > iStart)
										{
											string wordSlice = word.Substring(iStart, i - iStart);
											analyzedWords.Add(wordSlice);
										}
										analyzedWords.Add(new string(ch, 1));

										iStart = i + 1;
									}
									else if (i - iStart >= m_blockSize)
									{
										string wordSlice = word.Substring(iStart, i - iStart);
										analyzedWords.Add(wordSlice);

										iStart = i;
									}
								}

								// A word ending in a separator leaves iStart at word.Length, so no
								// empty slice is added.
								if (word.Length - iStart >= 1)
								{
									string wordSlice = word.Substring(iStart);
									analyzedWords.Add(wordSlice);
								}
							}
							else
							{
								analyzedWords.Add(word);
							}

							// Only the last piece of each word gets the space, so a split word
							// still wraps as one unit at its end. The last word of the phrase gets
							// none.
							if (iWord < words2.Length - 1)
							{
								//add a space at the end
								int index = analyzedWords.Count - 1;
								if (index >= 0)
									analyzedWords[index] += " ";
							}
						}

						words = analyzedWords.ToArray();
					}
				}
				else
				{
					words = phrase.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
				}
			}
			else
			{
				// Block size falls back to 4. With 10 chars and blocks of 4 there are (10-1)/4+1 =
				// 3 words, of 4, 4 and 2 chars.
				int blockSize = m_blockSize > 0 ? m_blockSize : 4;
				char[] chars = phrase.ToCharArray();
				if (chars != null && chars.Length > 0)
				{
					words = new string[(chars.Length - 1) / blockSize + 1];
					int iWord = 0;
					for (int ichStart = 0; ichStart < chars.Length; ichStart += blockSize)
					{
						int length = blockSize;
						if (ichStart + length > chars.Length)
							length = chars.Length - ichStart;

						words[iWord] = new string(chars, ichStart, length);
						iWord++;
					}
				}
			}

			int cWords = words != null ? words.Length : 0;
			for (int iWord = 0; iWord < cWords; iWord++)
			{
				TextBlock textBlock = new TextBlock();
				textBlock.FontSize = FontSize;
				textBlock.FontFamily = FontFamily;

				if (separateWords && iWord < cWords - 1)
				{
					// this is based on the assumption that separate words of Asian languages are NOT delivered
					//  as a whole string with no space characters, one letter at a time
					textBlock.Text = words[iWord] + " ";
				}
				else
				{
					textBlock.Text = words[iWord];
				}

				wp.AddChild(textBlock);
			}
		}

		enum HyperLinkType
		{
			Link,
			Uri
		}

		/// <summary>
		/// With Link, each [url] match becomes a button, and the text between matches is passed
		/// again with Uri, so bare addresses there also become links. Link text itself is not
		/// rescanned. A match whose URI is not absolute is skipped without moving iLastMatchEnd, so
		/// it shows as plain text in the next gap.
		/// </summary>
		void ProcessPhrase(string phrase, HyperLinkType hlt, DFWrapPanel wp)
		{
			Regex regex = new Regex(hlt == HyperLinkType.Link ? LinkPattern : UriPattern);

			MatchCollection matches = regex.Matches(phrase);
			int iLastMatchEnd = 0;
			if (matches != null)
			{
				foreach (Match match in matches)
				{
					string uri = null;
					string text = null;
					string target = null;

					if (hlt == HyperLinkType.Link)
					{
						uri = match.Groups[DFTextBlock.LinkPatternUriGroupName].Value;
						text = match.Groups[DFTextBlock.LinkPatternTextGroupName].Value;
						target = match.Groups[DFTextBlock.LinkPatternTargetGroupName].Value;

						// Markup without target= opens in the same frame; bare addresses below
						// always get "_blank".
						if (string.IsNullOrEmpty(target))
							target = "_self";
					}
					else
					{
						uri = match.Value;
						text = uri;
						target = "_blank";
					}

					Uri uriNav = null;
					if (Uri.TryCreate(uri, UriKind.Absolute, out uriNav))
					{
						// A Match holds exactly one capture, the match itself, so this body runs
						// once per match.
						foreach (Capture grp in match.Captures)
						{
							int iStart = grp.Index;
							int len = grp.Length;
							string sub = phrase.Substring(iLastMatchEnd, iStart - iLastMatchEnd);

							if (hlt == HyperLinkType.Link)
							{
								ProcessPhrase(sub, HyperLinkType.Uri, wp);
							}
							else
							{
								AddWordsToWrapPanel(sub, wp);
								// Tooltip text is built in display order. Each plain-text piece is
								// followed by a newline, while link text is appended as is.
								m_tooltipText += sub + "\n";
							}

							DFHyperlinkButton hb = new DFHyperlinkButton();
							hb.NavigateUri = uriNav;
							hb.FontSize = FontSize;
							hb.FontFamily = FontFamily;
							hb.FontStyle = FontStyle;
							hb.FontWeight = FontWeight;

							hb.Text = text;
							hb.TargetName = target;

							hb.Foreground = HyperlinkForeground;
							hb.Margin = DFTextBlock.HyperlinkMargin;
							hb.Padding = DFTextBlock.HyperlinkPadding;
							hb.IsTabStop = false;

							wp.AddChild(hb);

							m_tooltipText += text;

							iLastMatchEnd = iStart + len;
						}
					}
				}
			}

			string remainder = phrase.Substring(iLastMatchEnd);

			if (hlt == HyperLinkType.Link)
			{
				ProcessPhrase(remainder, HyperLinkType.Uri, wp);
			}
			else
			{
				AddWordsToWrapPanel(remainder, wp);
				m_tooltipText += remainder + "\n";
			}

		}

		protected void Update()
		{
			lock (this)
			{
				// The old panel is removed before the null check, so setting Text to null clears
				// the display.
				m_grid.Children.Clear();
				m_tooltipText = null;

				if (m_text == null)
					return;

				string text = FormattedText;

				// replace the new lines separators to \n
				text = text.Replace(@"\n", "\n");
				text = DataFormatter.NormalizeNewline(text);

				// replace the new-line characters inside links with another character to not lose information on new line attributes
				// \n will become \r
				// do the analysis in a loop:
				// 0. strings with \n and with links
				// 1. strings with \n and with uri's, but without links (indicated by $iPass)
				text = text.Replace("\r\n", "\n");
				bool changeInPass = false;
				char[] charText = text.ToCharArray();

				// new lines in links and new lines in text will be treated differently
				// new lines in links will be replaced by \r and removed once the matching is done

				for (int iPass = 0; iPass < 2; iPass++)
				{
					Regex regex = new Regex(iPass == 0 ? DFTextBlock.LinkPattern : DFTextBlock.UriPattern);

					MatchCollection matches = regex.Matches(text);
					if (matches != null)
					{
						foreach (Match match in matches)
						{
							string uri = null;

							if (iPass == 0)
							{
								uri = match.Groups[DFTextBlock.LinkPatternUriGroupName].Value;
							}
							else
							{
								uri = match.Value;
							}

							Uri uriNav = null;
							if (Uri.TryCreate(uri, UriKind.Absolute, out uriNav))
							{
								foreach (Capture grp in match.Captures)
								{
									int start = grp.Index;
									int length = grp.Length;

									for (int iCh = 0; iCh < length; iCh++)
									{
										int i = start + iCh;
										if (charText[i] == '\n')
										{
											charText[i] = '\r';
											changeInPass = true;
										}
									}
								}
							}
						}
					}
				}

				// if any of the '\n' characters were changed to  '\r', reconstruct the text
				if (changeInPass)
				{
					string converted = new string(charText);
					text = converted.Replace("\r", "");
				}


				// Empty entries are kept, so consecutive newlines give empty phrases. Each one
				// still gets a newline child below, which keeps blank lines.
				string[] phrases = text.Split(new char[] { '\n' });
					
				DFWrapPanel wp = 
					new DFWrapPanel(m_maxLineCount, m_bForceDots);
				wp.HorizontalAlignment = HorizontalAlignment.Left;
				wp.VerticalAlignment = VerticalAlignment.Top;

				m_tooltipText = "";

				// keep track of the lines used to not go beyond the line limit
				int cLinesUsed = 0;

				// search for links and interleaf them with text
				for (int iPhrase = 0; iPhrase < phrases.Length; iPhrase++)
				{
					string phrase = phrases[iPhrase];
					wp.MaxLineCount = MaxLineCount - cLinesUsed;

					// Whitespace-only phrases add no word children.
					if (phrase.Trim().Length > 0)
					{
						ProcessPhrase(phrase, HyperLinkType.Link, wp);
					}

					// The newline child goes between phrases, never after the last one.
					if (iPhrase < phrases.Length - 1)
					{
						TextBlock textBlock = new TextBlock();
						textBlock.FontSize = FontSize;
						textBlock.FontFamily = FontFamily;
						textBlock.Text = "\n";

						wp.AddChild(textBlock);
					}
				}

				// A panel holding a single child is limited to one line.
				if (wp.ChildCount == 1)
				{
					wp.MaxLineCount = 1;
				}

				m_grid.Children.Add(wp);

				InvalidateMeasure();
				InvalidateArrange();
			}
		}

		protected void UpdateTooltip()
		{
		}

		public string Text
		{
			get 
			{
				return (string)GetValue(TextProperty);
			}
			set 
			{
				SetValue(TextProperty, value);
			}
		}

		public static void TextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.Text_private = (string)e.NewValue;
		}

		protected string Text_private
		{
			get { return m_text; }
			set
			{
				m_text = value;
				Update();
			}
		}

		public Brush HyperlinkForeground
		{
			get
			{
				return (Brush)GetValue(HyperlinkForegroundProperty);
			}
			set
			{
				SetValue(HyperlinkForegroundProperty, value);
			}
		}

		public static void HyperlinkForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.Update();
		}

		public int MaxLineCount
		{
			get { return (int)GetValue(MaxLineCountProperty); }
			set { SetValue(MaxLineCountProperty, value); }
		}

		public static void MaxLineCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.MaxLineCount_private = (int)e.NewValue;
		}

		protected int MaxLineCount_private
		{
			get { return m_maxLineCount; }
			set
			{
				m_maxLineCount = value;
				Update();
			}
		}

		public int BlockSize
		{
			get { return (int)GetValue(BlockSizeProperty); }
			set { SetValue(BlockSizeProperty, value); }
		}

		public static void BlockSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.BlockSize_private = (int)e.NewValue;
		}

		protected int BlockSize_private
		{
			// Does not rebuild. The new size applies at the next Update, for example when Text or
			// a parameter changes.
			set { m_blockSize = value; }
		}


		public int LongWordSize
		{
			get { return (int)GetValue(LongWordSizeProperty); }
			set { SetValue(LongWordSizeProperty, value); }
		}

		public static void LongWordSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.LongWordSize_private = (int)e.NewValue;
		}

		protected int LongWordSize_private
		{
			// Does not rebuild. The new size applies at the next Update.
			set { m_longWordSize = value; }
		}

		public bool ForceDots
		{
			get { return (bool)GetValue(ForceDotsProperty); }
			set { SetValue(ForceDotsProperty, value); }
		}

		public static void ForceDotsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.ForceDots_private = (bool)e.NewValue;
		}

		protected bool ForceDots_private
		{
			get { return m_bForceDots; }
			set
			{
				m_bForceDots = value;
				Update();
			}
		}



		public string TextParam0
		{
			get { return (string)GetValue(TextParam0Property); }
			set { SetValue(TextParam0Property, value); }
		}

		public static void TextParam0PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.TextParam0_private = (string)e.NewValue;
		}

		protected string TextParam0_private
		{
			set { m_textParam0 = value; Update(); }
		}

		public string TextParam1
		{
			get { return (string)GetValue(TextParam1Property); }
			set { SetValue(TextParam1Property, value); }
		}

		public static void TextParam1PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.TextParam1_private = (string)e.NewValue;
		}

		protected string TextParam1_private
		{
			set { m_textParam1 = value; Update(); }
		}

		public string TextParam2
		{
			get { return (string)GetValue(TextParam2Property); }
			set { SetValue(TextParam2Property, value); }
		}

		public static void TextParam2PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.TextParam2_private = (string)e.NewValue;
		}

		protected string TextParam2_private
		{
			set { m_textParam2 = value; Update(); }
		}

		public bool IsActive
		{
			get { return (bool)GetValue(IsActiveProperty); }
			set { SetValue(IsActiveProperty, value); }
		}

		public static void IsActivePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.IsActive_private = (bool)e.NewValue;
		}

		protected bool IsActive_private
		{
			set { m_isActive = value; }
		}

		public bool AllowTooltip
		{
			get { return (bool)GetValue(AllowTooltipProperty); }
			set { SetValue(AllowTooltipProperty, value); }
		}

		public static void AllowTooltipPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.AllowTooltip_private = (bool)e.NewValue;
		}

		protected bool AllowTooltip_private
		{
			set { m_allowTooltip = value; }
		}

		public double VerticalTooltipOffset
		{
			get { return (double)GetValue(VerticalTooltipOffsetProperty); }
			set { SetValue(VerticalTooltipOffsetProperty, value); }
		}

		public static void VerticalTooltipOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DFTextBlock sender = d as DFTextBlock;
			if (sender != null)
				sender.VerticalTooltipOffset_private = (double)e.NewValue;
		}

		protected double VerticalTooltipOffset_private
		{
			set { m_verticalTooltipOffset = value; }
		}

		#endregion // Text

		#region Patterns

		public const string UriPattern = @"(http|ftp|https):\/\/[\w\-_]+(\.[\w\-_]+)+([\w\-\.,@?^=%&amp;:/~\+#]*[\w\-\@?^=%&amp;/~\+#])?";
		/// <summary>
		/// The lazy (.|\n)*? groups stop at the first closing quote or [/url], so two links in one
		/// phrase are matched separately. The target attribute is optional.
		/// </summary>
		public const string LinkPattern = @"\[url=""(?<link>(.|\n)*?)""\s*(target=""(?<target>(.|\n)*?)"")?](?<text>(.|\n)*?)\[\/url\]";

		public const string LinkPatternUriGroupName = "link";
		public const string LinkPatternTextGroupName = "text";
		public const string LinkPatternTargetGroupName = "target";

		#endregion // Patterns

		#region Properties

		internal static Thickness HyperlinkMargin = new Thickness(4, 0, 3, 0);

		internal static Thickness HyperlinkPadding = new Thickness(0, 0, 0, 0);


		/// <summary>
		/// Metadata gives only a callback, so defaults are the type defaults: null text, 0 lines
		/// and sizes, and false flags.
		/// </summary>
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(DFTextBlock),
			new PropertyMetadata(TextPropertyChanged));

		public static readonly DependencyProperty HyperlinkForegroundProperty =
			DependencyProperty.Register("HyperlinkForeground", typeof(Brush), typeof(DFTextBlock),
			new PropertyMetadata(HyperlinkForegroundPropertyChanged));

		public static readonly DependencyProperty MaxLineCountProperty =
			DependencyProperty.Register("MaxLineCount", typeof(int), typeof(DFTextBlock),
			new PropertyMetadata(MaxLineCountPropertyChanged));

		public static readonly DependencyProperty BlockSizeProperty =
			DependencyProperty.Register("BlockSize", typeof(int), typeof(DFTextBlock),
			new PropertyMetadata(BlockSizePropertyChanged));

		public static readonly DependencyProperty LongWordSizeProperty =
			DependencyProperty.Register("LongWordSize", typeof(int), typeof(DFTextBlock),
			new PropertyMetadata(LongWordSizePropertyChanged));


		public static readonly DependencyProperty ForceDotsProperty =
			DependencyProperty.Register("ForceDots", typeof(bool), typeof(DFTextBlock),
			new PropertyMetadata(ForceDotsPropertyChanged));

		public static readonly DependencyProperty TextParam0Property =
			DependencyProperty.Register("TextParam0", typeof(string), typeof(DFTextBlock),
			new PropertyMetadata(TextParam0PropertyChanged));

		public static readonly DependencyProperty TextParam1Property =
			DependencyProperty.Register("TextParam1", typeof(string), typeof(DFTextBlock),
			new PropertyMetadata(TextParam1PropertyChanged));

		public static readonly DependencyProperty TextParam2Property =
			DependencyProperty.Register("TextParam2", typeof(string), typeof(DFTextBlock),
			new PropertyMetadata(TextParam2PropertyChanged));

		public static readonly DependencyProperty IsActiveProperty =
			DependencyProperty.Register("IsActive", typeof(bool), typeof(DFTextBlock),
			new PropertyMetadata(IsActivePropertyChanged));

		public static readonly DependencyProperty AllowTooltipProperty =
			DependencyProperty.Register("AllowTooltip", typeof(bool), typeof(DFTextBlock),
			new PropertyMetadata(AllowTooltipPropertyChanged));

        public static readonly DependencyProperty VerticalTooltipOffsetProperty =
			DependencyProperty.Register("VerticalTooltipOffset", typeof(double), typeof(DFTextBlock),
			new PropertyMetadata(VerticalTooltipOffsetPropertyChanged));


		private string m_text;
		private string m_tooltipText;

		private int m_maxLineCount;
		private bool m_bForceDots;
		private double m_tooltipWidth;
		private DependencyPropertyChangedHelper<Style> m_styleChangedHelper;

		private int m_blockSize;
		private int m_longWordSize;
		private string m_textParam0;
		private string m_textParam1;
		private string m_textParam2;
		private bool m_isActive;
		private bool m_allowTooltip;
		private double m_verticalTooltipOffset;

		#endregion // Properties

	}
}
