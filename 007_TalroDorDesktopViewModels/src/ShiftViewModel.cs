/*
 * Presents one shift record as a bindable row. Each property keeps its value in the base view
 * model's store through GetValue and SetValue. The mapping constructor fills these properties from
 * a Shift, converts its times to local time and works out a net total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ShiftViewModel : BaseViewModel<ShiftViewModel>
    {

        public Guid ShiftId
        {
            get { return GetValue<Guid>(c => ShiftId); }
            set { SetValue(c => ShiftId, value); }
        }

        public DateTime Start
        {
            get { return GetValue<DateTime>(c => Start); }
            set { SetValue(c => Start, value); }
        }

        public DateTime End
        {
            get { return GetValue<DateTime>(c => End); }
            set { SetValue(c => End, value); }
        }

        public bool IsChecked
        {
            get { return GetValue<bool>(c => IsChecked); }
            set { SetValue(c => IsChecked, value); }
        }

        public decimal Total
        {
            get { return GetValue<decimal>(c => Total); }
            set { SetValue(c => Total, value); }
        }

        public string EndShiftOwnerUsername
        {
            get { return GetValue<string>(c => EndShiftOwnerUsername); }
            set { SetValue(c => EndShiftOwnerUsername, value); }
        }

        /// <summary>
        /// Leaves every property at its default, for callers that set the values themselves.
        /// </summary>
        public ShiftViewModel()
        {

        }

        public ShiftViewModel(Shift shift)
        {
            ShiftId = shift.Id;
            Start = shift.StartDateTime.ToLocalTime();
            // A shift with no end time gets DateTime.MinValue, so that value marks a shift with no
            // recorded end.
            End = shift.EndDateTime?.ToLocalTime() ?? DateTime.MinValue;
            // Total is the change in cash plus the safe drops. For example, starting 200, ending
            // 500 and drops of 100 and 50 give 300 + 150 = 450. GetValueOrDefault turns a null sum
            // into 0.
            var difference = shift.EndingAmount - shift.StartingAmount;
            var cache_outs = shift.SafeDrops?.Sum(x => x.Amount);
            var total = (decimal?)(difference + cache_outs);
            Total = total.GetValueOrDefault();
            EndShiftOwnerUsername = shift.EndOwner?.UserName;
        }


    }
}
