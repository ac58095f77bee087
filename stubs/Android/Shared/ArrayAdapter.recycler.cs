// Stands in for Android.Widget.ArrayAdapter and ArrayAdapter<T> (Mono.Android): a list of items, each shown
// as its text in a row of the given layout (here the inflater's view, with a text view holding the text).
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Widget
{
    public partial class ArrayAdapter : BaseAdapter
    {
        private readonly Context m_context;

        protected ArrayAdapter(Context context)
        {
            m_context = context;
        }

        protected ArrayAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context
        {
            get { return m_context; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return 0; }
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            return convertView;
        }

        public virtual Android.Views.View GetDropDownView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }
    }

    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        private readonly List<T> m_objects = new List<T>();
        private readonly int m_resource;
        private readonly int m_textViewResourceId;

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
            : base(context)
        {
            m_resource = resource;
            m_textViewResourceId = textViewResourceId;
            m_objects.AddRange(objects);
        }

        protected ArrayAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override int Count
        {
            get { return m_objects.Count; }
        }

        public new T GetItem(int position)
        {
            return m_objects[position];
        }

        public void Clear()
        {
            m_objects.Clear();
            NotifyDataSetChanged();
        }

        public void AddAll(ICollection<T> collection)
        {
            m_objects.AddRange(collection);
            NotifyDataSetChanged();
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            Android.Views.View view = convertView ?? Android.Views.LayoutInflater.From(Context).Inflate(m_resource, parent, false);
            TextView text = view.FindViewById<TextView>(m_textViewResourceId);
            if (text != null)
                text.Text = m_objects[position].ToString();
            return view;
        }
    }
}
