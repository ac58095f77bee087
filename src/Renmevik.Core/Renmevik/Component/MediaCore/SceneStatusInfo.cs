/*
 * Holds a fixed status value together with the scene it describes, and exposes both read-only
 * through the presenter status-info interface. Neither value can change after construction.
 */
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Model.Presenter;

namespace Renmevik.Component.MediaCore
{
    public class SceneStatusInfo : BindableObject, IPresenterItemStatusInfo
    {
        IPresenterItemScene m_scene;
        PresenterItemStatusInfoEnum m_status;

        /// <summary>
        /// Both arguments are stored exactly as passed, with no null check.
        /// </summary>
        public SceneStatusInfo(IPresenterItemScene scene, PresenterItemStatusInfoEnum status)
        {
            m_scene = scene;
            m_status = status;
        }

        public PresenterItemStatusInfoEnum StatusInfo
        {
            get
            {
                return m_status;
            }
        }


        public double ProgressPercent
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public IPresenterItemScene Scene
        {
            get { return m_scene; }
        }
    }
}
