/*
 * Walks facilities and then players as one sequence of IGeocoding items, capped at a limit. The
 * public constructor concatenates the two inputs into an array once, so later changes to the
 * source collections are not seen. MoveNext advances an index and sets the cursor.
 * CurrentFacility, CurrentPlayer and IsFacility classify that cursor by a type cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace TalroDor.Web.Data.Models
{
    public class GeocodingEnumerator : IEnumerator<IGeocoding>
    {
        private readonly IGeocoding[] _geocodings;
        private readonly int _limit;
        private IGeocoding _cursor;

        public GeocodingEnumerator(IEnumerable<Facility> facilities, IEnumerable<Player> players, int limit) :
            this(ConcatFacilitiesAndPlayers(facilities, players), limit)
        {
        }

        private GeocodingEnumerator(IGeocoding[] geocodings, int limit)
        {
            _geocodings = geocodings;
            _limit = limit;
            // IsEmpty reflects the full combined array, not the limit, so a limit of zero on
            // non-empty input still reports false.
            IsEmpty = !_geocodings.Any();
        }

        public int Count
        {
            get
            {
                // Count is the total item count and ignores the limit: with 10 items and a limit
                // of 3 it returns 10, while MoveNext yields only 3.
                return _geocodings.Length;
            }
        }

        public Facility CurrentFacility
        {
            get
            {
                return _cursor as Facility;
            }
        }

        public Player CurrentPlayer
        {
            get
            {
                return _cursor as Player;
            }
        }

        public bool IsDone
        {
            get;
            private set;
        }

        public bool IsEmpty
        {
            get;
            private set;
        }

        public bool IsFacility
        {
            get
            {
                return CurrentFacility != null;
            }
        }

        private int _index = -1; 

        #region IEnumerator<IGeocoding> Members

        public IGeocoding Current
        {
            get
            {
                return _cursor;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return _cursor;
            }
        }

        public bool MoveNext()
        {
            _index++;

            // Both bounds are checked. With 5 items and a limit of 3, indexes 0 to 2 succeed and
            // index 3 ends the walk. A limit of zero or less ends it on the first call.
            if (_index < _geocodings.Length && _index < _limit)
            {
                _cursor = _geocodings[_index];
            }
            else
            {
                IsDone = true;
                _cursor = null;
            }

            return _cursor != null;
        }

        public void Reset()
        {
            // Reset rewinds the index and the cursor but leaves IsDone as it was.
            _index = -1;
            _cursor = null;
        }

        #endregion

        private static IGeocoding[] ConcatFacilitiesAndPlayers(IEnumerable<Facility> facilities, IEnumerable<Player> players)
        {
            return facilities.Concat<IGeocoding>(players).ToArray();
        }
    }
}
