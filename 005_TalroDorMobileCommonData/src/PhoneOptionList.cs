using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    /// <summary>
    /// Will maintain a list of available options and the selected options by the connection id of the messages.
    /// </summary>
    public class PhoneOptionList<T>
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public Dictionary<string, List<T>> SelectedOptions { get; set; }
        public List<T> Options { get; set; }

        /// <summary>
        /// Every list and dictionary here starts empty, so selecting or querying never meets a null
        /// collection.
        /// </summary>
        public PhoneOptionList() : this(new List<T>(), new Dictionary<string, List<T>>())
        {
            Options = new List<T>();
            SelectedOptions = new Dictionary<string, List<T>>();
        }

        /// <summary>
        /// A null argument is replaced with an empty collection, so callers may pass null for
        /// either one.
        /// </summary>
        public PhoneOptionList(List<T> options, Dictionary<string, List<T>> selectedOptions)
        {
            Options = options ?? new List<T>();
            SelectedOptions = selectedOptions ?? new Dictionary<string, List<T>>();
        }

        /// <summary>
        /// Creates an option list with the given id and name.
        /// </summary>
        public PhoneOptionList(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// ONLY EVER CALL IF THIS OPTION LIST DOES NOT CONTAIN THE NEW CONNECTION ID
        /// </summary>
        public void ReplaceConnectionId(string oldId, string newId)
        {
            if (SelectedOptions.ContainsKey(oldId))
            {
                // The same list instance moves to the new key, so any reference to it held
                // elsewhere still sees later changes.
                SelectedOptions.Add(newId, SelectedOptions[oldId]);
                SelectedOptions.Remove(oldId);
            }
        }


        /// <summary>
        /// Updates the list for a given user
        /// </summary>
        public bool UpdateOptions(string connectionId, List<T> options)
        {
            SelectedOptions[connectionId] = options;
            return true;
        }

        /// <summary>
        /// This adds one option and never adds the same option twice, going by the element's
        /// Equals. It always returns true.
        /// </summary>
        public bool SelectOption(string connectionId, T option)
        {
            // Is already created as part of an option list
            if (SelectedOptions.ContainsKey(connectionId))
            {
                if (!SelectedOptions[connectionId].Contains(option))
                {
                    SelectedOptions[connectionId].Add(option);
                }

                return true;
            }

            SelectedOptions.Add(connectionId, new List<T>() { option });

            return true;
        }

        /// <summary>
        /// This throws KeyNotFoundException for a connection that has never selected anything.
        /// </summary>
        public List<T> GetSelectedOptions(string connectionId)
        {
            return SelectedOptions[connectionId];
        }

        /// <summary>
        /// TrueForAll stops early only on false, and SelectOption always returns true, so every
        /// element gets added. A null Selection throws.
        /// </summary>
        public bool SelectOption(string connectionId, SelectPhoneOption<T> option)
        {
            return option.Selection.TrueForAll(x => SelectOption(connectionId, x));
        }

        public bool UpdateOption(string connectionId, SelectPhoneOption<T> option)
        {
            return UpdateOptions(connectionId, option.Selection);
        }

        /// <summary>
        /// Returns the phone infos where the option was selected.
        /// </summary>
        public List<PhoneInfo> PhonesSelected(T option, List<PhoneInfo> phoneInfos)
        {
            List<string> keys = SelectedOptions
                .Where(x => x.Value.Contains(option))
                .Select(x => x.Key).ToList();

            return phoneInfos.Where(x => keys.Contains(x.ConnectionId)).ToList();
        }

        /// <summary>
        /// Whether an option is selected for a connection.
        /// </summary>
        public bool IsSelected(string connectionId, T option)
        {
            // A missing connection or a null list both count as not selected.
            return SelectedOptions.ContainsKey(connectionId) ? SelectedOptions[connectionId]?.Contains(option) ?? false : false;
        }

        /// <summary>
        /// Clears the selected option for a connection before selecting.
        /// </summary>
        public bool ClearAndSelectOption(string connectionId, SelectPhoneOption<T> option)
        {
            SelectedOptions.Clear();

            SelectOption(connectionId, option);

            return true;
        }

        public bool Clear()
        {
            SelectedOptions.Clear();
            return true;
        }

        /// <summary>
        /// Creates a new option list without any selections.
        /// </summary>
        public PhoneOptionList<T> WithoutSelections()
        {
            return new PhoneOptionList<T>(Id, Name) { Options = Options, SelectedOptions = new Dictionary<string, List<T>>() };
        }

        /// <summary>
        /// This is true if any connection has selected the option.
        /// </summary>
        public bool IsSelected(T option)
        {
            return SelectedOptions.Any(x => x.Value.Contains(option));
        }

        public static PhoneOptionList<T> WithOptions(PhoneOptionList<T> start, List<T> options, Dictionary<string, List<T>> selectedOptions)
        {
            return new PhoneOptionList<T>(start.Id, start.Name) { Options = options ?? new List<T>(), SelectedOptions = selectedOptions ?? new Dictionary<string, List<T>>() };
        }
    }
}
