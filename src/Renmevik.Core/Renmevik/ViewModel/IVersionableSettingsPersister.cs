#region

using System;

#endregion

namespace Renmevik.ViewModel
{
    ///<summary>
    ///Loads, saves and automatically saves versionable settings.
    ///</summary>
    public interface IVersionableSettingsPersister : IViewModelBase
    {
        /// <summary>
        /// Never returns null. It falls back to a new instance and throws if the type lacks a
        /// public parameterless constructor.
        /// </summary>
        IVersionableSettings LoadSettings(Type settingsType);

        void SaveSettings(IVersionableSettings settings);

        /// <summary>
        /// Sign the provided settings to automatically save whatever is modified on it
        /// </summary>
        /// <param name="settings">settings that will be autosaved automatically</param>
        void StartAutoSaveSettings(IVersionableSettings settings);
        /// <summary>
        /// Removes the logging of the autosave.
        /// </summary>
        /// <param name="settings"></param>
        void StopAutoSaveSettings(IVersionableSettings settings);

        bool SettingsExists(Type settingsType);
    }
}
