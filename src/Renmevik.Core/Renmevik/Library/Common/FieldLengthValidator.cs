/*
 * Checks the text fields of the data model's entities against maximum lengths, acting as a visitor
 * that the model calls once per entity. Most Visit methods test in a fixed order: name,
 * description or file name first, then the keyword list, then uri or thumbnail fields, the last
 * only when uri checking was enabled. The first failure is recorded in ErrorStatus,
 * FaultEntityRefId and FaultEntityReference, and later visits return at once. A caller reads these
 * three properties after the traversal and calls Reset before using the instance again. Scenes
 * also have their device track labels checked, but only when every other scene check passed.
 */
using System;

using Renmevik.Library.Base;

namespace Renmevik.Library.Common
{
    /// <summary>
    /// Description of FieldLengthValidator.
    /// </summary>
    public class FieldLengthValidator : ILocalVisitor
    {
        /// <summary>
        /// Flags, though each visit sets at most one error before later visits return early; the
        /// keyword check can set both keyword flags at once.
        /// </summary>
        [Flags]
        public enum ValidationErrorEnum
        {
            /// <summary>
            /// The early-return guard at the top of every checking Visit method compares against
            /// this value, so any set bit stops further checks.
            /// </summary>
            NoError = 0,
            KeywordOverallTooLong = 0x0001,
            /// <summary>
            /// Maximum length of single keyword is 128 characters
            /// </summary>
            KeywordSingleTooLong = 0x0002,
            /// <summary>
            /// Only ever set when the validator was built with checkUriLength true.
            /// </summary>
            UriTooLong = 0x0004,
            /// <summary>
            /// Also used for over-long media original file names, segment colors and device track
            /// labels, not only names and descriptions.
            /// </summary>
            NameOrDescTooLong = 0x0008
        }

        /// <summary>
        /// Uri and thumbnail lengths are only checked when asked for; name, description and keyword
        /// limits always apply.
        /// </summary>
        public FieldLengthValidator(bool checkUriLength = false)
        {
            m_checkUriLength = checkUriLength;
            // Puts the three result properties into their no-error state, so a new instance starts
            // clean.
            Reset();
        }

        /// <summary>
        /// Clears all three results. It must be called between runs, because after a failure every
        /// Visit method returns without checking anything.
        /// </summary>
        public void Reset()
        {
            ErrorStatus = ValidationErrorEnum.NoError;
            FaultEntityRefId = 0;
            FaultEntityReference = null;
        }


        /// <summary>
        /// Combined error status. Can be set to zero and reused.
        /// </summary>
        public ValidationErrorEnum ErrorStatus { get; private set; }
        /// <summary>
        /// RefId of erroneous data unit
        /// </summary>
        public int FaultEntityRefId { get; private set; }
        /// <summary>
        /// Reference to erroneous data unit
        /// </summary>
        public Object FaultEntityReference { get; private set; }

        
        public void VisitAudioComment(AudioComment comment)
        {
            // Once an error is recorded every visit returns at once, so only the first faulty
            // entity is reported until Reset is called.
            if (ErrorStatus != ValidationErrorEnum.NoError) return;

            // Limits in this class: names 128, descriptions 16384, file names and uris 256,
            // segment color 128, keywords 128 each and 4000 overall, device track labels 64.
            if (!string.IsNullOrEmpty(comment.NameOrDescription) && comment.NameOrDescription.Length > DataModelConstraints.AUDIOCOMMENT_NAME_LENGTH)
            {
                // The guard above means ErrorStatus is still NoError here, so the OR has the same
                // effect as a plain assignment.
                ErrorStatus |= ValidationErrorEnum.NameOrDescTooLong;
                FaultEntityRefId = comment.ReferenceId;
                FaultEntityReference = comment;
            }
            else if (m_checkUriLength && comment.AudioURL != null && comment.AudioURL.AbsoluteUri.Length > DataModelConstraints.AUDIOCOMMENT_PATH_LENGTH)
            {
                ErrorStatus |= ValidationErrorEnum.UriTooLong;
                FaultEntityRefId = comment.ReferenceId;
                FaultEntityReference = comment;
            }
        }

