/*
 * Represents one configured ShowEvent during a match and, when fired, sends its lighting command
 * and plays its sound. Each Fire overload reduces its inputs to a team name, team color, color hex
 * and device name. ShouldFire then uses the event type and ParameterValue to decide whether this
 * occurrence matches. FireEventAV fills the event's placeholder tokens through
 * ReplaceShowVariables; the replacement also reads the match for the winning team and the timer,
 * and ends with a %randomN% substitution. The player returned by the audio service is kept, so the
 * next play reuses it and StopSound can stop it.
 */
using TalroDor.Data;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.Shows
{
    public class MatchShowEvent
    {
        private readonly ShowEvent _event;
        private readonly MatchPageViewModel _match;
        private readonly string _soundDeviceId;
        private readonly string _showName;
        private readonly ILightingService _lightingService;
        private IAudioService _audioService;
        /// <summary>
        /// Player from the last PlaySound call, passed back in on the next play and to StopSound.
        /// </summary>
        private IWavePlayer _waveOutput;
        private bool _forceSoundStop;

        public MatchShowEvent(MatchPageViewModel match, ShowEvent showEvent, string soundDeviceId)
        {
            _match = match;
            _event = showEvent;
            _soundDeviceId = soundDeviceId;
            // Null when the event has no show; %showname% is then left in the text as is.
            _showName = showEvent.Show?.Name;
            _lightingService = Container.GetObject<ILightingService>();
            _audioService = Container.GetObject<IAudioService>();
        }

        public ShowEventType Type => _event.EventType;

        public string ParameterValue => _event.ParameterValue;

        /// <summary>
        /// Numeric trigger. Only battery level, match start and infrared check events react; any
        /// other type does nothing here.
        /// </summary>
        public void Fire(int value, int? maxValue = null)
        {
            switch(_event.EventType)
            {
                case ShowEventType.BatteryLevel:
                    // Battery level receives maxValue so its parameter can be a percentage. No
                    // team or device values are passed, so those tokens stay in the text.
                    FireEventAV(ShouldFire(value, maxValue), null, null, null, null);
                    break;
                case ShowEventType.MatchStart:
                case ShowEventType.InfraredCheck:
                    // For MatchStart, ShouldFire(int) returns true whatever the value.
                    FireEventAV(ShouldFire(value, null), null, null, null, null);
                    break;
            }
        }

        /// <summary>
        /// The lighting command and the sound path go through the same token replacement, so both
        /// are lowercased and both can use any token.
        /// </summary>
        private void FireEventAV(bool shouldFire, string teamName, TeamColor? teamColor, string teamColorHex, string deviceName)
        {
            if (!shouldFire) return;

            if (!string.IsNullOrEmpty(_event.LightingCommand))
            {
                byte[] commandBytes = ReplaceShowVariables(_event.LightingCommand, teamName, teamColor, teamColorHex, deviceName);
                _lightingService?.SendCommand(commandBytes);
            }

            // A sound plays only if the event has a path and a target sound device id was given.
            if (!string.IsNullOrEmpty(_event.SoundFilePath) && !string.IsNullOrEmpty(_soundDeviceId))
            {
                // ReplaceShowVariables returns bytes, so the path is turned back into a string
                // here.
                string resultPath = System.Text.Encoding.ASCII.GetString(ReplaceShowVariables(_event.SoundFilePath, teamName, teamColor, teamColorHex, deviceName));
                _waveOutput = _audioService.PlaySound(_waveOutput, resultPath, _soundDeviceId, _event.ShouldSoundRepeat, null);
            }
        }

        /// <summary>
        /// Zero teams, or several teams tied for the lead, count as "tie" in white. A single leader
        /// gives its most common group name and its color. The hex comes from TeamColorHex in both
        /// cases.
        /// </summary>
        private (string name, TeamColor? color, string rgbHex) GetWinningTeam()
        {
            var visibleTeams = _match.ScoreViewModel.GetCurrentlyWinningTeams().ToList();

            string winningTeam = "";
            TeamColor? winningTeamColor;
            if (visibleTeams.Count() == 0 || visibleTeams.Count() > 1)
            {
                winningTeam = "tie";
                winningTeamColor = TeamColor.White;
            }
            else
            {
                var matchTeamViewModel = visibleTeams.First();
                winningTeam = matchTeamViewModel.GetMostCommonGroupName();
                winningTeamColor = matchTeamViewModel.TeamColor;
            }
            string winningTeamColorRgbHex = TeamColorHex[winningTeamColor];

            return (winningTeam, winningTeamColor, winningTeamColorRgbHex);
        }


        /// <summary>
        /// Team-based trigger: ShouldFire filters on team color, then the tokens are filled with
        /// these values.
        /// </summary>
        public void Fire(string teamName, TeamColor? teamColor, string teamColorHex, string deviceName)
        {
            FireEventAV(ShouldFire(teamName, teamColor, teamColorHex), teamName, teamColor, teamColorHex, deviceName);
        }

        /// <summary>
        /// Looks up the hex from the color, using white when there is no color; for example Red
        /// gives FF0000.
        /// </summary>
        public void Fire(string teamName = null, TeamColor? teamColor = null, string deviceName = null)
        {
            Fire(teamName, teamColor, TeamColorHex[teamColor ?? TeamColor.White], deviceName);
        }

        /// <summary>
        /// A null team fires with no name or color. The color filter is then skipped and the team
        /// tokens stay in the text.
        /// </summary>
        public void Fire(MatchTeamViewModel matchTeamViewModel)
        {
            Fire(matchTeamViewModel?.GetMostCommonGroupName(), matchTeamViewModel?.TeamColor, null);
        }

        public void FireDeviceSpecific(MatchTeamViewModel shootingTeam, MatchHostDeviceViewModel targetedDevice)
        {
            // Fills %devicename% with the targeted device's name alongside the shooting team's
            // values.
            Fire(shootingTeam?.GetMostCommonGroupName(), shootingTeam?.TeamColor, targetedDevice?.HostDeviceName);
        }

        public void FireDeviceSpecific(MatchHostDeviceViewModel targetedDevice)
        {
            Fire(null, null, targetedDevice?.HostDeviceName);
        }

        public void FireDeviceSpecific(HostDeviceViewModel targetedDevice)
        {
            Fire(null, null, deviceName: targetedDevice.DeviceName);
        }

        public void StopSound(bool force = false)
        {
            _forceSoundStop = force;
            // Stops the player from the last PlaySound call.
            _audioService.StopSound(_waveOutput, true);
        }

        /// <summary>
        /// For the listed team event types, when ParameterValue is set and a team color is known,
        /// the event fires only if the parameter equals the color's integer value. A parameter that
        /// does not parse counts as 0. Every other case fires.
        /// </summary>
        private bool ShouldFire(string teamName, TeamColor? teamColor, string teamColorHex)
        {
            switch (_event.EventType)
            {
                case ShowEventType.MatchStart:
                case ShowEventType.TargetHit:
                case ShowEventType.PlayerShot:
                case ShowEventType.PlayerHit:
                case ShowEventType.PlayerEliminated:
                case ShowEventType.TeamEliminated:
                case ShowEventType.Proximity:
                case ShowEventType.TargetDestroyed:
                case ShowEventType.BaseCaptured:
                case ShowEventType.TeamScored:
                case ShowEventType.TeamRespawn:
                case ShowEventType.FlagCaptured:
                case ShowEventType.FlagReturned:
                    if (!string.IsNullOrEmpty(_event.ParameterValue) && teamColor is not null)
                    {
                        int.TryParse(_event.ParameterValue, out int eventColorParameter);
                        return eventColorParameter == (int)teamColor;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Numeric filter. An unlisted event type returns false.
        /// </summary>
        private bool ShouldFire(int value, int? maxValue)
        {
            int percentageValueParameter;
            switch (_event.EventType)
            {
                case ShowEventType.BatteryLevel:
                    string parameterString = _event.ParameterValue;
                    // A trailing % marks a percentage. TrimEnd then removes % signs and spaces, so
                    // "25 %" is read as 25.
                    bool parameterIsPercentage = parameterString.EndsWith("%");
                    parameterString = parameterString.TrimEnd(['%', ' ']);
                    int.TryParse(parameterString, out percentageValueParameter);
                    if (parameterIsPercentage)
                    {
                        // Without a maximum no percentage can be computed, so the event does not
                        // fire.
                        if (!maxValue.HasValue) return false;
                        // The percentage is floored and must match exactly. With parameter 25% and
                        // max 200, value 50 gives 25 and fires; value 49 gives 24.5, floored to
                        // 24, and does not fire.
                        int percentageValueBetweenZeroOneHundred = (int)Math.Floor((double)value / (double)maxValue.Value * 100);
                        return percentageValueParameter == percentageValueBetweenZeroOneHundred;
                    }
                    else
                    {
                        // A plain number must equal the raw value, so "30" fires only when value
                        // is 30.
                        return percentageValueParameter == value;
                    }
                case ShowEventType.InfraredCheck:
                    // Fires only for a positive parameter equal to the value. A zero, negative or
                    // unparsable parameter falls to the final false.
                    if (int.TryParse(_event.ParameterValue, out percentageValueParameter)
                        && percentageValueParameter > 0)
                    {
                        return percentageValueParameter == value;
                    }
                    break;
                case ShowEventType.MatchStart: //always true
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by all instances; supplies the numbers for %randomN% tokens.
        /// </summary>
        private static System.Random random = new System.Random();

        /// <summary>
        /// Six-digit RGB hex per color. Unknown maps to white, the same as a tie.
        /// </summary>
        private static Dictionary<TeamColor?, string> TeamColorHex = new Dictionary<TeamColor?, string>
        {
            {TeamColor.Blue, "0000FF"},
            {TeamColor.Green, "00FF00"},
            {TeamColor.Red, "FF0000"},
            {TeamColor.Cyan, "00FFFF"},
            {TeamColor.Yellow, "FFFF00"},
            {TeamColor.Orange, "FFA500"},
            {TeamColor.Gray, "CCCCCC"},
            {TeamColor.White, "FFFFFF"},
            {TeamColor.Unknown, "FFFFFF"}
        };
        /// <summary>
        /// The input is lowercased first, so tokens match in any case, but all literal text in the
        /// command ends up lower case. Values inserted afterwards keep their own case; a team
        /// color, for example, is written as its enum name. Each token is replaced only when its
        /// value is present; otherwise it stays in the text.
        /// </summary>
        private byte[] ReplaceShowVariables(string input, string teamName, TeamColor? teamColor, string teamColorHex, string deviceName)
        {
            var returnString = input.ToLower();

            if (returnString.Contains(LightingService.CommandTeamName))
            {
                if (!string.IsNullOrEmpty(teamName))
                {
                    returnString = returnString.Replace(LightingService.CommandTeamName, teamName);
                }
            }
            if (returnString.Contains(LightingService.CommandTeamColor) && teamColor is not null) returnString = returnString.Replace(LightingService.CommandTeamColor, teamColor.ToString());
            // Guarded by teamColor, not by teamColorHex. A null hex removes the token, because
            // Replace treats a null replacement as empty.
            if (returnString.Contains(LightingService.CommandTeamColorRgb) && teamColor is not null) returnString = returnString.Replace(LightingService.CommandTeamColorRgb, teamColorHex);

            if (returnString.Contains(LightingService.CommandDeviceName) && !string.IsNullOrEmpty(deviceName)) returnString = returnString.Replace(LightingService.CommandDeviceName, deviceName);

            if (returnString.Contains(LightingService.CommandShowName) && !string.IsNullOrEmpty(_showName)) returnString = returnString.Replace(LightingService.CommandShowName, _showName);

            // Evaluated on every call, whether or not a winning-team token appears.
            var (winningTeam, winningTeamColor, winningTeamColorRgbHex) = GetWinningTeam();
            if (returnString.Contains(LightingService.CommandWinningTeamName) && !string.IsNullOrEmpty(winningTeam)) returnString = returnString.Replace(LightingService.CommandWinningTeamName, winningTeam);
            if (returnString.Contains(LightingService.CommandWinningTeamColor) && winningTeamColor is not null) returnString = returnString.Replace(LightingService.CommandWinningTeamColor, winningTeamColor.ToString());
            if (returnString.Contains(LightingService.CommandWinningTeamColorRgb) && winningTeamColor is not null) returnString = returnString.Replace(LightingService.CommandWinningTeamColorRgb, winningTeamColorRgbHex);

            // Both stay 0 until the match has started.
            int secondsElapsed = 0, secondsRemaining = 0;
            if (_match.Started.HasValue)
            {
                secondsElapsed = (int)_match.MatchDurationDispatchTimer.ElapsedTimeSpan.TotalSeconds;
                // For example, a 600-second match with 125 s elapsed gives 475 remaining.
                secondsRemaining = (int)_match.TotalMatchDurationSeconds - secondsElapsed;
            }
            // Seconds use the <4d> format: zero-padded to four characters and cut to the first
            // four, so 7 becomes 0007 and 12345 becomes 1234.
            if (returnString.Contains(LightingService.CommandSecondsElapsed)) returnString = returnString.Replace(LightingService.CommandSecondsElapsed, GetVarString("<4d>", secondsElapsed.ToString()));
            if (returnString.Contains(LightingService.CommandSecondsRemaining)) returnString = returnString.Replace(LightingService.CommandSecondsRemaining, GetVarString("<4d>", secondsRemaining.ToString()));
           
            // Runs after the named tokens, so a %randomN% token in the text is handled last.
            returnString = ReplaceRandom(returnString);

            return System.Text.Encoding.UTF8.GetBytes(returnString);
        }

        /// <summary>
        /// Finds the first %randomN% token and picks an integer from 1 to N inclusive; "%random6%"
        /// becomes a number from 1 to 6. Replace swaps every copy of that exact token for the same
        /// number. A token with a different N is left unchanged.
        /// </summary>
        public static string ReplaceRandom(string command)
        {
            if (command is null) return command;

            string division = "%random";
            string endCommand = "%";

            if (command.Contains(division))
            {
                int firstIndex = command.IndexOf(division) + division.Length;
                // Searches from just after "%random", so this index is the length of the N text.
                int secondIndex = command.Substring(firstIndex).IndexOf(endCommand);
                if (secondIndex < 0) return command;
                string range = command.Substring(firstIndex, secondIndex);

                string wholeString = division + range + endCommand;

                int maxNum = 0;

                // If N does not parse, or is zero or negative, the command is returned unchanged.
                int.TryParse(range, out maxNum);

                if (maxNum > 0)
                {
                    int generatedNum = random.Next(1, maxNum + 1);
                    command = command.Replace(wholeString, generatedNum.ToString());
                }
            }
            return command;
        }

        /// <summary>
        /// Parses a format code such as &lt;4d&gt;. The last character picks the kind, and the
        /// digits left after removing the kind letters give the width: "&lt;4d&gt;" gives kind d
        /// and width 4. Any other final character, including c, throws NotSupportedException.
        /// </summary>
        private string GetVarString(string mosaicType, string value)
        {
            mosaicType = mosaicType.ToLower().Replace("<", "").Replace(">", "").ToLower();

            char type = mosaicType.Last();
            mosaicType = mosaicType.Replace("c", "").Replace("s", "").Replace("x", "").Replace("d", "");
            int length = mosaicType.Length > 0 ? int.Parse(mosaicType) : 0;
            string returnValue;
            switch (type)
            {
                case 'd':
                    // Pads with zeros to the width, then keeps that many characters. With no width
                    // only the first character is kept, so "12" becomes "1".
                    returnValue = value.PadLeft(length > 0 ? length : 1, '0').Substring(0, length > 0 ? length : 1);
                    break;
                case 's':
                    // Cuts the string to the width, or keeps all of it when no width is given.
                    returnValue = value.Substring(0, length > 0 ? length : value.Length);
                    break;
                case 'x':
                    returnValue = value.PadLeft(length > 0 ? length : 1, '0').Substring(0, length > 0 ? length : 1);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return returnValue;
        }
    }
}
