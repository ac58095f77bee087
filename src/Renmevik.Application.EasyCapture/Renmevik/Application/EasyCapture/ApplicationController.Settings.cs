/*
 * Lazily loads the login and drawing settings from the persister on first read, registers each
 * loaded object for automatic saving, and caches it in a controller field so later reads return
 * that same instance.
 */
namespace Renmevik.Application.EasyCapture
{
  using Renmevik.Application.EasyCaptureBase;
  using Renmevik.ViewModel;

  public partial class ApplicationController
  {
    DrawingSettings m_drawingSettings;

    /// <summary>
    /// Loaded once from the persister and saved automatically from then on, like the EasyCapture
    /// settings.
    /// </summary>
    ILoginSettings ReadLoginSettingsInternal()
    {
      // The type test, not a null test, decides: null or any other ILoginSettings implementation
      // held here is replaced by the persisted LoginSettings.
      if (!(m_loginSettings is LoginSettings))
      {
        var loginSettings = (LoginSettings)m_persister.LoadSettings(typeof(LoginSettings));
        m_persister.StartAutoSaveSettings(loginSettings);
        m_loginSettings = loginSettings;
      }
      return m_loginSettings;
    }

    DrawingSettings ReadDrawingSettingsInternal()
    {
      if (m_drawingSettings == null)
      {
        m_drawingSettings = (DrawingSettings)m_persister.LoadSettings(typeof(DrawingSettings));
        m_persister.StartAutoSaveSettings(m_drawingSettings);
      }
      return m_drawingSettings;
    }
  }
}