        public void VisitDocument(Document document)
        {
            if (ErrorStatus != ValidationErrorEnum.NoError) return;

            // Documents carry no reference id in this check, so FaultEntityRefId stays 0. Callers
            // must use FaultEntityReference to identify the faulty document.
            if ((document.Name != null && document.Name.Length > DataModelConstraints.MATCH_NAME_LENGTH) ||
                ((document.CommentDescription != null && document.CommentDescription.Length > DataModelConstraints.MATCH_DESCRIPTION_LENGTH)))
            {
                ErrorStatus |= ValidationErrorEnum.NameOrDescTooLong;
                FaultEntityRefId = 0;
                FaultEntityReference = document;
            }
            else if (!ValidateKeywordList(document.Keywords))
            {
                FaultEntityRefId = 0;
                FaultEntityReference = document;
            }
            else if (m_checkUriLength && document.Thumbnail != null && document.Thumbnail.Length > DataModelConstraints.MATCH_THUMBNAIL_PATH_LENGTH)
            {
                ErrorStatus |= ValidationErrorEnum.UriTooLong;
                FaultEntityRefId = 0;
                FaultEntityReference = document;
            }
        }

        public void VisitDrawing(Drawing drawing)
        {
            if (ErrorStatus != ValidationErrorEnum.NoError) return;

            // Drawings have only their image uri checked, so with uri checking off this method
            // never records an error.
            if (m_checkUriLength && drawing.ImageUri != null && drawing.ImageUri.AbsoluteUri.Length > DataModelConstraints.DRAWING_IMAGE_URI_MAX_LENGTH)
            {
                ErrorStatus |= ValidationErrorEnum.UriTooLong;
                FaultEntityRefId = 0;
                FaultEntityReference = drawing;
            }
        }

        /// <summary>
        /// Nothing is checked for file description items.
        /// </summary>
        public void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
        }

        public void VisitMedia(Media media)
        {
            if (ErrorStatus != ValidationErrorEnum.NoError) return;

            // An over-long original file name is reported as NameOrDescTooLong, not UriTooLong.
            if (media.OriginalFilename != null && media.OriginalFilename.Length > DataModelConstraints.MEDIA_ANY_PATH_LENGTH)
            {
                ErrorStatus |= ValidationErrorEnum.NameOrDescTooLong;
                FaultEntityRefId = 0;
                FaultEntityReference = media;
            }
            else if (!ValidateKeywordList(media.Keywords))
            {
                FaultEntityRefId = 0;
                FaultEntityReference = media;
            }
            else if (m_checkUriLength && (media.Thumbnail != null && media.Thumbnail.Length > DataModelConstraints.MEDIA_THUMBNAIL_PATH_LENGTH ||
                                          media.PreviewPDURL != null && media.PreviewPDURL.Length > DataModelConstraints.MEDIA_ANY_PATH_LENGTH ||
                                          media.LocalURL != null && media.LocalURL.Length > DataModelConstraints.MEDIA_ANY_PATH_LENGTH))
            {
                ErrorStatus |= ValidationErrorEnum.UriTooLong;
                FaultEntityRefId = 0;
                FaultEntityReference = media;
            }
        }

        public void VisitScene(Scene scene)
        {
            if (ErrorStatus != ValidationErrorEnum.NoError) return;

            // Unlike documents, scenes, segments, markers and audio comments report their own
            // ReferenceId as FaultEntityRefId.
            if ((scene.Name != null && scene.Name.Length > DataModelConstraints.SCENE_NAME_LENGTH) ||
                ((scene.Description != null && scene.Description.Length > DataModelConstraints.SCENE_DESCRIPTION_LENGTH)))
            {
                ErrorStatus |= ValidationErrorEnum.NameOrDescTooLong;
                FaultEntityRefId = scene.ReferenceId;
                FaultEntityReference = scene;
            }
            else if (!ValidateKeywordList(scene.Keywords))
            {
                FaultEntityRefId = scene.ReferenceId;
                FaultEntityReference = scene;
            }
            else if (m_checkUriLength && scene.Thumbnail != null && scene.Thumbnail.Length > DataModelConstraints.SCENE_THUMBNAIL_PATH_LENGTH)
            {
                ErrorStatus |= ValidationErrorEnum.UriTooLong;
                FaultEntityRefId = scene.ReferenceId;
                FaultEntityReference = scene;
            }
            else
                ProcessDeviceTracks(scene.DeviceTracks);
        }

        public void VisitSegment(Segment segment)
        {
            if (ErrorStatus != ValidationErrorEnum.NoError) return;

            // A segment color that is too long is also reported as NameOrDescTooLong.
            if ((segment.Name != null && segment.Name.Length > DataModelConstraints.SEGMENT_NAME_LENGTH) ||
                ((segment.CommentDescription != null && segment.CommentDescription.Length > DataModelConstraints.SEGMENT_DESCRIPTION_LENGTH)) ||
                (segment.Color != null && segment.Color.Length > DataModelConstraints.SEGMENT_COLOR_MAX_LENGTH))
            {
                ErrorStatus |= ValidationErrorEnum.NameOrDescTooLong;
                FaultEntityRefId = segment.ReferenceId;
                FaultEntityReference = segment;
            }
            else if (!ValidateKeywordList(segment.Keywords))
            {
                FaultEntityRefId = segment.ReferenceId;
                FaultEntityReference = segment;
            }
            else if (m_checkUriLength && segment.Thumbnail != null && segment.Thumbnail.Length > DataModelConstraints.SEGMENT_THUMBNAIL_PATH_LENGTH)
            {
                ErrorStatus |= ValidationErrorEnum.UriTooLong;
                FaultEntityRefId = segment.ReferenceId;
                FaultEntityReference = segment;
            }
        }

