/*
 * Gives the bonus awarded for each capture, with the rule chosen by game mode in Factory. A fixed
 * rule returns the same bonus on every call. A limited rule counts its own calls and pays the
 * bonus only up to its limit, then pays 0. Because the count lives in the instance, each object
 * from Factory starts counting again from zero.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public abstract class CaptureTubeBonus
    {
        protected int Bonus;

        public abstract int GetBonus();

        protected CaptureTubeBonus(int bonus)
        {
            Bonus = bonus;
        }

        public static CaptureTubeBonus Factory(GameModeType gameModeType)
        {
            switch (gameModeType)
            {
                case GameModeType.BattleQuest:
                case GameModeType.BattleQuestTraining:
                    return new LimitedCaptureTubeBonus(35, 10);
                case GameModeType.BarcodeClimb:
                    return new FixedCaptureTubeBonus(25);
                case GameModeType.PreSeasonVolleyball:
                    return new LimitedCaptureTubeBonus(50, 10);
                case GameModeType.PiatlaKirianWilliams:
                    return new FixedCaptureTubeBonus(500);
                case GameModeType.PreSeasonBasketball:
                    return new LimitedCaptureTubeBonus(50, 10);
                default:
                    return new FixedCaptureTubeBonus(1);
            }
        }

        private class FixedCaptureTubeBonus : CaptureTubeBonus
        {
            public FixedCaptureTubeBonus(int bonus) : base(bonus)
            {
            }


            public override int GetBonus()
            {
                return Bonus;
            }
        }

        private class LimitedCaptureTubeBonus : CaptureTubeBonus
        {
            private readonly int _limit;
            private int _captures;

            public LimitedCaptureTubeBonus(int bonus, int limit) : base(bonus)
            {
                _limit = limit;
            }

            public override int GetBonus()
            {
                // The counter increments before the comparison. With (35, 10), calls 1 through 10
                // return 35 and call 11 onward returns 0.
                return ++_captures <= _limit ? Bonus : 0;
            }
        }
    }
}
