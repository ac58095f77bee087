/*
 * Groups query filters into a tree node that combines its children with And or Or, owns them
 * through their Parent link, and serializes the whole subtree as XML. Add, Remove and Clear keep
 * each child's Parent in step with membership, so a filter sits in at most one joiner. Cloning and
 * reading children go through the element factory, letting a factory supply derived types. Reading
 * expects the order that writing produces: base fields, then the operator, then the child list.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;

namespace Renmevik.LibraryCore.WebServices.Queries
{
    /// <summary>
    /// Implements ICollection so callers can add and enumerate child filters directly; the
    /// collection is never read-only, and Add refuses null items.
    /// </summary>
    public class QueryFilterJoiner : QueryFilterBase, ICollection<QueryFilterBase>
    {
        //------------------------
        //
        // Public classes, enumeration and interfaces
        //
        //------------------------
        #region Public classes, enumeration and interfaces

        public enum BooleanOpEnum { And = 1, Or = 2 }

        #endregion

        //-------------------------
        //
        // Public constructor
        //
        //-------------------------
        #region Public constructor

        public QueryFilterJoiner()
            : this(DefaultFactory.Instance)
        {
        }

        #endregion

        //--------------------------
        //
        // Public methods
        //
        //--------------------------
        #region Public methods

        /// <summary>
        /// Removes all items in the collection
        /// </summary>
        public void Clear()
        {
            // Detaching every member first lets those filters be added to another joiner
            // afterwards, since Add refuses any item whose Parent is already set.
            foreach (QueryFilterBase value in this.m_list)
            {
                // remove parent book keeping from member
                value.Parent = null;
            }

            this.m_list.Clear();
        }

        /// <summary>
        /// Boolean grouping operation: And and Or
        /// </summary>
        public BooleanOpEnum BooleanOperation
        {
            get { return this.m_booleanOperation; }
            set { this.m_booleanOperation = value; }
        }

        public bool Equals(QueryFilterJoiner other)
        {
            // Cheap checks come first: base fields, operator and child count must all match before
            // any child is compared.
            if (!base.Equals(other) || this.m_booleanOperation != other.m_booleanOperation || this.Count != other.Count)
            {
                return false;
            }

            var thisIterator = this.GetEnumerator();
            var otherIterator = other.GetEnumerator();
            // Counts are already equal, so both enumerators end together; children are compared in
            // order, so the same filters in a different order make the joiners unequal.
            while (thisIterator.MoveNext() && otherIterator.MoveNext())
            {
                // A null slot matches only a null slot; otherwise the child's own Equals decides,
                // recursing into nested joiners.
                if (thisIterator.Current == null)
                {
                    if (otherIterator.Current != null)
                    {
                        return false;
                    }
                }
                else if (!thisIterator.Current.Equals(otherIterator.Current))
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object other)
        {
            var derivedObj = other as QueryFilterJoiner;
            if (derivedObj == null)
            {
                return false;
            }

            return this.Equals(derivedObj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();   // to get rid of compiler's warning (we need to compare more code has to be added if/when every its member is added)
        }

        public override QueryFilterBase DeepClone()
        {
            // Creating the copy through the factory lets a custom factory produce its own joiner
            // subtype before the shared copy logic fills it.
            var clone = this.Factory.CreateQueryFilterJoiner();
            this.InternalDeepCopyTo(clone);

            return clone;
        }

        public override void Accept(IVisitor localToAssemblyVisitor)
        {
            // Visits this node first and then each child in list order, and a child joiner repeats
            // the same, giving a pre-order walk of the whole tree.
            localToAssemblyVisitor.VisitQueryFilterJoiner(this);
            foreach (var item in this)
            {
                item.Accept(localToAssemblyVisitor);
            }
        }

        public IEnumerator<QueryFilterBase> GetEnumerator()
        {
            // Reads the list by index and rechecks Count on every step, so unlike the List
            // enumerator it does not throw if the list changes during enumeration.
            for (int i = 0; i < this.m_list.Count; ++i)
            {
                yield return this.m_list[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < this.m_list.Count; ++i)
            {
                yield return this.m_list[i];
            }
        }

        public void Add(QueryFilterBase item)
        {
            if (item == null)
            {
                throw new ArgumentNullException();
            }
            // A filter already owned by any joiner, this one included, is rejected, so the same
            // instance cannot appear twice or in two trees.
            if (item.Parent != null)
            {
                throw new ArgumentException("Provided object is already owned");
            }

            item.Parent = this;
            this.m_list.Add(item);
        }

        public bool Contains(QueryFilterBase item)
        {
            return this.m_list.Contains(item);
        }

        public void CopyTo(QueryFilterBase[] array, int arrayIndex)
        {
            // Copies the child references only; the copied entries keep this joiner as their
            // Parent.
            this.m_list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.m_list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(QueryFilterBase item)
        {
            // Null and absent items return false without changing anything; a found member has its
            // Parent cleared before removal so it can be added elsewhere.
            if (item == null)
            {
                return false;
            }
            int pos = this.m_list.IndexOf(item);
            if (pos == -1)
            {
                return false;
            }

            // remove parent book keeping from member
            this.m_list[pos].Parent = null;

            this.m_list.RemoveAt(pos);
            return true;
        }

        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // Parses the standalone schema text on each call, adds it to the caller's set with a
            // URL resolver, and returns the qualified name of the sqo element in the queries
            // namespace.
            var schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            this.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        public override void ReadXml(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            this.ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        #endregion

        //--------------------------
        //
        // Internal methods
        //
        //--------------------------
        #region Internal methods

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // write base
            base.WriteXmlAsEmbedded(writer);

            // write own
            writer.WriteStartElement(BOOLEANOP_PROPERTIES_ELEMENT_NAME);
            {
                // The operator is written as its integer value, 1 for And and 2 for Or, matching
                // the xs:integer type in the schema.
                writer.WriteValue((int)this.m_booleanOperation);
            }
            writer.WriteEndElement();

            writer.WriteStartElement(QUERYBASE_LIST_ELEMENT_NAME);
            // Each child writes its own top element, so the list can hold different filter element
            // names that the reader later tells apart.
            foreach (QueryFilterBase q in this.m_list)
            {
                q.WriteXml(writer);
            }
            writer.WriteEndElement();
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Resetting first makes reading replace rather than append: an Or joiner with three
            // children that reads content lacking op and qbl ends up And with no children.
            this.InitializeMembers();

            // call base
            base.ReadXmlAsEmbedded(xmlReader);

            // read own
            if (xmlReader.IsStartElement(BOOLEANOP_PROPERTIES_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(BOOLEANOP_PROPERTIES_ELEMENT_NAME);
                {
                    this.m_booleanOperation = (BooleanOpEnum)xmlReader.ReadContentAsInt();
                }
                xmlReader.ReadEndElement();
            }

            if (xmlReader.IsStartElement(QUERYBASE_LIST_ELEMENT_NAME))
            {
                // Must be captured before ReadStartElement: an empty qbl element has no end tag,
                // so ReadEndElement is skipped in that case.
                bool listIsEmpty = xmlReader.IsEmptyElement;
                xmlReader.ReadStartElement(QUERYBASE_LIST_ELEMENT_NAME);
                for (;;)
                {
                    // The factory is given the reader and this joiner's factory; a null result
                    // ends the list, and each created member reads its own XML and is then
                    // attached to this joiner.
                    var member = ReversePolyFactory.CreateInstance(xmlReader, this.Factory);
                    if (member == null)
                    {
                        break;
                    }
                    member.ReadXml(xmlReader);
                    member.Parent = this;
                    this.m_list.Add(member);
                }
                if (!listIsEmpty)
                {
                    xmlReader.ReadEndElement();
                }
            }
        }

        #endregion

        //--------------------------
        //
        // Private instance fields
        //
        //--------------------------
        #region

        private List<QueryFilterBase> m_list;

        private BooleanOpEnum m_booleanOperation = BooleanOpEnum.And;

        #endregion

        //--------------------------
        //
        // Protected constructor
        //
        //--------------------------
        #region Protected constructor

        protected QueryFilterJoiner(IElementFactory factory)
            : base(factory)
        {
            // Both constructors end here; the public one passes the default factory instance,
            // while subclasses can pass another factory that DeepClone and XML reading then use.
            this.m_list = new List<QueryFilterBase>();
            this.m_booleanOperation = BooleanOpEnum.And;
        }

        #endregion

        //--------------------------
        //
        // Protected methods
        //
        //--------------------------
        #region Protected methods

        protected virtual void DerivedDeepCopyTo(QueryFilterJoiner target)
        {
        }

        #endregion

        //--------------------------
        //
        // Private methods
        //
        //--------------------------
        #region Private methods

        void InternalDeepCopyTo(QueryFilterJoiner target)
        {
            // Copies base fields first, then the operator; target.Clear detaches any children the
            // target already had before the clones are added.
            this.DeepCopyTo(target);
            target.m_booleanOperation = this.m_booleanOperation;

            // QueryFilterBase members
            target.Clear();
            foreach (var source in this.m_list)
            {
                // Each child is cloned recursively, so nested joiners get fresh subtrees owned by
                // the target and the source tree is left untouched.
                var item = source.DeepClone();
                item.Parent = target;
                target.m_list.Add(item);
            }

            // Runs last so an override sees a target whose base fields, operator and children are
            // already copied.
            this.DerivedDeepCopyTo(target);
        }

        private void InitializeMembers()
        {
            this.m_booleanOperation = BooleanOpEnum.And;
            this.m_list.Clear();
        }

        #endregion

        //-----------------------------------
        //
        // Internal and private
        // constants and top-level attributes
        //
        //-----------------------------------
        #region Internal and private constants and top-level attributes

        const string NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreQueries";

        internal const string TOP_ELEMENT_NAME = "sqo";

        internal const string XSD_TYPE_NAME = "sqo";

        const string BOOLEANOP_PROPERTIES_ELEMENT_NAME = "op";

        const string QUERYBASE_LIST_ELEMENT_NAME = "qbl";

        const string QUERYBASE_LIST_TYPE_NAME = "qblt";

        /// <summary>
        /// Holds the child-list and sqo types plus the sqo element without a schema wrapper; it
        /// refers to tns:qb without declaring it, so it only works inside a schema that declares qb
        /// and binds tns.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='qblt'>" +
                "<xs:sequence minOccurs='1' maxOccurs='unbounded'>" +
                    "<xs:element ref='tns:qb'/>" +
                "</xs:sequence>" +
            "</xs:complexType>" +

            "<xs:complexType name='sqo'>" +
                "<xs:complexContent mixed='false'>" +
                    "<xs:extension base='tns:qb'>" +
                        "<xs:sequence>" +
                            "<xs:element name='op' type='xs:integer'/>" +
                            "<xs:element name='qbl' type='tns:qblt'/>" +
                        "</xs:sequence>" +
                    "</xs:extension>" +
                "</xs:complexContent>" +
            "</xs:complexType>" +

            "<xs:element name='sqo' nillable='true' type='tns:sqo' substitutionGroup='tns:qb'/>";

        /// <summary>
        /// A complete schema in which qb is an abstract base with la and no elements and sqo
        /// extends it with op and qbl. The substitution group lets an sqo stand wherever a qb is
        /// allowed, which is how joiners nest inside qbl lists.
        /// </summary>
        const string LOCAL_SCHEMA =
            "<xs:schema xmlns:tns='http://schema.renmevik.com/DCPLibraryCoreQueries' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/DCPLibraryCoreQueries' elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
                "<xs:complexType name='qb'>" +
                    "<xs:sequence>" +
                        "<xs:element name='la' type='xs:string' />" +
                        "<xs:element name='no' type='xs:boolean' />" +
                    "</xs:sequence>" +
                "</xs:complexType>" +
                "<xs:element name='qb' abstract='true' type='tns:qb' />" +
                "<xs:complexType name='qblt'>" +
                    "<xs:sequence minOccurs='1' maxOccurs='unbounded'>" +
                        "<xs:element ref='tns:qb'/>" +
                    "</xs:sequence>" +
                "</xs:complexType>" +
                "<xs:complexType name='sqo'>" +
                    "<xs:complexContent mixed='false'>" +
                        "<xs:extension base='tns:qb'>" +
                            "<xs:sequence>" +
                                "<xs:element name='op' type='xs:integer'/>" +
                                "<xs:element name='qbl' type='tns:qblt'/>" +
                            "</xs:sequence>" +
                        "</xs:extension>" +
                    "</xs:complexContent>" +
                "</xs:complexType>" +
                "<xs:element name='sqo' nillable='true' type='tns:sqo' substitutionGroup='tns:qb'/>" +
            "</xs:schema>";
        #endregion

    }

}