        public void VisitMarker(Marker marker)
        {
            if (ErrorStatus != ValidationErrorEnum.NoError) return;

            // The marker limits are written as literal numbers, so changing the
            // DataModelConstraints values does not affect markers.
            if ((marker.Name != null && marker.Name.Length > 128) ||
                ((marker.CommentDescription != null && marker.CommentDescription.Length > 16384)))
            {
                ErrorStatus |= ValidationErrorEnum.NameOrDescTooLong;
                FaultEntityRefId = marker.ReferenceId;
                FaultEntityReference = marker;
            }
            else if (!ValidateKeywordList(marker.Keywords))
            {
                FaultEntityRefId = marker.ReferenceId;
                FaultEntityReference = marker;
            }
            else if (m_checkUriLength && marker.Thumbnail != null && marker.Thumbnail.Length > 256)
            {
                ErrorStatus |= ValidationErrorEnum.UriTooLong;
                FaultEntityRefId = marker.ReferenceId;
                FaultEntityReference = marker;
            }
        }

        public void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
        {
            if (ErrorStatus != ValidationErrorEnum.NoError) return;

            // Only the thumbnail is checked here, and FaultEntityRefId is always 0.
            if (m_checkUriLength && dtp.Thumbnail != null && dtp.Thumbnail.Length > DataModelConstraints.DEVICE_TRACK_PROPERTY_THUMBNAIL_PATH_LENGTH)
            {
                ErrorStatus |= ValidationErrorEnum.UriTooLong;
                FaultEntityRefId = 0;
                FaultEntityReference = dtp;
            }
        }

        /// <summary>
        /// Nothing is checked for graphic data overlays.
        /// </summary>
        public void VisitGraphicDataOverlay(GraphicDataOverlay go)
        {
        }

        private bool ValidateKeywordList(KeywordList kwl)
        {
            // nothing to check
            if (kwl == null) return true;

            // Stays true until an entry is found that is longer than KEYWORD_ITEM_MAX_LENGTH.
            bool singleKeywordsValid = true;
            // After the first too-long entry the remaining keywords are still iterated but not
            // checked.
            foreach (Keyword kw in kwl)
            {
                if (singleKeywordsValid)
                {
                    // Each Keyword is itself enumerated as a sequence of strings, and every one of
                    // those entries is length-checked.
                    foreach (string entry in kw)
                    {
                        if (entry.Length > DataModelConstraints.KEYWORD_ITEM_MAX_LENGTH)
                        {
                            ErrorStatus |= ValidationErrorEnum.KeywordSingleTooLong;
                            singleKeywordsValid = false;
                            break;
                        }
                    }
                }
            }

            bool overallLengthValid = true;
            // The overall limit applies to the length of the combined string from
            // EvalLengthOfDBMappingString, and is checked even after a single keyword failed.
            if (kwl.EvalLengthOfDBMappingString() > 4000)
            {
                ErrorStatus |= ValidationErrorEnum.KeywordOverallTooLong;
                overallLengthValid = false;
            }

            // A false result means at least one keyword flag has been set in ErrorStatus, so
            // callers need not set a flag themselves.
            return singleKeywordsValid && overallLengthValid;
        }

        /// <summary>
        /// Checks the labels in index order and stops at the first one that is too long. With a
        /// limit of 64 and labels of lengths 10, 70 and 80, it stops at index 1. The fault
        /// reference is the whole list, not the track, and FaultEntityRefId is 0.
        /// </summary>
        private bool ProcessDeviceTracks(DeviceTrackList dtl)
        {
            // A null or empty list counts as valid.
            if (dtl == null || dtl.Count == 0) return true;

            for (int i = 0; i < dtl.Count; i++)
            {
                if (dtl[i].Label != null && dtl[i].Label.Length > DataModelConstraints.DEVICE_TRACK_LABEL_LENGTH)
                {
                    ErrorStatus |= ValidationErrorEnum.NameOrDescTooLong;
                    FaultEntityRefId = 0;
                    FaultEntityReference = dtl;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The constructor always overwrites this, so the false here only applies before
        /// construction finishes.
        /// </summary>
        private bool m_checkUriLength = false;
    }
}
