using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Renmevik.Windows.Controls
{
    /// <summary>
    /// Button shown as a link: it displays Text and, when it has a NavigateUri, opens it on click
    /// (in the browser; TargetName names the frame the link was meant for). Command and Click run
    /// as on any button.
    /// </summary>
    public class DFHyperlinkButton : Button
    {
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(DFHyperlinkButton), new PropertyMetadata(TextPropertyChanged));

        public static void TextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFHyperlinkButton)
            {
                ((DFHyperlinkButton)d).Content = (string)e.NewValue;
            }
        }

        public Uri NavigateUri { get; set; }

        public string TargetName { get; set; }

        protected override void OnClick()
        {
            base.OnClick();

            if (NavigateUri != null)
            {
                Process.Start(NavigateUri.AbsoluteUri);
            }
        }
    }
}
