using System.Globalization;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Determines shots fired and shot hit to calculate accuracy.
    /// </summary>
    public class AccuracyHelper
    {
        #region Properties

        public int Fired { get; private set; }

        public int Hit { get; private set; }

        /// <summary>
        /// No shots fired counts as 100% accuracy, not 0 or a division by zero.
        /// </summary>
        public double Accuracy
        {
            get
            {
                if (Fired == 0)
                    return 1;

                if (Hit == 0)
                    return 0;

                // E.g. 3 hits of 12 fired gives 0.25, shown as 25.00 %.
                return (double)Hit / Fired;
            }
        }

        /// <summary>
        /// Invariant culture keeps the percent format the same on every server.
        /// </summary>
        public string DisplayAccuracy => Accuracy.ToString("P", CultureInfo.InvariantCulture);

        #endregion

        #region Constructor

        public AccuracyHelper(int fired, int hit)
        {
            Fired = fired;
            Hit = hit;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Increments the player's hit.
        /// </summary>
        /// <param name="hit"></param>
        public void IncrementHits(int hit = 1)
        {
            // Negative increments are ignored, so counts never go down this way.
            if (hit < 0)
                hit = 0;

            Hit += hit;
        }

        /// <summary>
        /// Increments the player's fired.
        /// </summary>
        /// <param name="fired"></param>
        public void IncrementFired(int fired = 1)
        {
            if (fired < 0)
                fired = 0;

            Fired += fired;
        }
        #endregion
    }
}
