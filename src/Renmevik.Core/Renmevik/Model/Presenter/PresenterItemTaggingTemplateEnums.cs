/*
 * Declares the callbacks for tagging-template queries and loads. Query results arrive as a list,
 * as a single template or as a long total count, each with its QueryToken. Loads report either the
 * template with the caller's userState or the template with an exception.
 */
using System;
using System.Collections.Generic;

using Renmevik.Model.Session;
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{	
	public delegate void PresenterItemTaggingTemplateListRetrievedHandler(List<IPresenterItemTaggingTemplate> presenterItemTaggingTemplateList, QueryToken queryToken);
	public delegate void PresenterItemTaggingTemplateRetrievedHandler(IPresenterItemTaggingTemplate presenterItemTaggingTemplate, QueryToken queryToken);
	public delegate void PresenterItemTaggingTemplateTotalCountRetrievedHandler(long presenterItemTaggingTemplateTotalCount, QueryToken queryToken);

	public delegate void TaggingTemplateLoadErrorHandler(IPresenterItemTaggingTemplate piTaggingTemplate, object userState, Exception exception);
	public delegate void TaggingTemplateLoadedHandler(IPresenterItemTaggingTemplate piTaggingTemplate, object userState);
}
