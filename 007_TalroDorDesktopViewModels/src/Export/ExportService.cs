/*
 * Writes a finished match to an Excel workbook on disk. ExportMatch wraps TryExportMatch and hides
 * any failure. TryExportMatch fills a Summary sheet with match facts and one row of totals per
 * player, then a Log sheet with one row per logged event in time order. It saves the file in
 * Data/Mission Logs under the parent of the application's base directory. ExportGunDetail and
 * LogEvent each write one row, and EventShouldLog decides which events reach the log.
 */
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Interfaces;
using OfficeOpenXml;
using System;
using System.IO;
using System.Linq;

namespace TalroDor.Desktop.ViewModels.Export
{
    public class ExportService : IExportService
    {

        public ExportService()
        {

        }

        /// <summary>
        /// Any exception, such as a missing start time or a failed file write, is caught and
        /// dropped, so the caller sees neither a result nor an error and no file may exist.
        /// </summary>
        public void ExportMatch(Match match)
        {
            try
            {
                TryExportMatch(match);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// match.Started must have a value; otherwise .Value throws InvalidOperationException and
        /// the using block disposes the workbook without saving it.
        /// </summary>
        private void TryExportMatch(Match match)
        {

            using (var excel = new ExcelPackage())
            {
                var ws = excel.Workbook.Worksheets.Add("Summary");
                ws.Cells[1, 1].Value = "Date";
                ws.Cells[1, 2].Value = match.Started.Value.ToString("yyyy-MM-dd");
                ws.Cells[2, 1].Value = "Start Time";
                ws.Cells[2, 2].Value = match.Started.Value.ToString("HH:mm:ss");
                ws.Cells[3, 1].Value = "Duration (s)";
                // ActualDuration is read as ticks: 1,234,567,890 ticks is 123.456789 seconds,
                // which is written as 123.
                ws.Cells[3, 2].Value = Math.Round(TimeSpan.FromTicks(match.ActualDuration).TotalSeconds);
                ws.Cells[4, 1].Value = "Friendly Fire";
                ws.Cells[4, 2].Value = match.FriendlyFire ? "On" : "Off";

                var summary = new MatchEventSummary(match, "");

                // Flattens every team's players into one sequence, team by team, so the table has
                // no team column.
                var gunSummaries = summary.TeamSummaries.SelectMany(x => x.PlayerSummaries);

                // The player table header sits on row 7, leaving rows 5 and 6 empty below the
                // match facts.
                ws.Cells[7, 1].Value = "Device";
                ws.Cells[7, 2].Value = "Shots Fired";
                ws.Cells[7, 3].Value = "Targets Hit";
                ws.Cells[7, 4].Value = "Accuracy";
                ws.Cells[7, 5].Value = "Times Hit";
                ws.Cells[7, 6].Value = "Times Killed";
                var rowIndex = 8;
                foreach (var device in gunSummaries)
                {
                    // Each call writes one row and returns the next row index, so players fill
                    // rows 8, 9 and onward in sequence order.
                    rowIndex = ExportGunDetail(ws, device, rowIndex, 1);
                }

                var log = excel.Workbook.Worksheets.Add("Log");
                log.Cells[1, 1].Value = "Seconds From Start";
                log.Cells[1, 2].Value = "Time";
                log.Cells[1, 3].Value = "Event";
                log.Cells[1, 4].Value = "Player";
                log.Cells[1, 5].Value = "Target";
                log.Cells[1, 6].Value = "Location";
                // The Log sheet has its header on row 1, so events start on row 2.
                rowIndex = 2;

                // Start and stop markers are removed first, then events are sorted by offset;
                // OrderBy is stable, so events with equal offsets keep their stored order.
                foreach (var e in match.MatchEvents
                    .Where(EventShouldLog)
                    .OrderBy(x => x.SecondsFromStart)
                )
                {
                    int colIndex = 1;

                    // Post-increment passes the current row, then advances the index for the next
                    // event.
                    LogEvent(log, e, match.Started.Value, rowIndex++, colIndex);

                }

                // The file name uses the start time with dashes instead of colons, which Windows
                // file names reject, followed by the game mode type.
                var path = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Data", "Mission Logs", $"{match.Started:yyyy-MM-dd_HH-mm-ss}_{match.GameModeType}.xlsx"));
                // Creates any missing folders in the path and does nothing when they already
                // exist.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                excel.SaveAs(new FileInfo(path));
            }
        }

        /// <summary>
        /// Writes name, shots fired, hits, accuracy, hits received and deaths across six columns
        /// starting at c, then returns r + 1.
        /// </summary>
        private int ExportGunDetail(ExcelWorksheet ws, PlayerSummary device, int r, int c)
        {
            ws.Cells[r, c++].Value = device.Name;
            ws.Cells[r, c++].Value = device.Fired;
            ws.Cells[r, c++].Value = device.Hit;
            ws.Cells[r, c++].Value = device.Accuracy;
            ws.Cells[r, c++].Value = device.ReceivedHits;
            ws.Cells[r, c++].Value = device.Deaths; ;
            return r + 1;
        }

        /// <summary>
        /// Only start and stop markers are excluded; every other event type is logged.
        /// </summary>
        private bool EventShouldLog(MatchEvent me)
        {
            switch (me)
            {
                case MatchEventStarted x: return false;
                case MatchEventStopped x: return false;
            }
            return true;
        }

        /// <summary>
        /// Columns are offset seconds, clock time, then event kind, player, target and location;
        /// the switch fills the last four.
        /// </summary>
        private void LogEvent(ExcelWorksheet ws, MatchEvent me, DateTime matchStart, int r, int c)
        {
            ws.Cells[r, c++].Value = me.SecondsFromStart;
            // Clock time is the start time plus the offset: a 14:00:00 start with an offset of 75
            // gives 14:01:15.
            ws.Cells[r, c++].Value = matchStart.AddSeconds(me.SecondsFromStart).ToString("HH:mm:ss");
            // Cases are tested in order, and the first matching type wins.
            switch (me)
            {
                case MatchEventKilled x:
                    ws.Cells[r, c++].Value = "Kill";
                    ws.Cells[r, c++].Value = x.ShooterMatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = x.MatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = x.HitLocation;
                    break;
                case MatchEventShot x:
                    ws.Cells[r, c++].Value = "Hit";
                    ws.Cells[r, c++].Value = x.ShooterMatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = x.MatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = x.HitLocation;
                    break;
                case MatchEventHealed x:
                    ws.Cells[r, c++].Value = "Heal";
                    ws.Cells[r, c++].Value = x.ShooterMatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = x.MatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = x.HitLocation;
                    break;
                // A respawn names one player only, so the target and location cells are written
                // empty.
                case MatchEventRespawn x:
                    ws.Cells[r, c++].Value = "Respawn";
                    ws.Cells[r, c++].Value = x.MatchHostDevice.PlayerName; ;
                    ws.Cells[r, c++].Value = string.Empty;
                    ws.Cells[r, c++].Value = string.Empty;
                    break;
                case MatchEventForcedRespawn x:
                    ws.Cells[r, c++].Value = "ICE Respawn";
                    ws.Cells[r, c++].Value = x.MatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = string.Empty;
                    ws.Cells[r, c++].Value = string.Empty;
                    break;
                // Forced events have no shooting player, so the literal ICE is written as the
                // source and the affected player goes in the target column.
                case MatchEventForcedDamage x:
                    ws.Cells[r, c++].Value = "ICE Hit";
                    ws.Cells[r, c++].Value = "ICE";
                    ws.Cells[r, c++].Value = x.MatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = string.Empty;
                    break;
                case MatchEventForcedHealed x:
                    ws.Cells[r, c++].Value = "ICE Heal";
                    ws.Cells[r, c++].Value = "ICE";
                    ws.Cells[r, c++].Value = x.MatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = string.Empty;
                    break;
                case MatchEventForcedKilled x:
                    ws.Cells[r, c++].Value = "ICE Kill";
                    ws.Cells[r, c++].Value = "ICE";
                    ws.Cells[r, c++].Value = x.MatchHostDevice.PlayerName;
                    ws.Cells[r, c++].Value = string.Empty;
                    break;
                // Any other event type writes only its class name, leaving the player, target and
                // location cells blank.
                default:
                    ws.Cells[r, c++].Value = me.GetType().Name;
                    break;

            }
        }
    }
}
