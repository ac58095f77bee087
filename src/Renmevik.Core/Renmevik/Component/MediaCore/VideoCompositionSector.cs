using System.Collections.Generic;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;

namespace Renmevik.Component.MediaCore
{   
   /// <summary>
   /// This is the building block for sections
   /// It is here that we store information about the drawing documents supporting punctual data 
   /// (as well as sketching data on replay views)
   /// </summary>
   public class VideoCompositionSector
   {
      // Model
      private IPresenterItemSector m_sector;

      // Keep track of each sector view proxy node (sketches, etc)
      private Dictionary<int, IProxyNode> m_sectorProxyNodes;

      // Keep track of recording and sector indices
      private int m_sectionIndex;
      private int m_sectorIndex;

		public VideoCompositionSector(IPresenterItemSector sector, int sectionIndex, int sectorIndex)
		{
			m_sector = sector;

			m_sectionIndex = sectionIndex;
			m_sectorIndex = sectorIndex;

			m_sectorProxyNodes = new Dictionary<int, IProxyNode>();
		}

		/// <summary>
		/// Gets the model
		/// </summary>
		public IPresenterItemSector Sector
		{
			get { return m_sector; }
		}

		public IProxyNode GetSectorProxyNode(int viewIndex)
		{
			IProxyNode proxyNode;

			if (m_sectorProxyNodes.TryGetValue(viewIndex, out proxyNode))
			{
				return proxyNode;
			}

			return null;
		}

		public void CreateOrUpdateVideoCompositionSectorViews()
		{
			foreach (int viewIndex in m_sector.ViewIndices)
			{
				CreateOrUpdateVideoCompositionSectorView(viewIndex);
			}
		}

		public bool CreateOrUpdateVideoCompositionSectorView(int viewIndex)
		{
			bool viewCreated = false;

			// Document
			IDocument document = m_sector.GetViewDrawingDocument(viewIndex);

			// Proxy Node
			IProxyNode proxyNode;
			// A view gets exactly one proxy node; later calls only repoint it to the current
			// drawing document.
			if (!m_sectorProxyNodes.TryGetValue(viewIndex, out proxyNode))
			{
				proxyNode = new ProxyNode(document);
				// Section, sector and view indices make the temporary name distinct across the
				// composition.
				proxyNode.TempName = string.Format("sectorProxyNode_{0}_{1}_{2}", m_sectionIndex, m_sectorIndex, viewIndex);

				m_sectorProxyNodes.Add(viewIndex, proxyNode);

				viewCreated = true;
			}
			else
			{
				proxyNode.Node = document;
			}

			// Start Of Node
			IPresenterItemSection parentSection = m_sector.ParentSection;
			// Times are relative to the parent section; without a parent they stay absolute.
			// Example: parent cue-in 1000 and sector cue-in 1500 give Start 500.
			long parentStartTime = (parentSection != null) ? parentSection.CueIn : 0L;
			long sectorStartTime = m_sector.CueIn - parentStartTime;
			proxyNode.Start = sectorStartTime;

			// End Of Node
			long sectorDuration = m_sector.CueOut - m_sector.CueIn;
			// End keeps the sector's length: cue-in 1500 and cue-out 2300 give End 500 + 800 =
			// 1300.
			proxyNode.End = proxyNode.Start + sectorDuration;

			return viewCreated;
		}

		/// <summary>
		/// Retimes existing proxy nodes after cue changes; views without a node are skipped rather
		/// than created.
		/// </summary>
		public void UpdateRange()
		{
			foreach (KeyValuePair<int, IProxyNode> pair in m_sectorProxyNodes)
			{
				IProxyNode proxyNode = pair.Value;

				// Start Of Node
				IPresenterItemSection parentSection = m_sector.ParentSection;
				long parentStartTime = (parentSection != null) ? parentSection.CueIn : 0L;
				long sectorStartTime = m_sector.CueIn - parentStartTime;
				proxyNode.Start = sectorStartTime;

				// End Of Node
				long sectorDuration = m_sector.CueOut - m_sector.CueIn;
				proxyNode.End = proxyNode.Start + sectorDuration;
			}
		}
	}

}
