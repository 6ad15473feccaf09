/*
 * Builds per-target settings for a classic shooting-gallery match with a three-stage state
 * machine. The generator keeps one state object per stage and forwards
 * GenerateMatchShootingGalleryClientTargetContext, RandomBool and Reset to the current one. The
 * states read the shared settings back from the generator and draw background and image indexes
 * from its three RandomIndex instances. Each generate call uses one of CountShootingGalleryClients
 * slots in a round. Reset starts the next round and raises the stage level; once the level passes
 * Rounds, stage 0 moves to 1 and stage 1 moves to 2, where it stays.
 */
using System;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels {
    public class ClassicMatchShootingGalleryClientGenerator : IMatchShootingGalleryClientGenerator {
        protected readonly BaseStageState StageOne;
        /// <summary>
        /// Their limits are what CountBackgrounds, CountCivilians and CountTerrorists report.
        /// </summary>
        private readonly RandomIndex _backgroundRandomIndex = new RandomIndex(3);
        private readonly RandomIndex _civilianRandomIndex = new RandomIndex(10);
        private readonly RandomIndex _terroristRandomIndex = new RandomIndex(10);
        /// <summary>
        /// Starts at StageOne and only moves forward, through ChangeToState.
        /// </summary>
        private BaseStageState _currengStage;
        protected BaseStageState StageThree;

        protected BaseStageState StageTwo;


        public ClassicMatchShootingGalleryClientGenerator(int countShootingGalleryClients, int countPlayers,
            int waitBeforeFlipSeconds, double rounds) {
            WaitBeforeFlipSeconds = waitBeforeFlipSeconds;
            CountShootingGalleryClients = countShootingGalleryClients;
            CountPlayers = countPlayers;
            Rounds = rounds;
            // Stages are built after the four assignments because their constructors read the
            // wait, the counts and Rounds through this instance.
            StageOne = new StageOneState(this);
            StageTwo = new StageTwoState(this);
            StageThree = new StageThreeState(this);
            _currengStage = StageOne;
        }


        public int CountBackgrounds => _backgroundRandomIndex.Limit;
        public int CountCivilians => _civilianRandomIndex.Limit;
        public int CountPlayers { get; }

        public int CountShootingGalleryClients { get; }

        public int CountTerrorists => _terroristRandomIndex.Limit;

        public int Level => _currengStage.Level;

        public double Rounds { get; }

        public int Stage => _currengStage.Number;

        public int WaitBeforeFlipSeconds { get; }


        public MatchShootingGalleryClientTargetContext GenerateMatchShootingGalleryClientTargetContext() {
            return _currengStage.GenerateMatchShootingGalleryClientTargetContext();
        }

        /// <summary>
        /// Only the current stage is reset, so a stage reached by a switch runs its first round at
        /// Level 0 with an empty or civilian quota of 0.
        /// </summary>
        public void Reset() {
            _backgroundRandomIndex.Reset();
            _civilianRandomIndex.Reset();
            _terroristRandomIndex.Reset();
            _currengStage.Reset();
        }

        public int GetBackgroundRandomIndex() {
            return _backgroundRandomIndex.Next();
        }

        public int GetCivilianImageIndex() {
            return _civilianRandomIndex.Next();
        }

        public int GetTerroristImageIndex() {
            return _terroristRandomIndex.Next();
        }

        public bool RandomBool() {
            return _currengStage.RandomBool();
        }

        private void ChangeToState(BaseStageState newStageState) {
            _currengStage = newStageState;
        }

        protected abstract class BaseStageState {
            private readonly ClassicMatchShootingGalleryClientGenerator _context;
            private readonly int _maxLimit;
            private readonly Random _random = new Random();

            protected BaseStageState(ClassicMatchShootingGalleryClientGenerator context) {
                _context = context;
                // 1.3 times the base wait, truncated: a 10-second wait gives 13.
                _maxLimit = (int) (context.WaitBeforeFlipSeconds*1.3);
            }

            protected int CountPlayers => _context.CountPlayers;

            protected int CountShootingGalleryClients => _context.CountShootingGalleryClients;

            public int Level { get; protected set; }

            public abstract int Number { get; }

            protected double Rounds => _context.Rounds;

            protected int WaitBeforeFlipSeconds => _context.WaitBeforeFlipSeconds;

            public abstract MatchShootingGalleryClientTargetContext GenerateMatchShootingGalleryClientTargetContext();

            public bool RandomBool() {
                // NextDouble is in [0, 1), so this returns true just under half the time.
                return _random.NextDouble() > 0.5;
            }

            protected void ChangeToStageThree() {
                _context.ChangeToState(_context.StageThree);
            }

            protected void ChangeToStageTwo() {
                _context.ChangeToState(_context.StageTwo);
            }

            protected int GetBackgroundRandomIndex() {
                return _context.GetBackgroundRandomIndex();
            }

            /// <summary>
            /// Empty goes to the default branch and gets image 0 without drawing from an index.
            /// </summary>
            protected int GetImageIndex(ShootingGalleryTargetType shootingGalleryTargetType) {
                switch (shootingGalleryTargetType) {
                    case ShootingGalleryTargetType.Civilian:
                        return _context.GetCivilianImageIndex();
                    case ShootingGalleryTargetType.Terrorist:
                        return _context.GetTerroristImageIndex();
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Random.Next excludes its upper bound, so a 10-second base wait gives 1 to 12 and a
            /// 1-second wait gives 1. A base wait of 0 or less leaves _maxLimit below 1, and
            /// Random.Next then throws ArgumentOutOfRangeException.
            /// </summary>
            protected int GetRandomWaitBeforeFlipSeconds() {
                return _random.Next(1, _maxLimit);
            }

            public abstract void Reset();
        }

        /// <summary>
        /// Stage 0: each slot is a terrorist or empty, and Reset sets the empty count from a
        /// straight line over the level.
        /// </summary>
        private class StageOneState : BaseStageState {
            private readonly double _slope;

            private readonly double _yIntercept;
            private int _counter;
            private int _numberEmpty;

            public StageOneState(ClassicMatchShootingGalleryClientGenerator context)
                : base(context) {
                _counter = CountShootingGalleryClients;

                // The line f(level) = _slope*level + _yIntercept meets f(Rounds) = CountPlayers.
                // For example, 10 clients, 2 players and Rounds 8 give slope -1 and intercept 10,
                // so f(level) = 10 - level. The divisor becomes a double, so equal client and
                // player counts give an infinite or NaN slope instead of an exception.
                _slope = -Rounds/(CountShootingGalleryClients - CountPlayers);
                _yIntercept = CountPlayers - _slope*Rounds;
            }

            public override int Number => 0;

            public override MatchShootingGalleryClientTargetContext GenerateMatchShootingGalleryClientTargetContext() {
                var backgroundIndex = GetBackgroundRandomIndex();
                var shootingGalleryTargetType = ShootingGalleryTargetType.Terrorist;

                // && binds before ||. A slot is empty either by a coin flip while empties remain,
                // or because the remaining empties equal the remaining slots, which forces the
                // rest of the round empty so the quota is filled. Before the first Reset the quota
                // is 0, so every slot in that round is a terrorist.
                if (_numberEmpty > 0 && RandomBool() || _numberEmpty == _counter) {
                    shootingGalleryTargetType = ShootingGalleryTargetType.Empty;
                    _numberEmpty--;
                }

                _counter--;

                // In this stage both the flip wait and the stand-up wait are the base wait.
                return new MatchShootingGalleryClientTargetContext(GetImageIndex(shootingGalleryTargetType),
                    WaitBeforeFlipSeconds, backgroundIndex, shootingGalleryTargetType, WaitBeforeFlipSeconds);
            }

            public override void Reset() {
                // Level is raised before the check, so with Rounds 8 the ninth Reset switches to
                // stage 1. The empty quota is still recomputed here after the switch, but stage 0
                // gets no more calls. With the example line, Level 3 gives 10 - (int)7 = 3 empty
                // slots.
                Level++;
                _counter = CountShootingGalleryClients;

                if (Level > Rounds) {
                    ChangeToStageTwo();
                }

                _numberEmpty = CountShootingGalleryClients - (int) (_slope*Level + _yIntercept);
            }
        }

        /// <summary>
        /// Final stage 2: terrorists and civilians as in stage 1, but the level stops at Rounds and
        /// each target gets a random flip wait.
        /// </summary>
        private class StageThreeState : BaseStageState {
            private readonly double _slope;
            private readonly double _yIntercept;
            private int _counter;
            private int _numberCivilian;


            public StageThreeState(ClassicMatchShootingGalleryClientGenerator context) : base(context) {
                _counter = CountShootingGalleryClients;

                _slope = -Rounds/(CountShootingGalleryClients - CountPlayers);
                _yIntercept = CountPlayers - _slope*Rounds;
            }


            public override int Number => 2;

            public override MatchShootingGalleryClientTargetContext GenerateMatchShootingGalleryClientTargetContext() {
                var backgroundIndex = GetBackgroundRandomIndex();
                var shootingGalleryTargetType = ShootingGalleryTargetType.Terrorist;

                // Same quota rule as stage 0, with civilians in place of empty slots.
                if (_numberCivilian > 0 && RandomBool() || _numberCivilian == _counter) {
                    shootingGalleryTargetType = ShootingGalleryTargetType.Civilian;
                    _numberCivilian--;
                }

                _counter--;
                var imageIndex = GetImageIndex(shootingGalleryTargetType);

                // Flip and stand-up waits always add up to twice the base wait: with a base of 10
                // and a flip wait of 4, stand-up is 16.
                var waitBeforeFlipSeconds = GetRandomWaitBeforeFlipSeconds();
                var waitBeforeStandUpSeconds = WaitBeforeFlipSeconds*2 - waitBeforeFlipSeconds;
                return new MatchShootingGalleryClientTargetContext(imageIndex, waitBeforeFlipSeconds, backgroundIndex,
                    shootingGalleryTargetType, waitBeforeStandUpSeconds);
            }

            public override void Reset() {
                Level++;
                // No later stage exists, so the level is clamped to (int)Rounds and the civilian
                // quota repeats its last value; Rounds 8.5 clamps to 8.
                if (Level > Rounds) {
                    Level = (int) Rounds;
                }

                _counter = CountShootingGalleryClients;

                _numberCivilian = CountShootingGalleryClients - (int) (_slope*Level + _yIntercept);
            }

        }

        /// <summary>
        /// Stage 1: fixed waits as in stage 0, but each slot is a terrorist or a civilian with an
        /// image from the civilian index.
        /// </summary>
        private class StageTwoState : BaseStageState {
            private readonly double _slope;
            private readonly double _yIntercept;
            private int _counter;
            private int _numberCivilian;

            public StageTwoState(ClassicMatchShootingGalleryClientGenerator context) : base(context) {
                _counter = CountShootingGalleryClients;

                _slope = -Rounds/(CountShootingGalleryClients - CountPlayers);
                _yIntercept = CountPlayers - _slope*Rounds;
            }

            public override int Number => 1;

            public override MatchShootingGalleryClientTargetContext GenerateMatchShootingGalleryClientTargetContext() {
                var backgroundIndex = GetBackgroundRandomIndex();
                var shootingGalleryTargetType = ShootingGalleryTargetType.Terrorist;

                if (_numberCivilian > 0 && RandomBool() || _numberCivilian == _counter) {
                    shootingGalleryTargetType = ShootingGalleryTargetType.Civilian;
                    _numberCivilian--;
                }

                _counter--;
                var imageIndex = GetImageIndex(shootingGalleryTargetType);

                return new MatchShootingGalleryClientTargetContext(imageIndex, WaitBeforeFlipSeconds, backgroundIndex,
                    shootingGalleryTargetType, WaitBeforeFlipSeconds);
            }

            public override void Reset() {
                Level++;
                _counter = CountShootingGalleryClients;

                // Moves to stage 2 once Level passes Rounds; stage 2 then starts at Level 0 with a
                // civilian quota of 0 until the next Reset.
                if (Level > Rounds) {
                    ChangeToStageThree();
                }

                _numberCivilian = CountShootingGalleryClients - (int) (_slope*Level + _yIntercept);
            }
        }
    }
}
