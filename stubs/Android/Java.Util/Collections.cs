// Stands in for Java.Util.Collections (Mono.Android, java.util.Collections): List(Enumeration).
using System.Collections;

namespace Java.Util
{
    public partial class Collections : Java.Lang.Object
    {
        /// <summary>
        /// The elements of the enumeration, in the order it returns them.
        /// </summary>
        public static IList List(IEnumeration e)
        {
            ArrayList list = new ArrayList();
            while (e.HasMoreElements)
            {
                list.Add(e.NextElement());
            }
            return list;
        }
    }
}
