/*
 * Persists settings objects as XML files named after their runtime type, in a Renmevik\Library
 * folder under the user's roaming application data, using XmlSerializer both ways. Loading falls
 * back to a freshly constructed instance when the file is missing or unreadable, and Validate runs
 * on whichever instance is returned. Auto-save subscribes to a settings object's PropertyChanged
 * and keeps one 200 ms DispatcherTimer per object in m_temporised: the first change starts the
 * timer, changes while it runs are absorbed, and the tick writes the file once. Stopping auto-save
 * writes out a pending change before the timer is dropped.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Windows.Input;
using System.Reflection;
using System.Windows.Threading;

#endregion

namespace Renmevik.ViewModel
{
    ///<summary>
    ///Persists versionable settings as XML files and optionally saves them automatically when they change.
    ///</summary>
    public class XmlVersionableSettingsPersister : ViewModelBase, IVersionableSettingsPersister
    {
        /// <summary>
        /// Keyed by the settings instance itself; each timer's Tag holds the same instance, and
        /// that is what the tick saves. An object is auto-saved only while it has an entry here.
        /// </summary>
        private Dictionary<IVersionableSettings, DispatcherTimer> m_temporised;

        #region Constructor

        public XmlVersionableSettingsPersister()
        {
            m_temporised = new Dictionary<IVersionableSettings, DispatcherTimer>();
        }


        #region IVersionableSettingsPersister Member

        /// <summary>
        /// Receives the exceptions that load and save catch and do not rethrow.
        /// </summary>
        public IComponentLogger Logger { get; set; }

        /// <summary>
        /// Each public method passes its argument through Guard.ArgumentNull and hands the returned
        /// value to the matching private Do method.
        /// </summary>
        public IVersionableSettings LoadSettings(Type settingsType)
        {
            return DoLoadSettings(Guard.ArgumentNull("settingsType", settingsType));
        }

        public void SaveSettings(IVersionableSettings settings)
        {
            DoSaveSettings(Guard.ArgumentNull("settings", settings));
        }

        public void StartAutoSaveSettings(IVersionableSettings settings)
        {
            DoStartAutoSaveSettings(Guard.ArgumentNull("settings", settings));
        }

        public void StopAutoSaveSettings(IVersionableSettings settings)
        {
            DoStopAutoSaveSettings(Guard.ArgumentNull("settings", settings)); 
        }

        /// <summary>
        /// Uses create false, so checking for a file never creates the settings folders.
        /// </summary>
        public bool SettingsExists(Type settingsType)
        {
            Guard.ArgumentNull("settingsType", settingsType);

            return File.Exists(GetSettingsFilePath(settingsType, false));
        }

        #endregion

        #region private methods

        private string GetSettingsDirectoryPath(bool create)
        {
            // The folder ends up as ApplicationData\Renmevik\Library. Directories are created only
            // when create is true. Otherwise the path may not exist.
            string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
                create ? Environment.SpecialFolderOption.Create : Environment.SpecialFolderOption.None);
            dirPath = Path.Combine(dirPath, "Renmevik");
            if (!Directory.Exists(dirPath) && create)
            {
                Directory.CreateDirectory(dirPath);
            }

            dirPath = Path.Combine(dirPath, "Library");
            if (!Directory.Exists(dirPath) && create)
            {
                Directory.CreateDirectory(dirPath);
            }

            return dirPath;
        }

        private string GetSettingsFilePath(Type settingsType, bool create)
        {
            return Path.Combine(GetSettingsDirectoryPath(create), GetSettingsFilename(settingsType));
        }

        private string GetSettingsFilePath(IVersionableSettings settings, bool create)
        {
            return Path.Combine(GetSettingsDirectoryPath(create), GetSettingsFilename(settings));
        }

        /// <summary>
        /// Only the short type name is used and the namespace is not part of it; for example, a
        /// class named UserSettings maps to UserSettings.xml.
        /// </summary>
        private static string GetSettingsFilename(Type settingsType)
        {
            return settingsType.Name + ".xml";
        }

        /// <summary>
        /// Uses the runtime type rather than the declared interface, so saving an instance writes
        /// the same file that LoadSettings for that type reads.
        /// </summary>
        private static string GetSettingsFilename(IVersionableSettings settings)
        {
            return settings.GetType().Name + ".xml";
        }


        private IVersionableSettings DoLoadSettings(Type settingsType)
        {
            // With create false no folders are made; a missing folder just makes SettingsExists
            // return false and the default path below is taken.
            string settingsPath = GetSettingsFilePath(settingsType, false);
            IVersionableSettings returned = null;
            if (SettingsExists(settingsType))
            {
                try
                {
                    // The serializer is built for the requested type, so the file must hold XML
                    // for exactly that type; a root mismatch, corrupt content or a type that is
                    // not IVersionableSettings throws and lands in the catch.
                    XmlSerializer serializer = new XmlSerializer(settingsType);

                    using (System.IO.FileStream stream = new System.IO.FileStream(settingsPath, System.IO.FileMode.Open))
                    {
                        returned = (IVersionableSettings)serializer.Deserialize(stream);
                    }
                }
                catch (Exception ex)
                { //we could not load the settings, return a new empty 
                    // The failure is logged and not rethrown; returned stays null, so a broken
                    // file yields a default instance rather than an error.
                    LogHelper.LogException(this.Logger, ex);
                }
            }

            // Reached when there is no file or loading failed. GetConstructor(Type.EmptyTypes)
            // finds only a public parameterless constructor; without one, NotSupportedException
            // reaches the caller, and a constructed object that is not IVersionableSettings fails
            // the cast.
            if (returned == null)
            {
                //create the version with the public constructor
                ConstructorInfo info = settingsType.GetConstructor(Type.EmptyTypes);
                if (info != null)
                {
                    returned = (IVersionableSettings)info.Invoke(null);
                }
                else
                {
                    throw new NotSupportedException("You should provide a public constructor without argument for your settings class");
                }
            }

            // Runs on both loaded and newly constructed instances, so every returned object has
            // passed through Validate.
            returned.Validate();
            
            return returned;
        }

        private void DoSaveSettings(IVersionableSettings settings)
        {
            // Create true makes sure both folder levels exist before the file is opened.
            string settingsPath = GetSettingsFilePath(settings, true);

            try
            {
                // FileMode.Create replaces any existing file of that name with the new content.
                using (FileStream stream = new FileStream(settingsPath, FileMode.Create))
                {
                    using (TextWriter writer = new StreamWriter(stream))
                    {
                        // Serializing by runtime type writes the concrete class's public members,
                        // matching the type DoLoadSettings deserializes with.
                        XmlSerializer serializer = new XmlSerializer(settings.GetType());

                        serializer.Serialize(writer, settings);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, such as a locked or unwritable file, are logged here and not rethrown.
                LogHelper.LogException(this.Logger, ex); 
            }
        }

        private void DoStartAutoSaveSettings(IVersionableSettings settings)
        {
            // Registering the same instance again does nothing, so the PropertyChanged handler is
            // attached only once per instance.
            if (!m_temporised.ContainsKey(settings))
            {
                // The timer belongs to the dispatcher of the thread that calls this method, and
                // its Tick runs on that thread.
                var timer = new DispatcherTimer();
                // The 200 ms wait counts from the first change: changes at 0, 50 and 150 ms give
                // one save at about 200 ms, and a change at 250 ms starts a new 200 ms wait.
                timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                timer.Tick += Timer_Tick;
                // Tag carries the settings so the tick can find what to save without a reverse
                // lookup in the dictionary.
                timer.Tag = settings;

                m_temporised.Add(settings, timer);
                settings.PropertyChanged += Settings_PropertyChanged;
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            if (timer != null)
            {
                // The sender is the timer that fired, so its Tag identifies the settings object.
                SaveSettingsTemporised(timer);
            }
        }

        private void SaveSettingsTemporised(DispatcherTimer timer)
        {
            if (timer != null)
            {
                // Stopping first makes each burst of changes produce one save; the ContainsValue
                // check then skips timers whose settings are no longer registered.
                timer.Stop();
                if (m_temporised.ContainsValue(timer))
                {
                    IVersionableSettings settings = (IVersionableSettings)timer.Tag;                    
                    if (settings != null)
                    {
                        DoSaveSettings(settings);
                    }
                }
            }
        }

        /// <summary>
        /// Any property change of a registered instance starts its timer; while the timer is
        /// already running nothing more happens, so the save comes 200 ms after the first change of
        /// a burst, not after the last. Senders without an entry are ignored.
        /// </summary>
        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IVersionableSettings sets = sender as IVersionableSettings;
            if (sets != null)
            {
                DispatcherTimer timer = null;
                if (m_temporised.TryGetValue(sets, out timer))
                {
                    if (!timer.IsEnabled)
                    {
                        timer.Start();
                    }
                }
            }
        }

        private void DoStopAutoSaveSettings(IVersionableSettings settings)
        {
            // Unsubscribes first, so no further change can restart the timer during the final
            // save.
            settings.PropertyChanged -= Settings_PropertyChanged;
            if (m_temporised.ContainsKey(settings))
            {
                DispatcherTimer timer = m_temporised[settings];
                // A running timer means a change is still waiting, so it is written now instead of
                // being lost; an idle timer means nothing is pending.
                if ((timer != null) && timer.IsEnabled)
                {
                    SaveSettingsTemporised(timer);
                }
                // The timer is stopped at this point, either by SaveSettingsTemporised or because
                // it was already idle, so removing the entry leaves no tick behind.
                m_temporised.Remove(settings);
            }
        }

        #endregion
        #endregion
    }
}
