/*
 * Tracks a consecutive count and the highest count reached. It turns the count into a bonus that
 * begins above a minimum and stops growing at a maximum, 2 and 32 by default.
 */
namespace TalroDor.Web.Data.Models
{
    public class StreakValue
    {
        private const int DefaultMaximum = 32;
        private const int DefaultMinimum = 2;

        private readonly int _maximum;
        private readonly int _minimum;

        public StreakValue() : this(DefaultMinimum, DefaultMaximum)
        {
        }

        public StreakValue(int minimum, int maximum)
        {
            _minimum = minimum;
            _maximum = maximum;
        }

        /// <summary>
        /// With the defaults, Current 0 to 2 gives 0, 10 gives 8, and 32 or more stays at 30.
        /// </summary>
        public int BonusStreak
        {
            get
            {
                if (Current < _minimum)
                    return 0;

                if (Current < _maximum)
                    return Current - _minimum;

                return _maximum - _minimum;
            }
        }

        public int Current
        {
            get;
            private set;
        }

        public int Largest
        {
            get;
            private set;
        }

        /// <summary>
        /// The comparison is strict, so at Current == 2 this is false, and BonusStreak is 0 there
        /// as well.
        /// </summary>
        public bool HasStreakStarted()
        {
            return Current > _minimum;
        }
        public void Increment()
        {
            Current++;

            if (Current > Largest)
                Largest = Current;
        }

        /// <summary>
        /// Only Current is cleared, so Largest keeps the best streak reached.
        /// </summary>
        public void Reset()
        {
            Current = 0;
        }
    }
}
