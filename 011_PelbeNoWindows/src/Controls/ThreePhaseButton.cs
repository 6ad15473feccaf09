/*
 * Makes a button that needs two clicks to act: the first click arms it, the second runs the bound
 * command, and timers return it to its starting state. A single phase field drives all of it.
 * OnClick advances the phase and starts the matching reset timer, and each timer tick drops the
 * phase back to one. UpdateBackground then paints the brush for the current phase. The brush and
 * reset-time properties pass callbacks so that the background and the timers stay in step with the
 * phase.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace PelbeNo.Windows.Controls
{
    public class ThreePhaseButton : HoverButton
    {
        #region Properties

        /// <summary>
        /// Shared by the dependency properties below; the trailing lambdas hand it the instance
        /// method to call back, either UpdateBackground or UpdateResetTimerInterval.
        /// </summary>
        protected static readonly DependencyPropertyFactory<ThreePhaseButton> Factory = new DependencyPropertyFactory<ThreePhaseButton>();

        public static readonly DependencyProperty FirstPhaseBackgroundProperty = Factory.CreateProperty(c => c.FirstPhaseBackground, c => c.UpdateBackground());
        public static readonly DependencyProperty SecondPhaseBackgroundProperty = Factory.CreateProperty(c => c.SecondPhaseBackground, c => c.UpdateBackground());
        /// <summary>
        /// Must stay above the two reset-time properties: static initializers run in text order, so
        /// placing it lower would give them a zero TimeSpan as their default.
        /// </summary>
        private static readonly TimeSpan DefaultResetTimeInterval = TimeSpan.FromMilliseconds(3000);
        public static readonly DependencyProperty SecondPhaseResetTimeProperty = Factory.CreateProperty(c => c.SecondPhaseResetTime, DefaultResetTimeInterval, c => c.UpdateResetTimerInterval());
        public static readonly DependencyProperty ThirdPhaseBackgroundProperty = Factory.CreateProperty(c => c.ThirdPhaseBackground, c => c.UpdateBackground());
        public static readonly DependencyProperty ThirdPhaseResetTimeProperty = Factory.CreateProperty(c => c.ThirdPhaseResetTime, DefaultResetTimeInterval, c => c.UpdateResetTimerInterval());
        private readonly DispatcherTimer _phaseThreeTimer;
        private readonly DispatcherTimer _phaseTwoTimer;
        /// <summary>
        /// Shared state read by OnClick, both timer ticks and UpdateBackground; it starts at
        /// PhaseOne and only OnClick moves it forward.
        /// </summary>
        private ButtonPhase _currentPhase;

        #endregion

        /// <summary>
        /// The timers take the reset times as they stand here, normally the 3000 ms default, and
        /// later changes reach them through UpdateResetTimerInterval. A DispatcherTimer ticks on
        /// the dispatcher of the thread that created it, so the ticks and the clicks use
        /// _currentPhase on the same thread.
        /// </summary>
        public ThreePhaseButton()
        {
            _currentPhase = ButtonPhase.PhaseOne;
            _phaseTwoTimer = new DispatcherTimer { Interval = SecondPhaseResetTime };
            _phaseTwoTimer.Tick += PhaseTwoTimerTick;
            _phaseThreeTimer = new DispatcherTimer { Interval = ThirdPhaseResetTime };
            _phaseThreeTimer.Tick += PhaseThreeTimerTick;
        }

        public System.Windows.Media.Brush FirstPhaseBackground
        {
            get { return (System.Windows.Media.Brush)GetValue(FirstPhaseBackgroundProperty); }
            set { SetValue(FirstPhaseBackgroundProperty, value); }
        }

        public System.Windows.Media.Brush SecondPhaseBackground
        {
            get { return (System.Windows.Media.Brush)GetValue(SecondPhaseBackgroundProperty); }
            set { SetValue(SecondPhaseBackgroundProperty, value); }
        }

        public TimeSpan SecondPhaseResetTime
        {
            get { return (TimeSpan)GetValue(SecondPhaseResetTimeProperty); }
            set { SetValue(SecondPhaseResetTimeProperty, value); }
        }

        public System.Windows.Media.Brush ThirdPhaseBackground
        {
            get { return (System.Windows.Media.Brush)GetValue(ThirdPhaseBackgroundProperty); }
            set { SetValue(ThirdPhaseBackgroundProperty, value); }
        }

        public TimeSpan ThirdPhaseResetTime
        {
            get { return (TimeSpan)GetValue(ThirdPhaseResetTimeProperty); }
            set { SetValue(ThirdPhaseResetTimeProperty, value); }
        }

        /// <summary>
        /// A click in phase three matches no case, so the phase stays put and the click does
        /// nothing until the phase-three timer resets the button; UpdateBackground still runs but
        /// reapplies the same brush.
        /// </summary>
        protected override void OnClick()
        {
            // check which phase is the current phase
            switch (_currentPhase)
            {
                case ButtonPhase.PhaseOne:
                    // move to next phase and start the reset timer
                    _currentPhase = ButtonPhase.PhaseTwo;
                    _phaseTwoTimer.Start();
                    break;

                case ButtonPhase.PhaseTwo:
                    // execute the command
                    FireCommand();

                    // move to next phase and start the reset timer
                    _currentPhase = ButtonPhase.PhaseThree;
                    // The phase-two timer is left running here; its later tick finds the phase is
                    // no longer PhaseTwo and returns, which is why both ticks check the phase.
                    _phaseThreeTimer.Start();
                    break;
            }

            // update the background style
            UpdateBackground();
        }

        /// <summary>
        /// The click still advances to phase three when Command is null or CanExecute returns
        /// false; only the Execute call is skipped.
        /// </summary>
        private void FireCommand()
        {
            // fire the command if it is available to be executed
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }

        private void PhaseThreeTimerTick(object sender, EventArgs e)
        {
            // stop the reset timer
            _phaseThreeTimer.Stop();

            // ensure the button is in the correct phase
            if (_currentPhase != ButtonPhase.PhaseThree)
            {
                return;
            }

            // move to next phase and update button
            _currentPhase = ButtonPhase.PhaseOne;

            // update the background style
            UpdateBackground();
        }

        /// <summary>
        /// Example with both reset times at 3000 ms: clicks at 0 and 1000 ms reach phase three and
        /// fire the command. At 3000 ms this tick stops its timer and returns on the guard, and at
        /// 4000 ms the phase-three tick restores phase one.
        /// </summary>
        private void PhaseTwoTimerTick(object sender, EventArgs e)
        {
            // stop the reset timer
            _phaseTwoTimer.Stop();

            // ensure the button is in the correct phase
            if (_currentPhase != ButtonPhase.PhaseTwo)
            {
                return;
            }

            // move to next phase and update button
            _currentPhase = ButtonPhase.PhaseOne;

            // update the background style
            UpdateBackground();
        }

        private void UpdateBackground()
        {
            switch (_currentPhase)
            {
                case ButtonPhase.PhaseOne:
                    Background = FirstPhaseBackground;
                    break;

                case ButtonPhase.PhaseTwo:
                    Background = SecondPhaseBackground;
                    break;

                case ButtonPhase.PhaseThree:
                    Background = ThirdPhaseBackground;
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Both intervals are reassigned whichever reset-time property changed, so one method
        /// serves as the callback for both properties.
        /// </summary>
        private void UpdateResetTimerInterval()
        {
            _phaseTwoTimer.Interval = SecondPhaseResetTime;
            _phaseThreeTimer.Interval = ThirdPhaseResetTime;
        }

        private enum ButtonPhase
        {
            PhaseOne,
            PhaseTwo,
            PhaseThree
        }
    }
}
