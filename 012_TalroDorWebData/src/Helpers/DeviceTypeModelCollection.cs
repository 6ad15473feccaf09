using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;


namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class DeviceTypeModelCollection.
    /// </summary>
    /// <seealso cref="IEnumerable{DeviceTypeModel}" />
    public class DeviceTypeModelCollection : IEnumerable<DeviceTypeModel>
    {
        /// <summary>
        /// The device type models
        /// </summary>
        private readonly IEnumerable<DeviceTypeModel> _deviceTypeModels;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTypeModelCollection"/> class.
        /// </summary>
        /// <param name="equipmentGroupModels">The equipment group models.</param>
        public DeviceTypeModelCollection(IEnumerable<EquipmentGroupModel> equipmentGroupModels) : this(
            equipmentGroupModels.SelectMany(x => x.EquipmentModels).Select(x => x.DeviceType))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTypeModelCollection"/> class.
        /// </summary>
        /// <param name="deviceTypes">The device types.</param>
        public DeviceTypeModelCollection(IEnumerable<DeviceType> deviceTypes)
        {
            // Counts how often each DeviceType occurs. An empty input gives an empty collection.
            // Order follows Dictionary enumeration, which is not guaranteed to match first-seen
            // order.
            var dictionary = new Dictionary<DeviceType, int>();
            foreach (var deviceType in deviceTypes)
            {
                if (!dictionary.ContainsKey(deviceType))
                {
                    dictionary.Add(deviceType, 0);
                }

                dictionary[deviceType]++;
            }

            // ToArray materialises the counts once. Later enumerations therefore neither re-run
            // the source query nor see changes made to it. Example: [A, B, A] gives (A,2), (B,1).
            _deviceTypeModels = dictionary.Select(x => new DeviceTypeModel(x.Key, x.Value)).ToArray();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>IEnumerator<DeviceTypeModel>.</returns>
        public IEnumerator<DeviceTypeModel> GetEnumerator()
        {
            return _deviceTypeModels.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
