/*
 * Wraps a fixed array of target view models and exposes its wired and wireless subsets, positional
 * access and a random pick. Enumeration and indexing see the array differently: the indexer,
 * Length and the random pick cover every element, while enumeration yields only the wireless and
 * then the wired ones.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class TargetViewModelCollection : IEnumerable<TargetViewModel>
    {
        private readonly TargetViewModel[] _targetViewModels;
        private readonly Random _random = new Random();

        #region Constructors

        public TargetViewModelCollection(TargetViewModel[] targetViewModels)
        {
            _targetViewModels = targetViewModels;
            // OfType is deferred, so both subsets are filtered from the array each time they are
            // enumerated.
            TargetWiredViewModels = targetViewModels.OfType<TargetWiredViewModel>();
            TargetWirelessViewModels = targetViewModels.OfType<TargetWirelessViewModel>();
        }

        #endregion

        #region Properties and Indexers

        public int Length
        {
            get { return _targetViewModels.Length; }
        }

        public IEnumerable<TargetWiredViewModel> TargetWiredViewModels { get; }

        public IEnumerable<TargetWirelessViewModel> TargetWirelessViewModels { get; }

        public TargetViewModel this[int index]
        {
            get { return _targetViewModels[index]; }
        }

        #endregion

        #region IEnumerable<TargetViewModel> Members

        public IEnumerator<TargetViewModel> GetEnumerator()
        {
            // Yields all wireless targets first, then all wired ones, whatever their order in the
            // array; an element of neither type is skipped here though Length counts it.
            return (from TargetWirelessViewModel targetWirelessViewModel in TargetWirelessViewModels
                    select targetWirelessViewModel).Cast<TargetViewModel>().Concat(from TargetWiredViewModel targetWiredViewModel in TargetWiredViewModels
                                                                                   select targetWiredViewModel).GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Public Methods

        public TargetViewModel RandomTargetViewModel()
        {
            // Random.Next(Length) returns 0 to Length-1; with an empty array it returns 0 and the
            // indexer throws.
            return this[_random.Next(Length)];
        }

        #endregion
    }
}
