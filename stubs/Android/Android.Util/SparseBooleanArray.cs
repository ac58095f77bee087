// Stands in for Android.Util.SparseBooleanArray (Mono.Android): int keys to booleans, kept in key
// order, as AbsListView.CheckedItemPositions hands them out.
namespace Android.Util
{
    public partial class SparseBooleanArray : Java.Lang.Object
    {
        private readonly System.Collections.Generic.SortedList<int, bool> m_values = new System.Collections.Generic.SortedList<int, bool>();

        public int Size() { return m_values.Count; }
        public int KeyAt(int index) { return m_values.Keys[index]; }
        public bool ValueAt(int index) { return m_values.Values[index]; }
        public bool Get(int key) { bool value; return m_values.TryGetValue(key, out value) && value; }
        public void Put(int key, bool value) { m_values[key] = value; }
        public void Clear() { m_values.Clear(); }
    }
}
