/*
 * WPF user control that serves as a media logger, showing each logged message in its text box on
 * its own line.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Renmevik.Control.Player
{
    public partial class LoggerControl : UserControl, Renmevik.Component.Media.ILogger
    {
        public LoggerControl()
        {
            InitializeComponent();
        }

        #region ILogger Members

        public void Log(string s)
        {
            // Text accumulates without limit, and a null message still adds an empty line.
            m_textBox.Text += s + Environment.NewLine;
        }

        #endregion
    }
}
