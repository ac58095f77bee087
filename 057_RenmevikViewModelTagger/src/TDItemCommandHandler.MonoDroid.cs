#define TRACE
#define DEBUG

using Renmevik.Common;
using Presentation;
using Renmevik.Presentation;
using Renmevik.ViewModel;
using Renmevik.Session;
using Renmevik.SessionModel;
using Renmevik.SessionModel.Sector;
using Renmevik.Maths.Geometry;
using Renmevik.Maths.Mathematics;
using Renmevik.UI.Model;
using Renmevik.Common.Collections;
using Renmevik.Maths.Geometry.VLPath;
using Renmevik.Maths.Geometry.Rectangle;
using Renmevik.Drawing.Collections;
using Renmevik.Core.Collections;
using Renmevik.Drawing.Geometry.VLPath;
using Renmevik.MediaPlayback;
using Renmevik.Maths.Geometry.Support;
using Renmevik.MediaComponent;
using Renmevik.Common.IO;
using Renmevik.WebServices.Base;
using Renmevik.MediaComponent.Misc;
using Renmevik.UI;


namespace Renmevik.ViewModel.Tagger
{
    /// <summary>
    /// Handler signature for a sector being added to or deleted from a session; one delegate serves
    /// both cases, so subscribers must read SectorEventArgs rather than the event itself to tell
    /// them apart.
    /// </summary>
    public delegate void SectorDeletedOrAddedEventHandler(object sender, SectorEventArgs e);
}
