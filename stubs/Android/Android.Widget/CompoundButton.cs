// Stands in for Android.Widget.CompoundButton, RadioButton, CheckBox and Switch (Mono.Android): a
// two-state button whose state is kept as a value; setting Checked raises CheckedChange when the state
// changes, as a tap does on a device.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public abstract partial class CompoundButton : Button
    {
        private bool m_checked;

        protected CompoundButton(Context context) : base(context) { }
        /// <summary>
        /// attrs and defStyle are dropped here, so no layout attributes are applied; Android passes
        /// them on to its base class.
        /// </summary>
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyle) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked == value)
                    return;
                m_checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(this, value));
            }
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(CompoundButton buttonView, bool isChecked)
            {
                ButtonView = buttonView;
                IsChecked = isChecked;
            }

            public CompoundButton ButtonView { get; private set; }
            public bool IsChecked { get; private set; }
        }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }
}
