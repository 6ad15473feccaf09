/*
 * Drives one networked shooting-gallery target through a match as a state machine. A context
 * object raises timer, start, stop, reset and mute events, and the client forwards each one to its
 * current state object, which sends UDP payloads to the target and picks the next state. The usual
 * path starts in Ready, which sends the Zigbee target configuration on the first tick, then goes
 * to CountDown, then InGame (waiting WaitBeforeFlipSeconds ticks), then Flip (the target shows for
 * ShowTargetSeconds ticks and scores hits), then Safe or Shot, until a level reset returns it to
 * InGame or Empty. Stop sends any state back to Ready. Timing, image and target-type data come
 * from a target context that is regenerated on every level reset.
 */
using System;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class MatchShootingGalleryClient
    {
        private readonly IMatchShootingGalleryClientStateContext _matchShootingGalleryClientStateContext;
        private readonly ServerTargetConfig _serverTargetConfig;
        /// <summary>
        /// Resolved from Container when each client is constructed. Every ping, show and shot
        /// payload goes out through this service, while the Zigbee configuration goes out through
        /// _serverTargetConfig.Send.
        /// </summary>
        private readonly IShootingGalleryService _shootingGalleryService = Container.GetObject<IShootingGalleryService>();

        /// <summary>
        /// The state that receives every forwarded event. It starts as ReadyState and is replaced
        /// only through ChangeState, which the state objects call themselves.
        /// </summary>
        private BaseMatchShootingGalleryClientState _currentBaseMatchShootingGalleryClientState;

        /// <summary>
        /// Each client creates one instance of every state in its constructor. InGame and Flip keep
        /// their own tick counters, so no instance is shared between clients. CountDownState has
        /// its concrete type so that StartGame can set its Seconds.
        /// </summary>
        protected CountDownMatchShootingGalleryClientState CountDownState;
        protected BaseMatchShootingGalleryClientState EmptyState;
        protected BaseMatchShootingGalleryClientState FlipState;
        protected BaseMatchShootingGalleryClientState InGameState;
        protected BaseMatchShootingGalleryClientState ReadyState;
        protected BaseMatchShootingGalleryClientState SafeState;
        protected BaseMatchShootingGalleryClientState ShotState;

        public MatchShootingGalleryClient(IMatchShootingGalleryClientStateContext matchShootingGalleryClientStateContext,
            string macAddress, string zigbeeAddress)
        {
            MacAddress = macAddress;
            _matchShootingGalleryClientStateContext = matchShootingGalleryClientStateContext;

            matchShootingGalleryClientStateContext.TimmerTick += MatchShootingGalleryClientStateContextTimmerTick;
            matchShootingGalleryClientStateContext.StopGame += MatchShootingGalleryClientStateContextStopGame;
            matchShootingGalleryClientStateContext.ResetLevel += MatchShootingGalleryClientStateContext_ResetLevel;
            matchShootingGalleryClientStateContext.StartGame += MatchShootingGalleryClientStateContext_StartGame;
            matchShootingGalleryClientStateContext.IsMutedChanged +=
                MatchShootingGalleryClientStateContext_IsMutedChanged;
            // This must run before the states are built, because the InGame and Flip constructors
            // read WaitBeforeFlipSeconds and ShowTargetSeconds from this context to seed their
            // counters.
            MatchShootingGalleryClientTargetContext = matchShootingGalleryClientStateContext.Generate();

            InGameState = new InGameMatchShootingGalleryClientState(this);
            CountDownState = new CountDownMatchShootingGalleryClientState(this);
            FlipState = new FlipMatchShootingGalleryClientState(this);
            ReadyState = new ReadyMatchShootingGalleryClientState(this);
            SafeState = new SafeMatchShootingGalleryClientState(this);
            ShotState = new ShotMatchShootingGalleryClientState(this);
            EmptyState = new EmptyMatchShootingGalleryClientState(this);

            _currentBaseMatchShootingGalleryClientState = ReadyState;

            // Starting configuration for the Zigbee target, with lights in isolated mode and the
            // speaker off. It is only sent by ConfigureTarget and ShowTarget, so any later edit to
            // it reaches the target on the next of those calls.
            _serverTargetConfig = new ServerTargetConfig(zigbeeAddress)
            {
                SessionId = 0,
                AcceptHitsFromUnknownSource = true,
                StartLEDMode = LEDMode.Isolated,
                StartLEDParameter = 0,
                StartSpeakerMode = SpeakerMode.Off,
                StartSpeakerParameter = 0,
                OnHitLEDMode = LEDMode.Isolated,
                OnHitLEDParameter = 0,
                OnHitSpeakerMode = SpeakerMode.Off,
                OnHitSpeakerParameter = 0
            };


            // Applies the context's current mute setting to the on-hit speaker fields, so the
            // first configuration sent already matches it.
            MatchShootingGalleryClientStateContext_IsMutedChanged(this, EventArgs.Empty);
        }

        public int BackgroundIndex
        {
            get
            {
                return MatchShootingGalleryClientTargetContext.BackgroundIndex;
            }
        }

        public int ImageIndex
        {
            get
            {
                return MatchShootingGalleryClientTargetContext.ImageIndex;
            }
        }

        public string MacAddress { get; }

        public MatchShootingGalleryClientTargetContext MatchShootingGalleryClientTargetContext { get; set; }

        public ShootingGalleryTargetType ShootingGalleryTargetType
        {
            get
            {
                return MatchShootingGalleryClientTargetContext.ShootingGalleryTargetType;
            }
        }

        /// <summary>
        /// Computed as ShowTargetSeconds times 250; for example, 4 gives 1000. ShowTarget uses this
        /// value as the hit-acceptance timeout.
        /// </summary>
        public uint ShowTargetDurationMilliseconds
        {
            get
            {
                return (uint)(ShowTargetSeconds * 250);
            }
        }

        public int ShowTargetSeconds
        {
            get
            {
                return MatchShootingGalleryClientTargetContext.ShowTargetSeconds;
            }
        }

        public int WaitBeforeFlipSeconds
        {
            get
            {
                return MatchShootingGalleryClientTargetContext.WaitBeforeFlipSeconds;
            }
        }

        /// <summary>
        /// Hit report for this target. The result depends on the current state: Flip scores the hit
        /// and marks the target as shot, while every other state only pings the target with the
        /// shooter's team color.
        /// </summary>
        public void Shot(ShootingGalleryMatchPlayer shootingGalleryMatchPlayer)
        {
            _currentBaseMatchShootingGalleryClientState.Shot(shootingGalleryMatchPlayer);
        }

        /// <summary>
        /// Called only by the nested state classes, which as nested types may reach this private
        /// member.
        /// </summary>
        private void ChangeState(BaseMatchShootingGalleryClientState baseMatchShootingGalleryClientState)
        {
            _currentBaseMatchShootingGalleryClientState = baseMatchShootingGalleryClientState;
        }

        private void ConfigureTarget()
        {
            _serverTargetConfig.Send();
        }

        /// <summary>
        /// Maps a team color to the RGB text sent in ping and shot payloads; for example, Orange
        /// gives "(255,128,0)". Any value not listed throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetColor(TeamColor teamColor)
        {
            switch ( teamColor )
            {
                case TeamColor.Blue :
                    return "(0,0,255)";
                case TeamColor.Green :
                    return "(0,255,0)";
                case TeamColor.Red :
                    return "(255,0,0)";
                case TeamColor.Yellow :
                    return "(255,255,0)";
                case TeamColor.Purple :
                    return "(128,0,128)";
                case TeamColor.Orange :
                    return "(255,128,0)";
                case TeamColor.Grey :
                    return "(128,128,128)";
                case TeamColor.White :
                    return "(255,255,255)";
                default :
                    throw new ArgumentOutOfRangeException("teamColor", teamColor, null);
            }
        }

        /// <summary>
        /// Muted means no beep on hit, and unmuted sets a single beep with parameter 1. Only the
        /// local config changes here; the target sees the change on the next Send.
        /// </summary>
        private void MatchShootingGalleryClientStateContext_IsMutedChanged(object sender, EventArgs e)
        {
            if ( _matchShootingGalleryClientStateContext.IsMuted )
            {
                _serverTargetConfig.OnHitSpeakerMode = SpeakerMode.Off;
                _serverTargetConfig.OnHitSpeakerParameter = 0;
            }
            else
            {
                _serverTargetConfig.OnHitSpeakerMode = SpeakerMode.SingleBeep;
                _serverTargetConfig.OnHitSpeakerParameter = 1;
            }
        }

        /// <summary>
        /// A new target context is drawn first so that the state's ResetLevel shows the new
        /// background, image and type. The InGame and Flip counters are not reseeded here, so new
        /// durations take effect only when their current count runs out.
        /// </summary>
        private void MatchShootingGalleryClientStateContext_ResetLevel(object sender, EventArgs e)
        {
            MatchShootingGalleryClientTargetContext = _matchShootingGalleryClientStateContext.Generate();
            _currentBaseMatchShootingGalleryClientState.ResetLevel();
        }

        /// <summary>
        /// Only stores the countdown length. Leaving Ready still happens on the next timer tick.
        /// </summary>
        private void MatchShootingGalleryClientStateContext_StartGame(object sender, CountDownSecondsEventArg e)
        {
            CountDownState.Seconds = e.Seconds;
        }

        private void MatchShootingGalleryClientStateContextStopGame(object sender, EventArgs e)
        {
            _currentBaseMatchShootingGalleryClientState.Stop();
        }

        /// <summary>
        /// Each timer tick is one step for the current state. InGame and Flip count these ticks
        /// against their seconds settings.
        /// </summary>
        private void MatchShootingGalleryClientStateContextTimmerTick(object sender, EventArgs e)
        {
            _currentBaseMatchShootingGalleryClientState.Tick();
        }

        private void Ping(TeamColor teamColor)
        {
            var udpPayload = new UdpPayload.Builder().Ping(MacAddress, GetColor(teamColor)).Build();
            _shootingGalleryService.Send(udpPayload);
        }

        /// <summary>
        /// Sends the background index, the image index and the target type as its integer value, so
        /// the target shows the scene for this level.
        /// </summary>
        private void ShowAppartment()
        {
            var udpPayload = new UdpPayload.Builder()
                .ShowAppartment(MacAddress, BackgroundIndex, ImageIndex, (int)ShootingGalleryTargetType).Build();
            _shootingGalleryService.Send(udpPayload);
        }

        private void ShowSafeTarget()
        {
            var udpPayload = new UdpPayload.Builder().ShowSafeTarget(MacAddress).Build();
            _shootingGalleryService.Send(udpPayload);
        }

        private void ShowShotTarget(TeamColor teamColor)
        {
            // The boolean tells the target whether the shot target is of the Reward type.
            var udpPayload = new UdpPayload.Builder().ShowShotTarget(MacAddress, GetColor(teamColor),
                ShootingGalleryTargetType.Equals(ShootingGalleryTargetType.Reward)).Build();
            _shootingGalleryService.Send(udpPayload);
        }

        /// <summary>
        /// Sets the hit-acceptance timeout and resends the Zigbee configuration before the show
        /// payload. This way the target accepts hits for ShowTargetDurationMilliseconds with the
        /// current speaker settings.
        /// </summary>
        private void ShowTarget()
        {
            _serverTargetConfig.AcceptHitsTimeoutMs = ShowTargetDurationMilliseconds;
            _serverTargetConfig.Send();
            var udpPayload = new UdpPayload.Builder().ShowTarget(MacAddress).Build();
            _shootingGalleryService.Send(udpPayload);
        }

        /// <summary>
        /// Default behaviour shared by every state. ResetLevel shows the scene, then goes to Empty
        /// for a None target and to InGame otherwise. A shot only pings, Stop goes to Ready, and
        /// Tick does nothing. Safe, Shot and Empty override nothing, so they only wait for a reset
        /// or a stop.
        /// </summary>
        protected abstract class BaseMatchShootingGalleryClientState
        {
            protected MatchShootingGalleryClient MatchShootingGalleryClient;

            protected BaseMatchShootingGalleryClientState(MatchShootingGalleryClient matchShootingGalleryClient)
            {
                MatchShootingGalleryClient = matchShootingGalleryClient;
            }

            public virtual void ResetLevel()
            {
                MatchShootingGalleryClient.ShowAppartment();

                if ( MatchShootingGalleryClient.ShootingGalleryTargetType.Equals(ShootingGalleryTargetType.None) )
                {
                    ChangeToEmpty();
                }
                else
                {
                    ChangeToInGame();
                }
            }

            public virtual void Shot(ShootingGalleryMatchPlayer shootingGalleryMatchPlayer)
            {
                MatchShootingGalleryClient.Ping(shootingGalleryMatchPlayer.TeamColor);
            }

            public virtual void Stop()
            {
                ChangeState(MatchShootingGalleryClient.ReadyState);
            }

            public virtual void Tick()
            {
            }

            protected void ChangeToCountDown()
            {
                ChangeState(MatchShootingGalleryClient.CountDownState);
            }

            protected void ChangeToEmpty()
            {
                ChangeState(MatchShootingGalleryClient.EmptyState);
            }

            protected void ChangeToFlip()
            {
                ChangeState(MatchShootingGalleryClient.FlipState);
            }

            protected void ChangeToInGame()
            {
                ChangeState(MatchShootingGalleryClient.InGameState);
            }

            protected void ChangeToReady()
            {
                ChangeState(MatchShootingGalleryClient.ReadyState);
            }

            protected void ChangeToSafe()
            {
                ChangeState(MatchShootingGalleryClient.SafeState);
            }

            protected void ChangeToShot()
            {
                ChangeState(MatchShootingGalleryClient.ShotState);
            }

            /// <summary>
            /// Goes through the outer client's private ChangeState, which swaps the object that
            /// receives events.
            /// </summary>
            private void ChangeState(BaseMatchShootingGalleryClientState baseMatchShootingGalleryClientState)
            {
                MatchShootingGalleryClient.ChangeState(baseMatchShootingGalleryClientState);
            }
        }

        protected class CountDownMatchShootingGalleryClientState : BaseMatchShootingGalleryClientState
        {
            public CountDownMatchShootingGalleryClientState(MatchShootingGalleryClient matchShootingGalleryClient) :
                base(matchShootingGalleryClient)
            {
            }

            public int Seconds { get; set; }

            /// <summary>
            /// Moves on only once Seconds drops below 1; while it stays at 1 or more, ticks are
            /// ignored. Seconds comes from the StartGame event, and this method never changes it.
            /// </summary>
            public override void Tick()
            {
                if ( Seconds >= 1 )
                    return;

                MatchShootingGalleryClient.ShowAppartment();
                ChangeToInGame();
            }
        }

        protected class EmptyMatchShootingGalleryClientState : BaseMatchShootingGalleryClientState
        {
            public EmptyMatchShootingGalleryClientState(MatchShootingGalleryClient matchShootingGalleryClient) :
                base(matchShootingGalleryClient)
            {
            }
        }

        protected class FlipMatchShootingGalleryClientState : BaseMatchShootingGalleryClientState
        {
            /// <summary>
            /// Both constants go to the player's score methods exactly as written: PenalityScore to
            /// SubtractFromScoreDouble and RewardScore to AddToScoreDouble.
            /// </summary>
            private const double PenalityScore = -1d;
            private const double RewardScore = 1d;
            private int _seconds;

            public FlipMatchShootingGalleryClientState(MatchShootingGalleryClient matchShootingGalleryClient) :
                base(matchShootingGalleryClient)
            {
                // Seeded from the target context present when the client is constructed. After
                // that it is reloaded only when a count runs out.
                _seconds = matchShootingGalleryClient.ShowTargetSeconds;
            }

            /// <summary>
            /// Any other target type changes no score but still shows the shot target and moves to
            /// Shot. The tick counter is left as it is, so a later Flip resumes from the remaining
            /// count.
            /// </summary>
            public override void Shot(ShootingGalleryMatchPlayer shootingGalleryMatchPlayer)
            {
                if ( MatchShootingGalleryClient.ShootingGalleryTargetType.Equals(ShootingGalleryTargetType.Penality) )
                {
                    shootingGalleryMatchPlayer.SubtractFromScoreDouble(PenalityScore);
                }
                else if ( MatchShootingGalleryClient.ShootingGalleryTargetType.Equals(ShootingGalleryTargetType
                    .Reward) )
                {
                    shootingGalleryMatchPlayer.AddToScoreDouble(RewardScore);
                }

                MatchShootingGalleryClient.ShowShotTarget(shootingGalleryMatchPlayer.TeamColor);
                ChangeToShot();
            }

            public override void Tick()
            {
                // Decrements before testing, so a ShowTargetSeconds of 3 lasts three ticks: at 2
                // and 1 the method returns, and at 0 it reloads the counter, shows the safe target
                // and goes to Safe. A value of 0 or less moves on at the first tick.
                if ( --_seconds >= 1 )
                    return;

                _seconds = MatchShootingGalleryClient.ShowTargetSeconds;
                MatchShootingGalleryClient.ShowSafeTarget();
                ChangeToSafe();
            }
        }

        protected class InGameMatchShootingGalleryClientState : BaseMatchShootingGalleryClientState
        {
            private int _seconds;

            public InGameMatchShootingGalleryClientState(MatchShootingGalleryClient matchShootingGalleryClient) :
                base(matchShootingGalleryClient)
            {
                _seconds = MatchShootingGalleryClient.WaitBeforeFlipSeconds;
            }

            public override void Tick()
            {
                // Counts the same way as Flip. With WaitBeforeFlipSeconds 2, the first tick leaves
                // 1 and returns; the second reaches 0, reloads the counter, shows the target and
                // moves to Flip.
                if ( --_seconds >= 1 )
                    return;

                _seconds = MatchShootingGalleryClient.WaitBeforeFlipSeconds;
                MatchShootingGalleryClient.ShowTarget();
                ChangeToFlip();
            }
        }

        protected class ReadyMatchShootingGalleryClientState : BaseMatchShootingGalleryClientState
        {
            public ReadyMatchShootingGalleryClientState(MatchShootingGalleryClient matchShootingGalleryClient) :
                base(matchShootingGalleryClient)
            {
            }

            /// <summary>
            /// The first tick in Ready sends the Zigbee configuration and starts the countdown. A
            /// Stop from any state lands here, so the next game configures the target again.
            /// </summary>
            public override void Tick()
            {
                MatchShootingGalleryClient.ConfigureTarget();
                ChangeToCountDown();
            }
        }

        protected class SafeMatchShootingGalleryClientState : BaseMatchShootingGalleryClientState
        {
            public SafeMatchShootingGalleryClientState(MatchShootingGalleryClient matchShootingGalleryClient) :
                base(matchShootingGalleryClient)
            {
            }
        }

        protected class ShotMatchShootingGalleryClientState : BaseMatchShootingGalleryClientState
        {
            public ShotMatchShootingGalleryClientState(MatchShootingGalleryClient matchShootingGalleryClient) :
                base(matchShootingGalleryClient)
            {
            }
        }
    }
}
