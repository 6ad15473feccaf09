/*
 * Holds one preview default as an editable name/value pair and writes the edited value back onto a
 * matching existing record.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Data;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ShowPreviewDefaultViewModel:BaseViewModel<ShowPreviewDefaultViewModel>
    {
        public ShowPreviewDefaultViewModel(ShowPreviewDefault showPreviewDefault)
        {
            VariableName = showPreviewDefault.Name;
            Value = showPreviewDefault.Value;
        }

        public string VariableName
        {
            get { return GetValue<string>(c => c.VariableName); }
            set { SetValue<string>(c => c.VariableName, value); }
        }

        public string Value
        {
            get { return GetValue<string>(c => c.Value); }
            set { SetValue<string>(c => c.Value, value); }
        }

        /// <summary>
        /// Finds the first record whose Name equals VariableName, overwrites its Value in place and
        /// returns that same object; when nothing matches, no record is created and null is
        /// returned.
        /// </summary>
        public ShowPreviewDefault ToShowPreviewDefault(IEnumerable<ShowPreviewDefault> currentDefaults)
        {
            var existingDefault = currentDefaults.FirstOrDefault(x => this.VariableName == x.Name);
            if (existingDefault != null)
            {
                existingDefault.Value = this.Value;
            }

            return existingDefault;
        }
    }
}
