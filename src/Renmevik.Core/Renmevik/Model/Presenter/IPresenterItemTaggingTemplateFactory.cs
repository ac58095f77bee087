/*
 * Mirrors the presenter item factory for tagging templates, with a settable default-name delegate
 * and a temporary-template creator that takes the extension flag.
 */
using System;

namespace Renmevik.Model.Presenter
{
    public interface IPresenterItemTaggingTemplateFactory
    {
        #region Creation accessors

        System.Func<IPresenterItemTaggingTemplate, string> DefaultNameSetterForPITaggingTemplate { get; set; }

        IPresenterItemTaggingTemplate CreateTempTaggingTemplate( bool bCreateExtension );

        #endregion Creation accessors
    }
}
