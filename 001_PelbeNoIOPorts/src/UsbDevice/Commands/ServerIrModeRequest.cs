/*
 * Picks the IR mode request text for a device type. The five HoverMatch and Nova types in the
 * table ask with "ir output", RasSprocket asks with "GUN_OUTPUT_MODE", and every other type falls
 * back to "ir mode"; all end in a carriage return. Each instance builds the table in its
 * constructor and reads it every time Command is used.
 */
using System.Collections.Generic;

using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerIrModeRequest : DeviceCommand
    {
        private readonly DeviceType _deviceType;

        private readonly Dictionary<DeviceType, string> _outputModeCommands;

        public ServerIrModeRequest(IFentetroCommunicator communicator, DeviceType deviceType)
            : base(UsbDeviceCommandType.ServerHeroBlastIrMode, communicator)
        {
            _deviceType = deviceType;

            // Keyed by device type, so each type can appear only once; a duplicate key in this
            // initializer would throw at construction.
            _outputModeCommands = new Dictionary<DeviceType, string>
                                  {
                                      {
                                          DeviceType.HoverMatch,
                                          "ir output\r"
                                      },

                                      {
                                          DeviceType.NovaSkirmish,
                                          "ir output\r"
                                      },
                                      {
                                          DeviceType.NovaStrobeMbd,
                                          "ir output\r"
                                      },
                                      {
                                          DeviceType.NovaStrobeP96,
                                          "ir output\r"
                                      },
                                      {
                                          DeviceType.NovaStrobeP95Mbd,
                                          "ir output\r"
                                      },
                                      {
                                          DeviceType.RasSprocket,
                                          "GUN_OUTPUT_MODE\r"
                                      }
                                  };
        }

        protected override string Command
        {
            get
            {
                string command;

                // The indexer repeats the lookup only after TryGetValue has found the key, so it
                // cannot throw. A type that is not in the table returns the "ir mode" fallback.
                return !_outputModeCommands.TryGetValue(_deviceType, out command) ? "ir mode\r" : _outputModeCommands[_deviceType];
            }
        }
    }
}
