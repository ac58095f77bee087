using System.Collections.Generic;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// Puts back the database ids of a document read from its file: the document's own id, and
    /// the id of each scene and segment found by its reference id (Document.GetIdUpdaterForDocId).
    /// </summary>
    public class DocumentIdUpdater
    {
        private Dictionary<int, int> m_refIdToDBId = new Dictionary<int, int>();

        public int DocumentDBId { get; set; }

        public void AddMapping(int referenceId, int dbId)
        {
            m_refIdToDBId[referenceId] = dbId;
        }

        public void UpdateDocumentIds(Document document)
        {
            document.SetId(DocumentDBId);

            int dbId;
            foreach (Base.Scene scene in document.Scenes)
            {
                Scene dataScene = scene as Scene;
                if (dataScene != null && m_refIdToDBId.TryGetValue(scene.ReferenceId, out dbId))
                {
                    dataScene.Id = dbId;
                }
            }
            foreach (Base.Segment segment in document.Segments)
            {
                Segment dataSegment = segment as Segment;
                if (dataSegment != null && m_refIdToDBId.TryGetValue(segment.ReferenceId, out dbId))
                {
                    dataSegment.Id = dbId;
                }
            }
        }
    }
}
