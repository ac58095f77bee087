// Stands in for Android.App.Dialog, Android.App.AlertDialog (with its Builder) and
// Android.Content.IDialogInterface / DialogClickEventArgs (Mono.Android): a dialog kept as an object
// (title, message, buttons, shown or not); nothing is drawn.
using System;

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object, Android.Content.IDialogInterface
    {
        private readonly Android.Views.Window m_window = new Android.Views.Window();

        public Dialog(Android.Content.Context context)
        {
            Context = context;
        }

        public Android.Content.Context Context { get; private set; }

        public Android.Views.Window Window
        {
            get { return m_window; }
        }

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public virtual void SetTitle(string title)
        {
            Title = title;
        }

        public string Title { get; private set; }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void Show()
        {
            IsShowing = true;
        }

        public void Hide()
        {
            IsShowing = false;
        }

        public void Dismiss()
        {
            IsShowing = false;
        }

        public void Cancel()
        {
            IsShowing = false;
            if (CancelEvent != null)
                CancelEvent(this, EventArgs.Empty);
        }

        public event EventHandler CancelEvent;
    }

    public partial class AlertDialog : Dialog
    {
        protected AlertDialog(Android.Content.Context context)
            : base(context)
        {
        }

        public string Message { get; private set; }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetButton(int whichButton, string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
        {
        }

        public partial class Builder : Java.Lang.Object
        {
            private readonly AlertDialog m_dialog;

            public Builder(Android.Content.Context context)
            {
                m_dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                m_dialog.SetTitle(title);
                return this;
            }

            public Builder SetMessage(string message)
            {
                m_dialog.SetMessage(message);
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                m_dialog.SetCancelable(cancelable);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                return this;
            }

            public AlertDialog Create()
            {
                return m_dialog;
            }

            public AlertDialog Show()
            {
                m_dialog.Show();
                return m_dialog;
            }
        }
    }
}

namespace Android.Content
{
    public partial interface IDialogInterface
    {
        void Dismiss();

        void Cancel();
    }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }
}
