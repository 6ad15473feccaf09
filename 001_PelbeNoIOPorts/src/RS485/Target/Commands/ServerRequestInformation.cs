/*
 * Asks a target for one kind of information: bootloader version, application version, checksum or
 * operation mode. The constructor chooses the reply type to wait for from that choice. The payload
 * is the request-information command code followed by the InformationType value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerRequestInformation : TargetCommand
    {
        #region Constructors
        /// <summary>
        /// The base gets no response type here; the switch sets ResponseMessageType afterwards
        /// instead. Any InformationType outside the four handled cases throws
        /// ArgumentOutOfRangeException, so no instance is created for it.
        /// </summary>
        public ServerRequestInformation(string destinationAddress, InformationType information) : base(destinationAddress)
        {
            Information = information;
            switch (information)
            {
                case InformationType.BootloaderVersion:
                    // The reply enum member is spelled ClientBootloadVersionResponse. It is the
                    // same type that ClientBootloaderVersionResponse passes to its base.
                    ResponseMessageType = TargetMessageType.ClientBootloadVersionResponse;
                    break;
                case InformationType.ApplicationVersion:
                    ResponseMessageType = TargetMessageType.ClientApplicationVersionResponse;
                    break;
                case InformationType.Checksum:
                    ResponseMessageType = TargetMessageType.ClientChecksumResponse;
                    break;
                case InformationType.OperationMode:
                    ResponseMessageType = TargetMessageType.ClientOperationalModeResponse;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("information");

            }
        }
        #endregion

        #region Public Properties
        public InformationType Information { get; private set; }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte)TargetCommandType.ServerRequestInformation);
            data.AddAsciiByte((byte)Information);
            return data.ToArray();
        }
        #endregion
    }
}
