// Stands in for Android.Widget.ArrayAdapter and ArrayAdapter<T> (Mono.Android): the items kept in a
// list; a row is the layout inflated from the given resource with the item's ToString() in its text
// view.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public partial class ArrayAdapter : BaseAdapter
    {
        private readonly Context m_context;
        private readonly int m_resource;
        private readonly int m_textViewResourceId;
        private readonly List<object> m_objects = new List<object>();

        public ArrayAdapter(Context context, int resource)
            : this(context, resource, 0)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId)
        {
            m_context = context;
            m_resource = resource;
            m_textViewResourceId = textViewResourceId;
        }

        protected ArrayAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context Context
        {
            get { return m_context; }
        }

        public override int Count
        {
            get { return m_objects.Count; }
        }

        internal List<object> Objects
        {
            get { return m_objects; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return m_objects[position] as Java.Lang.Object;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public void Clear()
        {
            m_objects.Clear();
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? LayoutInflater.From(m_context).Inflate(m_resource, parent, false);
            // With no text view id and a row that is not a TextView, the text is silently left
            // unset here, whereas Android throws.
            TextView text = m_textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(m_textViewResourceId);
            if (text != null)
                text.Text = m_objects[position] == null ? null : m_objects[position].ToString();
            return view;
        }
    }

    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource)
            : base(context, resource)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId)
            : base(context, resource, textViewResourceId)
        {
        }

        public ArrayAdapter(Context context, int resource, IList<T> objects)
            : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, T[] objects)
            : this(context, resource, 0, objects)
        {
        }

        /// <summary>
        /// The array's items are copied into the adapter's own list, so Add and Remove work
        /// afterwards; on Android an adapter built from an array is fixed in size and Add throws.
        /// </summary>
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects)
            : this(context, resource, textViewResourceId, (IList<T>)objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
            : base(context, resource, textViewResourceId)
        {
            foreach (T item in objects)
                Objects.Add(item);
        }

        protected ArrayAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new T GetItem(int position)
        {
            return (T)Objects[position];
        }

        public int GetPosition(T item)
        {
            return Objects.IndexOf(item);
        }

        public void Add(T item)
        {
            Objects.Add(item);
            NotifyDataSetChanged();
        }

        public void AddAll(ICollection<T> collection)
        {
            foreach (T item in collection)
                Objects.Add(item);
            NotifyDataSetChanged();
        }

        public void Insert(T item, int index)
        {
            Objects.Insert(index, item);
            NotifyDataSetChanged();
        }

        public void Remove(T item)
        {
            Objects.Remove(item);
            NotifyDataSetChanged();
        }
    }
}
