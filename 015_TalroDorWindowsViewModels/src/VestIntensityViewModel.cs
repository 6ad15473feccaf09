using System.Linq;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;
using System;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>View model for hit intensity validation view</summary>
    public class VestIntensityViewModel : BaseViewModel<VestIntensityViewModel>
    {

        #region Properties

        /// <summary>Gets or sets a value for the percentage that left lower front of the vest is hit</summary>
        public double FrontLowerLeftPercentage
        {
            get
            {
                return GetValue<double>(c => c.FrontLowerLeftPercentage);
            }

            set
            {
                SetValue(c => c.FrontLowerLeftPercentage, value);
            }
        }

        /// <summary>Gets or sets a value for the percentage that left upper front of the vest is hit</summary>
        public double FrontUpperLeftPercentage
        {
            get
            {
                return GetValue<double>(c => c.FrontUpperLeftPercentage);
            }

            set
            {
                SetValue(c => c.FrontUpperLeftPercentage, value);
            }
        }

        /// <summary>Gets or sets a value for the percentage that right lower front of the vest is hit</summary>
        public double FrontLowerRightPercentage
        {
            get
            {
                return GetValue<double>(c => c.FrontLowerRightPercentage);
            }

            set
            {
                SetValue(c => c.FrontLowerRightPercentage, value);
            }
        }

        /// <summary>Gets or sets a value for the percentage that right upper front of the vest is hit</summary>
        public double FrontUpperRightPercentage
        {
            get
            {
                return GetValue<double>(c => c.FrontUpperRightPercentage);
            }

            set
            {
                SetValue(c => c.FrontUpperRightPercentage, value);
            }
        }

        /// <summary>Gets or sets a value for the percentage that left back of the vest is hit</summary>
        public double LeftBackPercentage
        {
            get
            {
                return GetValue<double>(c => c.LeftBackPercentage);
            }

            set
            {
                SetValue(c => c.LeftBackPercentage, value);
            }
        }

        /// <summary>Gets or sets a value for the percentage that right back of the vest is hit</summary>
        public double RightBackPercentage
        {
            get
            {
                return GetValue<double>(c => c.RightBackPercentage);
            }

            set
            {
                SetValue(c => c.RightBackPercentage, value);
            }
        }

        /// <summary>Gets or sets a value for the percentage that left side of the vest is hit</summary>
        public double LeftSidePercentage
        {
            get
            {
                return GetValue<double>(c => c.LeftSidePercentage);
            }

            set
            {
                SetValue(c => c.LeftSidePercentage, value);
            }
        }

        /// <summary>Gets or sets a value for the percentage that right side of the vest is hit</summary>
        public double RightSidePercentage
        {
            get
            {
                return GetValue<double>(c => c.RightSidePercentage);
            }

            set
            {
                SetValue(c => c.RightSidePercentage, value);
            }
        }

        /// <summary>Gets or sets a value for the percentage that the headband is hit</summary>
        public double HeadbandPercentage
        {
            get
            {
                return GetValue<double>(c => c.HeadbandPercentage);
            }

            set
            {
                SetValue(c => c.HeadbandPercentage, value);
            }
        }

        /// <summary>Gets the last hit location</summary>
        public DeviceHitLocation LastHitLocation
        {
            get
            {
                // With no hits recorded, this returns the default value of the enum rather than
                // null or an exception.
                return _hits.LastOrDefault();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new hit location and calculates new values
        /// </summary>
        public void AddHitLocation(DeviceHitLocation location)
        {
            _hits.Add(location);

            // All values are recalculated after every change because each value depends on the
            // total number of hits.
            CalculatePercentages();
        }

        /// <summary>
        /// Removes the last hit location (if any) and calculates new values
        /// </summary>
        public void RemoveLastHitLocation()
        {
            // Removing with nothing recorded does nothing. It leaves the current values as they
            // are and does not recalculate them.
            if(!_hits.Any())
            {
                return;
            }

            // Hits are removed from the end of the list, so repeated calls undo hits in reverse
            // order of recording.
            _hits.RemoveAt(_hits.Count - 1);
            CalculatePercentages();
        }

        /// <summary>
        /// Calculates the percentages based on the current collected values
        /// </summary>
        private void CalculatePercentages()
        {
            // AllHitsNLEDs and NaturalLightingBlinkerHit are added into every front and back vest
            // zone. One such hit therefore raises all six vest values at once. For example, 1 of 4
            // hits makes each of those zones at least 0.25.
            FrontLowerLeftPercentage = GetPercentage(DeviceHitLocation.FrontCenterLowerLeft) + 
                GetPercentage(DeviceHitLocation.AllHitsNLEDs) + GetPercentage(DeviceHitLocation.NaturalLightingBlinkerHit);

            FrontLowerRightPercentage = GetPercentage(DeviceHitLocation.FrontCenterLowerRight) + 
                GetPercentage(DeviceHitLocation.AllHitsNLEDs) + GetPercentage(DeviceHitLocation.NaturalLightingBlinkerHit);

            // The upper-left value also takes in FrontCenterUpperCenter, while the upper-right
            // value takes in FrontCenterUpperCenterRight.
            FrontUpperLeftPercentage = GetPercentage(DeviceHitLocation.FrontCenterUpperLeft) +
                GetPercentage(DeviceHitLocation.FrontCenterUpperCenter) + 
                GetPercentage(DeviceHitLocation.AllHitsNLEDs) + GetPercentage(DeviceHitLocation.NaturalLightingBlinkerHit);

            FrontUpperRightPercentage = GetPercentage(DeviceHitLocation.FrontCenterUpperRight) +
                GetPercentage(DeviceHitLocation.FrontCenterUpperCenterRight) + 
                GetPercentage(DeviceHitLocation.AllHitsNLEDs) + GetPercentage(DeviceHitLocation.NaturalLightingBlinkerHit);

            LeftBackPercentage = GetPercentage(DeviceHitLocation.BackLeftLower) + 
                GetPercentage(DeviceHitLocation.BackLeftUpper) + 
                GetPercentage(DeviceHitLocation.AllHitsNLEDs) + GetPercentage(DeviceHitLocation.NaturalLightingBlinkerHit);

            RightBackPercentage = GetPercentage(DeviceHitLocation.BackRightUpper) + 
                GetPercentage(DeviceHitLocation.BackRightLower) + 
                GetPercentage(DeviceHitLocation.AllHitsNLEDs) + GetPercentage(DeviceHitLocation.NaturalLightingBlinkerHit);

            // The headband value uses only its own location, so AllHitsNLEDs and
            // NaturalLightingBlinkerHit hits do not count toward it.
            HeadbandPercentage = GetPercentage(DeviceHitLocation.Headband);
        }

        /// <summary>
        /// Gets the percentage that the specified hit location has been hit
        /// </summary>
        private double GetPercentage(DeviceHitLocation location)
        {
            // Every share is a count over all recorded hits. Adding any hit therefore lowers the
            // share of every other location, which is why all zones are recalculated together.
            var count = _hits.Count(loc => loc == location);
            // A location never hit stays at exactly 0, so the 0.1 floor only applies to locations
            // that have been hit. This also keeps the division below from running when the list is
            // empty.
            if(count <=  0)
            {
                return 0;
            }

            // Any zone hit at least once reports no less than 0.1. For example, 1 hit out of 20
            // gives 0.05, which is raised to 0.1. Because of this floor, the shares across all
            // locations can add up to more than 1.
            return Math.Max((double)count / _hits.Count, 0.1);
        }

        #endregion

        #region Fields

        /// <summary>
        /// This list holds hits in recording order and is the only source for every value above.
        /// The properties only store results computed from it.
        /// </summary>
        private readonly List<DeviceHitLocation> _hits = new List<DeviceHitLocation>();

        #endregion
    }
}
