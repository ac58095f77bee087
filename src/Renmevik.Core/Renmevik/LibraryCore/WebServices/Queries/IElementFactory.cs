/*
 * Declares a factory that builds query filter objects and keyword template items, plus a visitor
 * pair in which a visitable filter's Accept hands itself to the matching Visit method.
 * QueryFilterJoiner, for example, calls VisitQueryFilterJoiner and then visits its children.
 */
namespace Renmevik.LibraryCore.WebServices.Queries
{
    public interface IElementFactory
    {
        StringQueryFilter CreateStringQueryFilter();
        DateQueryFilter CreateDateQueryFilter();
        QueryFilterJoiner CreateQueryFilterJoiner();
        FullQueryParams CreateFullQueryParams();
        KeywordQueryFilter CreateKeywordQueryFilter();

        // DFPKeywordTemplatesItf library core managed object types
        MiscInfo.DFPKeywordTemplateItem CreateDFPKeywordTemplateItem();
        MiscInfo.DFPKeywordTemplates CreateDFPKeywordTemplates();
        MiscInfo.DFPContentPoolKeywordTemplates CreateDFPContentPoolKeywordTemplates();
    }

    public interface IVisitable
    {
        void Accept(IVisitor localToAssemblyVisitor);
    }

    public interface IVisitor
    {
        void VisitDateQueryFilter(DateQueryFilter filter);
        void VisitKeywordQueryFilter(KeywordQueryFilter filter);
        void VisitQueryFilterJoiner(QueryFilterJoiner joiner);
        void VisitStringQueryFilter(StringQueryFilter filter);
    }
}
