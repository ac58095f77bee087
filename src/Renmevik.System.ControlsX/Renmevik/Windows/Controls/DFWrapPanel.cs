/*
 * Lays out child elements in rows that wrap at the available width, or in columns that wrap at the
 * available height, and can cap the number of rows, marking cut-off content with a "..." block;
 * the file also holds binding-based change listeners and visual tree search helpers. Setting
 * MaxLineCount or ForceDots runs Update, which inserts two helper TextBlocks at the front of
 * Children or removes them: the dots block and a block that holds a clipped single word.
 * MeasureOverride copies the panel font onto text children, counts lines and stores the clipped
 * word in fields that ArrangeOverride later reads, so arrange relies on a measure pass having run
 * first. Content past the limit stays in Children but is hidden by zero opacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Automation.Peers;

namespace Renmevik.Windows.Controls
{
    using Math = System.Math;
   /// <summary>
    /// Displays its children in order, wrapping them to the next "line" when the display can no 
    /// longer fit on a single line. The orientation of a WrapPanel can be set to specify whether
    /// it wraps vertically (creating multiple lines top to bottom), or horizontally (creating 
    /// multiple lines left to right).
    /// </summary>
    public class DFWrapPanel : Panel
    {
        /// <summary>
        /// Set to true at the start of each horizontal arrange and to false by any branch that
        /// shows the dots or a clipped word; vertical arrange leaves it unchanged. The constructor
        /// taking a line limit does not set it, so it reads false until the first horizontal
        /// arrange.
        /// </summary>
        private bool m_bAllTextDisplayed;
        /// <summary>
        /// True only after an arrange that showed the clipped word in place of the children; every
        /// arrange resets it first.
        /// </summary>
        private bool m_bLongWordClipped;

        /// <summary>
        /// Holds "..." and sits at index 0 while the line limit is positive. Measure reserves its
        /// width at the cut-off point; arrange keeps it at zero opacity unless a branch places it
        /// and sets opacity to 1.
        /// </summary>
        private TextBlock m_dotsTextBlock;
        /// <summary>
        /// Sits at index 1. Each horizontal measure empties it and, in single-line mode, may fill
        /// it with a shortened word plus the dots text; arrange takes a positive measured width of
        /// this block as the sign to show it alone.
        /// </summary>
        private TextBlock m_longWordTextBlock;

        /// <summary>
        /// Full width of the word that had to be shortened in single-line mode; zero after any
        /// horizontal measure that clipped nothing.
        /// </summary>
        private double m_longWordWidth;

        /// <summary>
        /// Widest TextBlock child counted before the limit was reached in the last horizontal
        /// measure.
        /// </summary>
        private double m_maxWordWidth;
        
        /// <summary>
        /// Lines counted by the last horizontal measure, including a final line that holds any
        /// width; the vertical branch does not update it.
        /// </summary>
        private int m_lineCount;
        /// <summary>
        /// Counts AddChild calls only: helper blocks and elements added straight to Children are
        /// not included, and Clear resets it.
        /// </summary>
        private int m_childCount;
        /// <summary>
        /// Copy of MaxLineCount kept by its change handler. Zero or less means no limit: Update
        /// then removes the helper blocks, and every limit check in layout, which tests for a value
        /// above zero, is skipped.
        /// </summary>
        private int m_maxLineCount;
        /// <summary>
        /// Copy of ForceDots. When true, dots width is reserved even after the last child, and
        /// horizontal arrange ends by showing the dots at the final position.
        /// </summary>
        private bool m_bForceDots;

        /// <summary>
        /// Written by the font change handlers further down; layout reads the public font
        /// properties.
        /// </summary>
        private FontFamily m_fontFamily;
        private double m_fontSize;
        private FontStyle m_fontStyle;
        private FontWeight m_fontWeight;

        public DFWrapPanel () : base ()
        {
            // The limit stays at zero here, so no helper blocks exist until MaxLineCount is set
            // above zero.
            Orientation = System.Windows.Controls.Orientation.Horizontal;
            m_maxLineCount = 0;
            m_childCount = 0;
            m_bAllTextDisplayed = true;
            m_bLongWordClipped = false;
            m_bForceDots = false;
        }

        /// <summary>
        /// The line limit and dots setting are set through their properties, so Update creates the
        /// dots and long word blocks when the limit is positive.
        /// </summary>
        public DFWrapPanel (int maxLineCount, bool bForceDots) : base ()
        {
            Orientation = System.Windows.Controls.Orientation.Horizontal;
            MaxLineCount = maxLineCount;
            ForceDots = bForceDots;
        }

        /// <summary>
        /// Resets the ChildCount counter; the helper blocks removed with the children are put back
        /// by Update.
        /// </summary>
        public void Clear ()
        {
            this.Children.Clear ();
            m_childCount = 0;
            Update ();
        }

        public void AddChild (UIElement newChild)
        {
            // Appends after the helper blocks, which Update keeps at the front; layout checks such
            // as whether a child is the last one compare against Children.Count, so content has to
            // follow the helpers.
            this.Children.Add (newChild);
            m_childCount++;
        }

        public int ChildCount
        {
            get
            {
                return m_childCount;
            }
        }

        /// <summary>
        /// Each horizontal measure also writes this, so a value set from outside lasts only until
        /// the next measure.
        /// </summary>
        public int LineCount
        {
            get
            {
                return m_lineCount;
            }
            set
            {
                m_lineCount = value;
            }
        }

        public double LongWordWidth
        {
            get
            {
                return m_longWordWidth;
            }
        }

        public double MaxWordWidth
        {
            get
            {
                return m_maxWordWidth;
            }
        }

        /// <summary>
        /// Keeps the helper blocks in step with the line limit. With a positive limit it creates
        /// any missing block and puts it at the front; otherwise it removes both from Children and
        /// drops them. It runs from Clear and from the MaxLineCount and ForceDots change handlers.
        /// </summary>
        private void Update ()
        {
            if (m_maxLineCount > 0)
            {
                if (m_dotsTextBlock == null)
                {
                    m_dotsTextBlock = new TextBlock ();
                    m_dotsTextBlock.Text = "...";
                }

                if (m_longWordTextBlock == null)
                {
                    m_longWordTextBlock = new TextBlock ();
                }

                // At index 0 the dots block is the first child measured in each pass, so it has
                // the panel font and a current width before any content child adds that width to a
                // line. Keeping both helpers in front also leaves the last content child at
                // Children.Count - 1, which the last-child checks in layout rely on.
                if (!Children.Contains (m_dotsTextBlock))
                {
                    Children.Insert (0, m_dotsTextBlock);
                }

                if (!Children.Contains (m_longWordTextBlock))
                {
                    Children.Insert (1, m_longWordTextBlock);
                }
            }
            else
            {
                if (m_dotsTextBlock != null && Children.Contains (m_dotsTextBlock))
                {
                    Children.Remove (m_dotsTextBlock);
                }

                // Dropping the references means a later positive limit builds fresh blocks.
                m_dotsTextBlock = null;

                if (m_longWordTextBlock != null && Children.Contains (m_longWordTextBlock))
                {
                    Children.Remove (m_longWordTextBlock);
                }

                m_longWordTextBlock = null;
            }
        }

        public bool IsAllTextDisplayed
        {
            get
            {
                return m_bAllTextDisplayed;
            }
        }

        public bool IsLongWordClipped
        {
            get
            {
                return m_bLongWordClipped;
            }
        }

        /// <summary>
        /// In horizontal orientation, lays children in rows from left to right. A child made of a single "\n" text forces a
        /// line break. With a line limit, layout stops on the last line and makes room for the
        /// dots. The result is the widest line and the sum of the line heights.
        /// </summary>
        protected override Size MeasureOverride (Size availableSize)
        {
            // Children are measured without limits so each reports its natural single-line size;
            // wrapping is decided here by whole children, never inside one.
            Size noConstraintSize = new Size (Double.PositiveInfinity, Double.PositiveInfinity);

            // Columns follow the same wrap rule on height; this branch leaves the line counters,
            // clip state and helper blocks untouched.
            if (Orientation == Orientation.Vertical)
            {
                // Columns are filled top to bottom, as in arrange.
                double columnWidth = 0;
                double columnHeight = 0;
                double columnsWidth = 0;
                double maxColumnHeight = 0;
                foreach (UIElement columnChild in Children)
                {
                    columnChild.Measure (noConstraintSize);
                    // A column breaks only when it already holds something, so a child taller than
                    // the space still gets a column. Example with 70 available: heights 30, 30, 30
                    // fill a first column to 60 and the third child starts a second; with widths
                    // 50, 40, 60 the result is 110 wide and 60 high.
                    if (columnHeight > 0 && columnHeight + columnChild.DesiredSize.Height > availableSize.Height)
                    {
                        columnsWidth += columnWidth;
                        maxColumnHeight = Math.Max (maxColumnHeight, columnHeight);
                        columnWidth = 0;
                        columnHeight = 0;
                    }
                    columnHeight += columnChild.DesiredSize.Height;
                    columnWidth = Math.Max (columnWidth, columnChild.DesiredSize.Width);
                }
                return new Size (columnsWidth + columnWidth, Math.Max (maxColumnHeight, columnHeight));
            }

            double currentLineWidth = 0;
            double totalHeight = 0;
            double currentLineHeight = 0;
            double wordMaxHeight = 0;
            double localMaxWidth = 0;

            m_lineCount = 0;

            m_longWordWidth = 0;

            m_maxWordWidth = 0;

            // A zero width counts as unlimited, so rows then break only at "\n" children.
            if (availableSize.Width == 0)
            {
                availableSize.Width = Double.PositiveInfinity;
            }

            // Emptying and re-measuring the block clears the width left by an earlier clipped
            // pass, since arrange uses a positive width to enter single-line clip mode.
            if (m_longWordTextBlock != null)
            {
                m_longWordTextBlock.FontFamily = FontFamily;
                m_longWordTextBlock.FontWeight = FontWeight;
                m_longWordTextBlock.FontStyle = FontStyle;
                m_longWordTextBlock.FontSize = FontSize;
                m_longWordTextBlock.Text = String.Empty;
                m_longWordTextBlock.Measure (noConstraintSize);
            }

            int lineCount = 0;

            // Only set when the limit of lines has been reached. 
            // All children will be measured to zero then.
            bool bLimitReached = false; 

            for (int childIndex = 0; childIndex < Children.Count; childIndex++)
            {
                UIElement child = Children[childIndex];

                TextBlock childTextBlock = child as TextBlock;
                // The panel font overwrites whatever a TextBlock or DFHyperlinkButton child had,
                // on every measure, so line widths and the dots width all come from one font.
                if (childTextBlock != null)
                {
                    childTextBlock.FontFamily = FontFamily;
                    childTextBlock.FontWeight = FontWeight;
                    childTextBlock.FontStyle = FontStyle;
                    childTextBlock.FontSize = FontSize;
                }

                DFHyperlinkButton hyperlinkButton = child as DFHyperlinkButton;
                if (hyperlinkButton != null)
                {
                    hyperlinkButton.FontFamily = FontFamily;
                    hyperlinkButton.FontWeight = FontWeight;
                    hyperlinkButton.FontStyle = FontStyle;
                    hyperlinkButton.FontSize = FontSize;
                }

                // Every child is measured, even past the limit, so arrange has a DesiredSize for
                // each one it hides. The test below keeps helper blocks and children past the
                // limit out of the line widths and heights.
                child.Measure (noConstraintSize);

                // Measure
                if (child != m_dotsTextBlock && 
                    child != m_longWordTextBlock && 
                    !bLimitReached)
                {
                    // A child whose text is exactly "\n" ends the current line without taking
                    // width.
                    if (childTextBlock != null && childTextBlock.Text == "\n")
                    {
                        // An empty line gets the height of the last TextBlock measured, else half
                        // the break block's own height. Example: text 16 high then two breaks: the
                        // first closes a 16-high line, the second finds height 0 and adds a blank
                        // line of 16.
                        if (currentLineHeight == 0) 
                        {
                            if (wordMaxHeight > 0)
                            {
                                currentLineHeight = wordMaxHeight;
                            }
                            else
                            {
                                currentLineHeight = childTextBlock.DesiredSize.Height * 0.5;
                            }
                        }
                        totalHeight += currentLineHeight;
                        currentLineWidth = 0;
                        currentLineHeight = 0;

                        // A break on the last allowed line stops layout instead of opening a line
                        // past the limit.
                        if (m_maxLineCount > 0 && lineCount == m_maxLineCount - 1)
                        {
                            bLimitReached = true;
                        }
                        else
                        {
                            lineCount++;
                        }
                    }
                    else
                    {
                        // Check whether string fits, if not set the measured string to a max number of characters that could be displayed
                        if (childTextBlock != null &&
                            currentLineWidth == 0 && 
                            m_maxLineCount == 1 &&
                            m_longWordTextBlock != null &&
                            m_dotsTextBlock != null)
                        {
                            // Clipping applies only with a one-line limit and helper blocks
                            // present, to a TextBlock that opens the line and is wider than the
                            // space.
                            if (childTextBlock.DesiredSize.Width > availableSize.Width)
                            {
                                string finalText = childTextBlock.Text;
                                double maxWidth = availableSize.Width;
                                m_longWordWidth = childTextBlock.DesiredSize.Width;

                                // Drops one character at a time and measures the rest plus the
                                // dots until it fits or the text runs out; in that case only the
                                // dots remain, even if they are still too wide. Example: a word 90
                                // wide in 50 of space shrinks to the longest prefix whose width
                                // with "..." is 50 or less.
                                do
                                {
                                    finalText = finalText.Substring (0, finalText.Length - 1);

                                    m_longWordTextBlock.Text = finalText + m_dotsTextBlock.Text;
                                    m_longWordTextBlock.Measure (noConstraintSize);
                                } while (m_longWordTextBlock.DesiredSize.Width > maxWidth && 
                                         finalText.Length > 0);

                                currentLineWidth = m_longWordTextBlock.DesiredSize.Width;
                                // Assigned rather than added, since the clipped word is the only
                                // content of the only line; the limit flag keeps every later child
                                // out of the result.
                                totalHeight = m_longWordTextBlock.DesiredSize.Height;
                                currentLineHeight = 0;
                                localMaxWidth = currentLineWidth;
                                bLimitReached = true;
                                continue;
                            }
                        }
   
                        // Only set the wordMaxHeight for TextBlocks
                        if (childTextBlock != null)
                        {
                            // wordMaxHeight takes the latest TextBlock's height, not the largest;
                            // it is the fallback height for an empty line ended by "\n".
                            m_maxWordWidth = Math.Max (m_maxWordWidth, childTextBlock.DesiredSize.Width);
                            wordMaxHeight = childTextBlock.DesiredSize.Height;
                        }

                        if (child.DesiredSize.Height > currentLineHeight)
                        {
                            currentLineHeight = child.DesiredSize.Height;
                        }

                        // The first child on the last allowed line must fit together with the
                        // dots, or that line holds only the dots. The child's height has already
                        // gone into the line height at this point.
                        if (currentLineWidth == 0 && 
                            m_maxLineCount > 0 && 
                            lineCount == m_maxLineCount - 1 && 
                            m_dotsTextBlock != null)
                        {
                            // Check if enough space for dots
                            double childAndDotWidth = child.DesiredSize.Width;
                            // Dots space is needed only when more children follow or ForceDots
                            // asks for dots after the last child.
                            if (m_bForceDots || childIndex < Children.Count - 1)
                            {
                                childAndDotWidth += m_dotsTextBlock.DesiredSize.Width; 
                            }
                            
                            if (currentLineWidth + childAndDotWidth > availableSize.Width)
                            {
                                // Line width is 0 here, so the line becomes the dots width alone
                                // and the child is left out.
                                currentLineWidth += m_dotsTextBlock.DesiredSize.Width; 
                                localMaxWidth = Math.Max (currentLineWidth, localMaxWidth);
                                bLimitReached = true;
                                continue;
                            }
                        }

                        bool bStartOfLine = currentLineWidth == 0;

                        // A DFHyperlinkButton that opens a line counts as its width minus
                        // HyperlinkMargin.Left plus HyperlinkMargin.Right. Example: width 40 with
                        // margins 3 and 2 gives a line width of 39.
                        if (hyperlinkButton != null && bStartOfLine)
                        {
                            // Should not be needed but left anyway!
                            currentLineWidth = -DFTextBlock.HyperlinkMargin.Left;
                        }

                        currentLineWidth += child.DesiredSize.Width;

                        if (hyperlinkButton != null && bStartOfLine)
                        {
                            // Should not be needed but left anyway!
                            currentLineWidth += DFTextBlock.HyperlinkMargin.Right;
                        }

                        localMaxWidth = Math.Max (currentLineWidth, localMaxWidth);

                        // Does the size fit on the line?
                        if (childIndex + 1 < Children.Count)
                        {
                            // Wrapping is decided after placing a child by looking at the next
                            // one. Example: 100 of space, line width 70, next child 40 wide: 110
                            // exceeds 100, so the line height is added and a new line starts.
                            UIElement nextChild = Children[childIndex + 1];
                            nextChild.Measure (noConstraintSize);
                            double nextChildWidth = nextChild.DesiredSize.Width;

                            var tbNextChild = nextChild as TextBlock;

                            // if not enough space for long word then add dots
                            if (m_bForceDots || childIndex + 1 < Children.Count - 1)
                            {
                                // On the last allowed line the next child must leave room for the
                                // dots, unless it is the final child and ForceDots is off.
                                if (m_maxLineCount > 0 && lineCount == m_maxLineCount - 1 &&
                                    m_dotsTextBlock != null)
                                {
                                    nextChildWidth += m_dotsTextBlock.DesiredSize.Width;
                                }
                            }

                            // A following "\n" also ends the line here.
                            bool forceNewLine = tbNextChild != null && tbNextChild.Text == "\n";
                            if (currentLineWidth + nextChildWidth > availableSize.Width || forceNewLine)
                            {
                                // Rather than wrapping past the last line, the dots are appended
                                // and the rest is excluded; a following "\n" on this line ends
                                // layout the same way.
                                if (m_maxLineCount > 0 && lineCount == m_maxLineCount - 1 &&
                                    m_dotsTextBlock != null)
                                {
                                    currentLineWidth += m_dotsTextBlock.DesiredSize.Width;
                                    localMaxWidth = Math.Max (currentLineWidth, localMaxWidth);
                                    bLimitReached = true;
                                }
                                else
                                {
                                    // When the next child is "\n", that break closes the line on
                                    // the next iteration, so it is not closed here as well.
                                    if (!forceNewLine)
                                    {
                                        currentLineWidth = 0;
                                        totalHeight += currentLineHeight;
                                        currentLineHeight = 0;
                                        lineCount++;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Adds the height of the line still open at the end.
            totalHeight += currentLineHeight;

            m_lineCount  = lineCount;
            // A final line counts only if it holds width. Example: two wraps and a partly filled
            // third line give 2 + 1 = 3; content that ends with "\n" leaves width 0 and adds
            // nothing here.
            if (currentLineWidth > 0)
            {
                m_lineCount++;
            }

            Size resultSize = new Size ();
            // The width is that of the widest line, which can exceed the space when a single child
            // is wider than it and is not clipped.
            resultSize.Width = localMaxWidth;
            resultSize.Height = totalHeight;

            return resultSize;
        }

        protected override Size ArrangeOverride (Size finalSize)
        {
            // Horizontal arrange walks the children again with the line rules of measure, using
            // the DesiredSize values measure left; it does not measure again.
            Point arrangePoint = new Point (0, 0);
            m_bLongWordClipped = false;
            if (Orientation == Orientation.Horizontal)
            {
                // For now let's assume everything is bottoom aligned, later we could add the baseline support.
                double currentLineHeight = 0;
                double currentLineHeight2 = 0;
                if (m_dotsTextBlock != null)
                {
                    // Dots stay invisible unless a step below shows them.
                    m_dotsTextBlock.Opacity = 0;
                }

                // Single-line clip mode: only a measure that shortened a word gives the long word
                // block a positive width.
                bool bOneLongWordLimit = m_maxLineCount == 1 && m_longWordTextBlock != null;
                double longWordDesiredWidth = 0.0;
                if (bOneLongWordLimit)
                {
                    longWordDesiredWidth = m_longWordTextBlock.DesiredSize.Width;
                }

                if (bOneLongWordLimit && longWordDesiredWidth > 0)
                {
                    // Hide all other siblings
                    for (int childIndex = 0; childIndex < Children.Count; childIndex++)
                    {
                        UIElement child = Children[childIndex];
                        // Every child, the helpers included, is hidden and made hit-test
                        // invisible; the long word block is then shown alone.
                        child.Opacity = 0;
                        child.IsHitTestVisible = false;
                    }

                    m_longWordTextBlock.IsHitTestVisible = true;
                    m_longWordTextBlock.Arrange (
                        new Rect (arrangePoint, 
                            new Point (arrangePoint.X + m_longWordTextBlock.DesiredSize.Width, 
                                       arrangePoint.Y + m_longWordTextBlock.DesiredSize.Height)));

                    m_longWordTextBlock.Opacity = 1;
                    m_bAllTextDisplayed = false;
                    m_bLongWordClipped = true;

                    // Returns the clipped word's size rather than finalSize and skips the normal
                    // pass.
                    return m_longWordTextBlock.DesiredSize;
                }

                int lineCount = 0;
                bool bLimitReached = false;
                // Only set when the limit of lines has been reached. 
                // All children will be hidden then.

                m_bAllTextDisplayed = true;

                // IsAllTextDisplayed starts true for this pass; each branch that shows the dots
                // clears it.
                for (int childIndex = 0; childIndex < Children.Count; childIndex++)
                {
                    UIElement child = Children[childIndex];

                    if (child != m_dotsTextBlock && child != m_longWordTextBlock)
                    {
                        // Children after the cut-off keep their place in Children but are
                        // invisible and ignore input; they are not arranged in this pass.
                        if (bLimitReached)
                        {
                            child.Opacity = 0;
                            child.IsHitTestVisible = false;
                        }
                        else
                        {
                            // Opacity 1 brings back a child that an earlier pass hid.
                            child.Opacity = 1;
                            TextBlock childTextBlock = child as TextBlock;

                            // A "\n" child works as in measure: an empty line takes the last
                            // TextBlock's height (currentLineHeight2) or half the break's own
                            // height.
                            if (childTextBlock != null && childTextBlock.Text == "\n")
                            {
                                if (currentLineHeight == 0) 
                                {
                                    if (currentLineHeight2 > 0)
                                    {
                                        currentLineHeight = currentLineHeight2;
                                    }
                                    else
                                    {
                                        currentLineHeight = childTextBlock.DesiredSize.Height * 0.5;
                                    }
                                }

                                // On the last allowed line a break puts the dots at the current
                                // point and ends the visible content.
                                if (m_maxLineCount > 0 && lineCount == m_maxLineCount - 1 &&
                                    m_dotsTextBlock != null)
                                {
                                    // Final dots (forces when possible).
                                    m_dotsTextBlock.Arrange (new Rect (
                                        arrangePoint, 
                                        new Point (arrangePoint.X + m_dotsTextBlock.DesiredSize.Width, 
                                                   arrangePoint.Y + m_dotsTextBlock.DesiredSize.Height)));
                                    m_dotsTextBlock.Opacity = 1;
                                    bLimitReached = true;
                                    m_bAllTextDisplayed = false;
                                }
                                else
                                { 
                                    arrangePoint.Y += currentLineHeight;
                                    arrangePoint.X = 0;
                                    currentLineHeight = 0;
                                    lineCount++;
                                }
                            }
                            else
                            {
                                if (childTextBlock != null)
                                {
                                    currentLineHeight2 = childTextBlock.DesiredSize.Height;
                                }

                                // Arrange
                                bool bStartOfLine = arrangePoint.X == 0;

                                // bStartOfLine was read before the hyperlink offset can move X.
                                double w = child.DesiredSize.Width;
                                // A DFHyperlinkButton that opens a line starts at minus
                                // HyperlinkMargin.Left; elsewhere its arrange width grows by that
                                // margin. X still advances by its DesiredSize width only.
                                if (child is DFHyperlinkButton)
                                {
                                    if (bStartOfLine)
                                    {
                                        arrangePoint.X = -DFTextBlock.HyperlinkMargin.Left;
                                    }
                                    else
                                    {
                                        w += DFTextBlock.HyperlinkMargin.Left;
                                    }
                                }
                                // No child is arranged wider than the panel.
                                w = Math.Min (finalSize.Width, w);

                                child.Arrange (new Rect (arrangePoint,
                                    new Point (arrangePoint.X + w, arrangePoint.Y + child.DesiredSize.Height)));
                                if (child.DesiredSize.Height > currentLineHeight)
                                {
                                    currentLineHeight = child.DesiredSize.Height;
                                }

                                // Same test as measure for the first child on the last line,
                                // except that the dots width reserved shrinks to the last child's
                                // width when the child being placed is next to last and the last
                                // one is narrower. Example: dots 12 wide, last child 8 wide: only
                                // 8 is reserved.
                                if (bStartOfLine && 
                                    m_maxLineCount > 0 && 
                                    lineCount == m_maxLineCount - 1 && 
                                    m_dotsTextBlock != null)
                                {
                                    // Check if enough space for dots
                                    double childAndDotWidth = child.DesiredSize.Width;

                                    if (m_bForceDots || childIndex < Children.Count - 1)
                                    {
                                        double dotWidth = m_dotsTextBlock.DesiredSize.Width;
                                        if (childIndex == (Children.Count - 2))
                                        {
                                            UIElement nextChild = Children[childIndex + 1];
                                            if (nextChild.DesiredSize.Width < dotWidth)
                                            {
                                                dotWidth = nextChild.DesiredSize.Width;
                                            }
                                        }
                                        childAndDotWidth += dotWidth;
                                    }

                                    // The dots take the child's place at the start of the line.
                                    if (arrangePoint.X + childAndDotWidth > finalSize.Width)
                                    {
                                        // Show dots 
                                        m_dotsTextBlock.Arrange (
                                            new Rect (
                                                arrangePoint,
                                                new Point (arrangePoint.X + m_dotsTextBlock.DesiredSize.Width, 
                                                           arrangePoint.Y + m_dotsTextBlock.DesiredSize.Height)));
                                        m_dotsTextBlock.Opacity = 1;
                                        bLimitReached = true;
                                        m_bAllTextDisplayed = false;

                                        // Don't show current child (instead of breaking to keep remaining arranged children correct)
                                        child.Opacity = 0;
                                        child.IsHitTestVisible = false;
                                        continue;
                                    }
                                }
                                arrangePoint.X += child.DesiredSize.Width;

                                // Does the size fit on the line?
                                if (childIndex + 1 < Children.Count)
                                {
                                    // Same look-ahead as measure, using stored sizes.
                                    UIElement nextChild = Children[childIndex + 1];
                                    double nextChildWidth = nextChild.DesiredSize.Width;
                                    TextBlock tbNextChild = nextChild as TextBlock;

                                    // if not enough space for long word then add dots
                                    if (m_bForceDots || childIndex + 1 < Children.Count - 1)
                                    {
                                        // The dots width is added on the last line unless the next
                                        // child is the final one and ForceDots is off.
                                        if (m_maxLineCount > 0 && lineCount == m_maxLineCount - 1 &&
                                            m_dotsTextBlock != null)
                                        {
                                            nextChildWidth += m_dotsTextBlock.DesiredSize.Width;
                                        }
                                    }

                                    bool forceNewLine = tbNextChild != null && tbNextChild.Text == "\n";
                                    // Either the next child overflows or a "\n" follows.
                                    if (arrangePoint.X + nextChildWidth > finalSize.Width | forceNewLine)
                                    {
                                        // if no text is left to show and new line start then set the width
                                        bool bAlreadyArranged = false;
                                        if (m_maxLineCount > 0 && lineCount == m_maxLineCount - 1 &&
                                            m_dotsTextBlock != null)
                                        {
                                            // Check if all child could not fit
                                            double nextChildrenWidth = 0;
                                            // On the last line the widths of all remaining
                                            // children are summed without dots; if they fit after
                                            // the current X, the line goes on and no dots are
                                            // shown. Example: X at 80 of 100, next children 10 and
                                            // 8, dots 12: 10 + 12 gives 102, but 18 gives 98, so
                                            // both are placed on this line.
                                            for (int i = childIndex + 1; i < Children.Count; i++)
                                            {
                                                UIElement nextNextChild = Children[i];
                                                nextChildrenWidth += nextNextChild.DesiredSize.Width;
                                            }

                                            // Otherwise the dots go right after the child just
                                            // placed.
                                            if (arrangePoint.X + nextChildrenWidth > finalSize.Width)
                                            {
                                                // Final dots.
                                                m_dotsTextBlock.Arrange (new Rect (
                                                    arrangePoint,
                                                    new Point (arrangePoint.X + m_dotsTextBlock.DesiredSize.Width, 
                                                               arrangePoint.Y + m_dotsTextBlock.DesiredSize.Height)));
                                                m_dotsTextBlock.Opacity = 1;
                                                bLimitReached = true;
                                                m_bAllTextDisplayed = false;
                                                continue;
                                            }
                                            else
                                            {
                                                // The rest fits on this line, so no wrap follows.
                                                bAlreadyArranged = true;
                                            }
                                        }

                                        // Wrap only on plain overflow; a "\n" child closes its own
                                        // line.
                                        if (!forceNewLine && !bAlreadyArranged)
                                        {
                                            arrangePoint.X = 0;
                                            arrangePoint.Y += currentLineHeight;
                                            currentLineHeight = 0;
                                            lineCount++;
                                        }
                                    }
                                    // if (nextChildWidth...)
                                }
                                // if (childIndex + 1 < Children.Count)

                            }
                            // if (childTextBlock...)
                        }
                        // if (LimitReached)
                    }
                    // if (child != m_dotsTextBlock)
                }
                // for

                if (m_bForceDots && m_dotsTextBlock != null)
                {
                    // With ForceDots the dots end at the current point: after the last placed
                    // child or, when content was cut, where they were already placed, since X does
                    // not move once dots are shown.
                    m_dotsTextBlock.Arrange (new Rect (
                        arrangePoint,
                        new Point (arrangePoint.X + m_dotsTextBlock.DesiredSize.Width, 
                                   arrangePoint.Y + m_dotsTextBlock.DesiredSize.Height)));
                    m_dotsTextBlock.Opacity = 1;
                }
            }
            else
            {
                // For now let's assume everything is right aligned, later we could add the baseline support.
                double currentLineWidth = 0;

                // Vertical arrange stacks children in columns using the measure rule on height;
                // helper blocks, if present, are placed like any other child and nothing is
                // hidden.
                for (int i = 0; i < Children.Count; i++)
                {
                    UIElement child = Children[i];

                    // Arrange
                    child.Arrange (new Rect (arrangePoint,
                        new Point (arrangePoint.X + child.DesiredSize.Width, arrangePoint.Y + child.DesiredSize.Height)));
                    if (child.DesiredSize.Width > currentLineWidth)
                    {
                        currentLineWidth = child.DesiredSize.Width;
                    }
                    arrangePoint.Y += child.DesiredSize.Height;

                    // Does the size fit on the line?
                    if (i + 1 < Children.Count)
                    {
                        // Example: height 100, Y at 60 after a child, next child 50 high: 110
                        // exceeds 100, so the next column starts right of the widest child so far.
                        if (arrangePoint.Y + Children[i + 1].DesiredSize.Height > finalSize.Height)
                        {
                            // No, then wrap a new line
                            arrangePoint.Y = 0;
                            arrangePoint.X += currentLineWidth;
                            currentLineWidth = 0;
                        }
                    }
                }
            }

            // The base implementation returns finalSize, so the panel claims all the space it was
            // given.
            return base.ArrangeOverride (finalSize);
        }

        #region Dependency Properties

        /// <summary>
        /// Gets or sets a value that specifies the direction that children are 
        /// arranged in.
        /// </summary>
        public Orientation Orientation
        {
            // Registered without a default value, so it starts at default(Orientation), which is
            // Horizontal; both constructors also set Horizontal.
            get { return (Orientation)GetValue (OrientationProperty); }
            set { SetValue (OrientationProperty, value); }
        }

        /// <summary>
        /// Identifies the Orientation dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register (
                    "Orientation",
                    typeof (Orientation),
                    typeof (DFWrapPanel),
                    new PropertyMetadata (OrientationPropertyChanged));

        /// <summary>
        /// OrientationProperty property changed handler.
        /// </summary>
        /// <param name="d">DFWrapPanel that changed its Orientation.</param>
        /// <param name="e">Event arguments.</param>
        public static void OrientationPropertyChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFWrapPanel source = d as DFWrapPanel;
            if (source != null)
            {
                source.Orientation_private = (Orientation)e.NewValue;
            }
        }

        /// <summary>
        /// private Orientation property of a DFWrapPanel.
        /// </summary>
        protected Orientation Orientation_private
        {
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the max line count of a DFWrapPanel.
        /// </summary>
        public int MaxLineCount
        {
            // The change handler copies the value into m_maxLineCount, which layout reads. It runs
            // only when the value actually changes, so setting the current value does not run
            // Update again.
            get { return (int)GetValue (MaxLineCountProperty); }
            set { SetValue (MaxLineCountProperty, value); }
        }

        /// <summary>
        /// Identifies the MaxLineCount dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxLineCountProperty =
            DependencyProperty.Register (
                    "MaxLineCount",
                    typeof (int),
                    typeof (DFWrapPanel),
                    new PropertyMetadata (MaxLineCountPropertyChanged));

        /// <summary>
        /// MaxLineCountProperty property changed handler.
        /// </summary>
        /// <param name="d">DFWrapPanel that changed its MaxLineCount.</param>
        /// <param name="e">Event arguments.</param>
        public static void MaxLineCountPropertyChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFWrapPanel source = d as DFWrapPanel;
            if (source != null)
            {
                source.MaxLineCount_private = (int)e.NewValue;
            }
        }

        /// <summary>
        /// private MaxLineCount property of a DFWrapPanel.
        /// </summary>
        protected int MaxLineCount_private
        {
            get { return m_maxLineCount; }
            set
            {
                // Update adds or removes the helper blocks to match the new limit.
                m_maxLineCount = value;
                Update ();
            }
        }

        /// <summary>
        /// Gets or sets whether a DFWrapPanel forces '...' .
        /// </summary>
        public bool ForceDots
        {
            get { return (bool)GetValue (ForceDotsProperty); }
            set { SetValue (ForceDotsProperty, value); }
        }

        /// <summary>
        /// Identifies the ForceDots dependency property.
        /// </summary>
        public static readonly DependencyProperty ForceDotsProperty =
            DependencyProperty.Register (
                    "ForceDots",
                    typeof (bool),
                    typeof (DFWrapPanel),
                    new PropertyMetadata (ForceDotsPropertyChanged));

        /// <summary>
        /// ForceDotsProperty property changed handler.
        /// </summary>
        /// <param name="d">DFWrapPanel that changed its ForceDots.</param>
        /// <param name="e">Event arguments.</param>
        public static void ForceDotsPropertyChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFWrapPanel source = d as DFWrapPanel;
            if (source != null)
            {
                source.ForceDots_private = (bool)e.NewValue;
            }
        }

        /// <summary>
        /// private ForceDots property of a DFWrapPanel.
        /// </summary>
        protected bool ForceDots_private
        {
            get { return m_bForceDots; }
            set
            {
                // Whether helper blocks exist depends only on the line limit; Update runs again so
                // they match it.
                m_bForceDots = value;
                Update ();
            }
        }

        /// <summary>
        /// Gets or sets the font family of a DFWrapPanel.
        /// </summary>
        public FontFamily FontFamily
        {
            // Measure copies this and the other font properties onto each TextBlock and
            // DFHyperlinkButton child.
            get { return (FontFamily)GetValue (FontFamilyProperty); }
            set { SetValue (FontFamilyProperty, value); }
        }

        /// <summary>
        /// Identifies the FontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty =
            DependencyProperty.Register (
            "FontFamily",
            typeof (FontFamily),
            typeof (DFWrapPanel),
            new PropertyMetadata (new FontFamily ("Arial"), FontFamilyPropertyChanged));

        /// <summary>
        /// FontFamilyProperty property changed handler.
        /// </summary>
        /// <param name="d">DFWrapPanel that changed its FontFamily.</param>
        /// <param name="e">Event arguments.</param>
        public static void FontFamilyPropertyChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFWrapPanel source = d as DFWrapPanel;
            if (source != null)
            {
                source.FontFamily_private = (FontFamily)e.NewValue;
            }
        }

        /// <summary>
        /// private FontFamily property of a DFWrapPanel.
        /// </summary>
        protected FontFamily FontFamily_private
        {
            set
            {
                m_fontFamily = value;
            }
        }

        /// <summary>
        /// Gets or sets the font size of a DFWrapPanel.
        /// </summary>
        public double FontSize
        {
            // Defaults to 10 device-independent units.
            get { return (double)GetValue (FontSizeProperty); }
            set { SetValue (FontSizeProperty, value); }
        }

        /// <summary>
        /// Identifies the FontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register (
            "FontSize",
            typeof (double),
            typeof (DFWrapPanel),
            new PropertyMetadata ((double)10, FontSizePropertyChanged));

        /// <summary>
        /// FontSizeProperty property changed handler.
        /// </summary>
        /// <param name="d">DFWrapPanel that changed its FontSize.</param>
        /// <param name="e">Event arguments.</param>
        public static void FontSizePropertyChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFWrapPanel source = d as DFWrapPanel;
            if (source != null)
            {
                source.FontSize_private = (double)e.NewValue;
            }
        }

        /// <summary>
        /// private FontSize property of a DFWrapPanel.
        /// </summary>
        protected double FontSize_private
        {
            set
            {
                m_fontSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the font style of a DFWrapPanel.
        /// </summary>
        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue (FontStyleProperty); }
            set { SetValue (FontStyleProperty, value); }
        }

        /// <summary>
        /// Identifies the FontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty FontStyleProperty =
            DependencyProperty.Register (
            "FontStyle",
            typeof (FontStyle),
            typeof (DFWrapPanel),
            new PropertyMetadata (FontStylePropertyChanged));

        /// <summary>
        /// FontStyleProperty property changed handler.
        /// </summary>
        /// <param name="d">DFWrapPanel that changed its FontStyle.</param>
        /// <param name="e">Event arguments.</param>
        public static void FontStylePropertyChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFWrapPanel source = d as DFWrapPanel;
            if (source != null)
            {
                source.FontStyle_private = (FontStyle)e.NewValue;
            }
        }

        /// <summary>
        /// private FontStyle property of a DFWrapPanel.
        /// </summary>
        protected FontStyle FontStyle_private
        {
            set
            {
                m_fontStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the FontWeight property of a DFWrapPanel.
        /// </summary>
        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue (FontWeightProperty); }
            set { SetValue (FontWeightProperty, value); }
        }

        /// <summary>
        /// Identifies the FontWeight dependency property.
        /// </summary>
        public static readonly DependencyProperty FontWeightProperty =
            DependencyProperty.Register (
            "FontWeight",
            typeof (FontWeight),
            typeof (DFWrapPanel),
            new PropertyMetadata (FontWeightPropertyChanged));

        /// <summary>
        /// FontWeightProperty property changed handler.
        /// </summary>
        /// <param name="d">DFWrapPanel that changed its FontWeight.</param>
        /// <param name="e">Event arguments.</param>
        public static void FontWeightPropertyChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFWrapPanel source = d as DFWrapPanel;
            if (source != null)
            {
                source.FontWeight_private = (FontWeight)e.NewValue;
            }
        }

        /// <summary>
        /// private FontWeight property of a DFWrapPanel.
        /// </summary>
        protected FontWeight FontWeight_private
        {
            set
            {
                m_fontWeight = value;
            }
        }

        #endregion // Dependency Properties
    }

    /// <summary>
    /// Convenience class to use for dependency properties, may not be necessary
    /// with change notification
    /// </summary>
    public class DependencyPropertyChangedHelper2<PropertyType, OwnerType>
    {
        /// <summary>
        /// Register for notification of changes to a particular property
        /// </summary>
        public static void RegisterForNotification (string propertyName, 
            FrameworkElement element, PropertyChangedCallback callback)
        {
            // Bind to a depedency property
            Binding b = new Binding (propertyName) { Source = element, Mode = BindingMode.TwoWay };
            // A new attached property is registered on every call, under a name of its own, since
            // registering the same name twice for one owner type throws.
            DependencyProperty prop = DependencyProperty.RegisterAttached ("ListenAttached" + propertyName + Guid.NewGuid ().ToString ("N"),
                typeof (PropertyType), typeof (OwnerType),
                new PropertyMetadata (callback));
            // The TwoWay binding has the element as source, so each change of the named property
            // lands in the new attached property on that same element and reaches callback with
            // the element as its DependencyObject. Each call adds a further listener rather than
            // replacing an earlier one.
            element.SetBinding (prop, b);
        }
    }

    /// <summary>
    /// A FrameworkElement that mirrors one property of another object through a TwoWay binding on
    /// its own Value and turns each change into the PropertyValueChanged event.
    /// </summary>
    public class DependencyPropertyChangedHelper<T> : FrameworkElement
    {
        // dependency property

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register ("Value", typeof (T), typeof (DependencyPropertyChangedHelper<T>),
            new PropertyMetadata (default(T), PropertyChangedCallBack));

        /// <summary>
        /// Registered for this type only, so the cast holds.
        /// </summary>
        private static void PropertyChangedCallBack (DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ((DependencyPropertyChangedHelper<T>)obj).OnPropertyValueChanged (e);
        }

        public DependencyPropertyChangedHelper (DependencyObject obj, string propertyName)
        {
            Binding b = new Binding (propertyName);
            b.Source = obj;
            b.Mode = BindingMode.TwoWay;
            // TwoWay also means setting Value writes back to the watched property.
            BindingOperations.SetBinding (this, ValueProperty, b);
        }

        /// <summary>
        /// Raised with the helper as sender, not the watched object; the event arguments carry the
        /// old and new values.
        /// </summary>
        public event DependencyPropertyChangedEventHandler PropertyValueChanged;

        public T Value
        {
            get
            {
                return (T)GetValue (ValueProperty);
            }
            set
            {
                this.SetValue (ValueProperty, value);
            }
        }

        private void OnPropertyValueChanged (DependencyPropertyChangedEventArgs e)
        {
            if (PropertyValueChanged != null)
            {
                PropertyValueChanged (this, e);
            }
        }
    }

    /// <summary>
    /// Visual tree searches and a conversion of an element's position into main window coordinates.
    /// </summary>
    public static class DFVisualUtilities
    {
        /// <summary>
        /// Depth-first search below obj, not testing obj itself: each child is tested and then
        /// searched fully before its next sibling. Example: if the first child holds a match two
        /// levels down and the second child is a match, the deeper one is returned. Returns null
        /// when obj is null or nothing matches.
        /// </summary>
        public static childItem FindChild<childItem> (this DependencyObject obj)
            where childItem : DependencyObject
        {
            if (obj == null)
            {
                return default(childItem);
            }
            // The child count is read from the visual tree, so only visual children are searched.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount (obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild (obj, i);
                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }
                else
                {
                    childItem childOfChild = FindChild<childItem> (child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return default(childItem);
        }

        /// <summary>
        /// Walks up visual parents only, not testing child itself, and returns the nearest ancestor
        /// of the type, or null on reaching the root or when child is null.
        /// </summary>
        public static parentItem FindParent<parentItem> (DependencyObject child)
            where parentItem : DependencyObject
        {
            // Get parent item.
            if (child == null)
            {
                return default(parentItem);
            }
            DependencyObject parentObject = VisualTreeHelper.GetParent (child);

            // we've reached the end of the tree
            if (parentObject == null)
            {
                return default(parentItem);
            }

            // check if the parent matches the type we're looking for
            parentItem parent = parentObject as parentItem;
            if (parent != null)
            {
                return parent;
            }
            // Each step goes one level up, so the search ends at the root.
            return FindParent<parentItem> (parentObject);
        }

        public static Point GetAbsolutePosition (UIElement element)
        {
            Renmevik.Common.Guard.ArgumentNull ("element", element);

            // Maps the element's top-left corner into the coordinates of
            // Application.Current.MainWindow; TransformToVisual throws InvalidOperationException
            // when the two share no common ancestor, so the element has to be in the main window's
            // tree.
            return element.TransformToVisual (System.Windows.Application.Current.MainWindow).Transform (new Point (0, 0));
        }
    }
}
