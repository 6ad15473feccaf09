using System.Threading.Tasks; using System.Globalization; using System.Linq; using System;

/// <summary>
/// This is a help class to provide summary of accuracy for different accuracy user stattus of TalroDor.Web.Data
/// </summary>
public class AccuracyHelper
{
    #region properties

    /// <summary>
    /// Gets fired shots of user
    /// </summary>
    public int Fired { get; private set; }

    /// <summary>
    /// Gets hit shots of user
    /// </summary>
    public int Hit { get; private set; }

    /// <summary>
    /// Gets accuracy of user. use 0 if Hit or fired is 0. if hit is more than or equals to fired, return 1.
    /// </summary>
    public double Accuracy
    {
        // Zero checks come first so a zero Fired never reaches the division; negative counts are
        // not guarded.
        get
        {
            // if fired is not been set, or hit is not been se, return 0.
            if (this.Fired == 0 || this.Hit == 0)
                return 0;

            // if hit is larger or equals to fired, return 1
            if (this.Hit == this.Fired || this.Hit > this.Fired)
                return 1;

            // calculate
            return (double)this.Hit / (double)this.Fired;
        }
    }

    /// <summary>
    /// Gets a string representation of accuracy
    /// </summary>
    public string DisplayAccuracy
    {
        // P format multiplies by 100 and uses invariant culture, so 0.25 shows as "25.00 %"
        // whatever the user's locale.
        get { return this.Accuracy.ToString("P", CultureInfo.InvariantCulture); }
    }

    #endregion

    #region constructors

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="fired">Fired shots of user</param>
    /// <param name="hit">Hit shots of user</param>
    public AccuracyHelper(int fired, int hit)
    {
        // set values
        this.Fired = fired;
        // Values are fixed at construction, so Accuracy is recomputed from the same counts on
        // every read.
        this.Hit = hit;
    }

    #endregion
}
