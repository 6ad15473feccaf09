/*
 * Named millisecond durations as int constants; FiveSeconds is 5000 ms.
 */
namespace PelbeNo.Common.Extensions
{
    public static class Milliseconds
    {
        public const int Fifty = 50;
        public const int FiveSeconds = 5000;
        public const int TwoHundred = 200;
        public const int OneSecond = 1000;
    }
}
