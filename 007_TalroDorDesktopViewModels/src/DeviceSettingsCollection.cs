/*
 * Holds a group of device settings and drives them together. Request and SetAllSettingStatuses
 * visit the settings in ascending ExecutionIndex order. Disposal disposes each setting and empties
 * the list. AreAnyDeviceSettingsProcessing is true while any setting is in PROCESSING status.
 */
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DeviceSettingsCollection : IDisposable
    {
        private readonly List<IDeviceSetting> _deviceSettings = new();
        private bool _disposed = false;

        public bool AreAnyDeviceSettingsProcessing => _deviceSettings.Any(x => x.SettingStatus == SettingStatus.PROCESSING);

        /// <summary>
        /// OrderBy is stable, so settings with equal ExecutionIndex keep the order in which they
        /// were added; the ordering is recomputed on each enumeration.
        /// </summary>
        private IEnumerable<IDeviceSetting> OrderedDeviceSettings => _deviceSettings.OrderBy(x => x.ExecutionIndex);

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns its argument so a caller can add a setting and keep a typed reference in one
        /// expression. A null setting, or one the list already contains by its equality check, is
        /// returned without being added.
        /// </summary>
        public TDeviceSetting Add<TDeviceSetting>(TDeviceSetting deviceSetting) where TDeviceSetting : IDeviceSetting
        {
            if (deviceSetting is not null && !_deviceSettings.Contains(deviceSetting))
            {
                _deviceSettings.Add(deviceSetting);
            }

            return deviceSetting;
        }

        public void Add(IDeviceSetting deviceSetting)
        {
            if (deviceSetting is not null && !_deviceSettings.Contains(deviceSetting))
            {
                _deviceSettings.Add(deviceSetting);
            }
        }

        /// <summary>
        /// An exception from one setting, such as the CombatDesktopException the settings throw on
        /// a null reply, ends the loop and leaves the later settings unrequested.
        /// </summary>
        public void Request()
        {
            foreach(IDeviceSetting deviceSetting in OrderedDeviceSettings)
            {
                deviceSetting.Request();
            }
        }

        public void SetAllSettingStatuses(SettingStatus settingStatus)
        {
            foreach (IDeviceSetting deviceSetting in OrderedDeviceSettings)
            {
                deviceSetting.SetSettingStatus(settingStatus);
            }
        }

        /// <summary>
        /// The lock and the _disposed flag make repeat calls return at once. The settings are
        /// disposed only when disposing is true, which is the case when the call comes from
        /// Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (_disposed) return;

                if (disposing)
                {
                    foreach (IDeviceSetting deviceSetting in _deviceSettings)
                    {
                        deviceSetting.Dispose();
                    }

                    _deviceSettings.Clear();
                }

                _disposed = true;
            }
        }
    }
}
