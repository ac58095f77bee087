// Stands in for Android.Widget.ArrayAdapter and ArrayAdapter<T> (Mono.Android): a list of items, each shown
// as its text in a row of the given layout (here the inflater's view, with a text view holding the text).
using System.Collections.Generic;
using System;
using Android.Content;

namespace Android.Widget
{
    public partial class ArrayAdapter : BaseAdapter
    {

        protected ArrayAdapter(Context context)
        {
            m_context = context;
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

        public override int Count
        {
            get { return m_objects.Count; }
        }

        public void Clear()
        {
            m_objects.Clear();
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
