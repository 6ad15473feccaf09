/*
 * A disposable setting with an execution index, a Request action, and a status that can be read
 * through a property and written through SetSettingStatus.
 */
using System;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IDeviceSetting : IDisposable
    {
        int ExecutionIndex { get; }

        SettingStatus SettingStatus { get; }

        void Request();

        void SetSettingStatus(SettingStatus settingStatus);
    }
}
