/*
 * Base view model for one selectable device option in a shooting-gallery picker. Its constructor
 * copies the name, type and id out of an ArmoryDevice and keeps the command it is given, so
 * subclasses show a device and react to its selection in the same way.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using TalroDor.Data;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels {
    public abstract class BaseShootingGalleryOptionViewModel : BaseViewModel<BaseShootingGalleryOptionViewModel> {
        protected BaseShootingGalleryOptionViewModel(ArmoryDevice armoryDevice, ICommand selectCommand) {
            DeviceName = armoryDevice.DeviceName;
            DeviceType = armoryDevice.DeviceType;
            SelectCommand = selectCommand;
            Id = armoryDevice.Id;
        }

        public string DeviceName {
            get => GetValue<string>(c => c.DeviceName);
            set => SetValue(c => c.DeviceName, value);
        }

        public DeviceType DeviceType {
            get => GetValue<DeviceType>(c => c.DeviceType);
            set => SetValue(c => c.DeviceType, value);
        }

        /// <summary>
        /// Set once from the device and, unlike the other properties, not kept through
        /// GetValue/SetValue.
        /// </summary>
        public Guid Id { get; private set; }

        public ICommand SelectCommand {
            get => GetValue<ICommand>(c => c.SelectCommand);
            set => SetValue(c => c.SelectCommand, value);
        }
    }
}
