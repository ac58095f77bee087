/*
 * Settings for one conversion job: the input as a drawing document or path, the output path,
 * encoding profile and options, cue-in and cue-out bounds, a special position and the output media
 * properties.
 */
using System;

namespace Renmevik.Component.Media
{
    public interface IConversionDocument
    {
        Renmevik.Model.Drawing.IDocument InputDrawingDocument { get; set; }
        Uri InputPath { get; set; }

        Uri OutputPath { get; set; }
        IEncodingProfile EncodingProfile { get; set; }
        IEncodingOptions EncodingOptions { get; set; }

        long CueIn { get; set; }

        long CueOut { get; set; }

        long SpecialPosition { get; set; }

        Library.Base.MediaProperties OutputMediaProperties { get; set; }
    }
}
