/*
 * Contract for a disposable device view model that reports which actions it allows, its name, its
 * serial number and an optional mileage, and that raises InitComplete and PropertyChanged. Refresh
 * takes a force flag and a nullable reassign flag that defaults to false.
 */
using System;
using System.ComponentModel;
using PelbeNo.Windows.Commands;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IConfigurableDeviceViewModel : IDisposable
    {
        bool CanRefresh { get; }

        bool CanUnassign { get; }

        bool CanUpdate { get; }

        string DeviceName { get; }

        bool DisplayMileage { get; }

        long? Mileage { get; }

        RelayCommand RefreshCommand { get; }

        string SerialNumber { get; }

        event EventHandler InitComplete;

        event PropertyChangedEventHandler PropertyChanged;

        void Refresh(bool forceRefresh, bool? reassignLocalId = false);
    }
}
