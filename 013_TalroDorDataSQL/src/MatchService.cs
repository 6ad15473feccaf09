/*
 * Persists and queries game matches through an Entity Framework context, with most public methods
 * opening their own IceContext and disposing it before returning. A match is built in stages:
 * CreateMatch stores the match and copies of its team, role, host-device and slave-device tree,
 * UpdateMatch edits it while it is still open, and CompleteMatch stamps completion, replaces or
 * edits the children, saves events and raises MatchSaved with a freshly reloaded copy.
 * CreateMatch, UpdateMatch and the completion step of CompleteMatch run under one static lock. The
 * remaining members read matches for history, mission cards and upload reports, flag uploads, and
 * purge old rows with raw SQL.
 */
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.Transports;
using TalroDor.Web.Data.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Web.Common.Helpers;

namespace TalroDor.Data.SQL
{
    public class MatchService : IMatchService
    {
        /// <summary>
        /// Static, so the lock is shared by every MatchService instance in the process; it does not
        /// coordinate separate processes writing to the same database.
        /// </summary>
        private static readonly object MatchLock = new object();

        /// <summary>
        /// Raised by CompleteMatch after a successful completion, with the match as reloaded by
        /// GetMatch rather than the caller's instance; handlers run synchronously on the completing
        /// thread after the lock has been released.
        /// </summary>
        public event System.Action<Match> MatchSaved;

        /// <summary>
        /// Returns null when a non-virtual match has no stored row or its save raises
        /// DBConcurrencyException; otherwise returns a reloaded copy of the completed match. A
        /// virtual match is never looked up: it is inserted as a new row under a new Id.
        /// </summary>
        public Match CompleteMatch(Match match)
        {
            using (var iceContext = new IceContext())
            {
                // Only the insert or the completion update is held under MatchLock; the events
                // insert, the reload and the notification below all run after the lock is
                // released.
                lock(MatchLock)
                {
                    if (match.MatchType == MatchType.Virtual)
                    {
                        CompleteVirtualMatch(iceContext, match);
                    }
                    else if (!TryCompleteExistingMatch(iceContext, match))
                    {
                        return null;
                    }
                }

                if (match.MatchType != MatchType.Virtual)
                {
                    // Virtual matches skip this step because Add in CompleteVirtualMatch already
                    // inserts the events reachable from the match; for other types the caller's
                    // events are inserted against match.Id.
                    SaveMatchEvents(iceContext, match, match.MatchEvents);
                }

                // Reloads through GetMatch, which opens its own context, so the returned match
                // carries game mode, teams, roles, devices and events as stored, independent of
                // iceContext. For a virtual match this uses the Id assigned in
                // CompleteVirtualMatch.
                var dbMatch = GetMatch(match.Id);
                OnMatchComplete(dbMatch);

                return dbMatch;
            }
        }

        /// <summary>
        /// Any Id on the incoming match is overwritten, so completing the same virtual match
        /// instance twice inserts two rows. Add marks the match and every entity reachable from it
        /// as added, so teams and events go in with the single SaveChanges.
        /// </summary>
        private void CompleteVirtualMatch(IceContext entities, Match match)
        {
            match.Id = Guid.NewGuid();
            match.UploadState = MatchUploadedState.ReadyForUpload;
            match.Completed = DateTime.UtcNow;

            entities.Matches.Add(match);
            entities.SaveChanges();
        }

        private void OnMatchComplete(Match match)
        {
            // The null-conditional invoke makes this a no-op when nothing is subscribed.
            MatchSaved?.Invoke(match);
        }

        /// <summary>
        /// Creates the match with its teams, or adds the teams to an existing match.
        /// </summary>
        public Guid CreateMatch(Match match, bool createDuplicate = false)
        {
            try
            {
                // The lock covers the lookup and the insert together, so two concurrent calls in
                // this process with the same Id cannot both find no row and both add a new match.
                lock (MatchLock)
                {
                    using (var iceContext = new IceContext())
                    {
                        Match dbMatch = null;

                        // With createDuplicate set the lookup is skipped and a new match is always
                        // built from the input; otherwise an existing row with the same Id is
                        // reused and the incoming teams are appended to whatever teams it already
                        // has.
                        if (!createDuplicate)
                        {
                            dbMatch = iceContext.Matches.FirstOrDefault(m => m.Id == match.Id);
                        }

                        if (dbMatch == null)
                        {
                            // When the input has a GameMode, the copy constructor also copies it
                            // and the input's teams onto the new match.
                            dbMatch = new Match(match);
                            iceContext.Matches.Add(dbMatch);
                        }

                        // SaveMatchTeams only adds copies to the context; nothing is written until
                        // the single SaveChanges below, so the match and its whole child tree are
                        // inserted together in one transaction.
                        SaveMatchTeams(iceContext, dbMatch, match.MatchTeams);

                        iceContext.SaveChanges();

                        return dbMatch.Id;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through both SmtpHelper and ErrorService, then rethrown
                // with a bare throw so the caller still sees the original exception and stack
                // trace.
                SmtpHelper.InstanceSmtp.SendException(ex, "error@talrodor.example", "ERROR EXECUTING CreateMatch");
                ErrorService.Instance.SendException(ex, null, "ERROR EXECUTING CreateMatch");
                throw;
            }
        }

        /// <summary>
        /// This will return false if a match was not
        /// found to complete.
        /// </summary>
        private bool TryCompleteExistingMatch(IceContext entities, Match match)
        {
            // The full team, role and device tree is loaded so ReplaceMatchChildren and
            // TryUpdateMissionMatch work on tracked child entities, and GameMode is loaded for the
            // CanEdit check below.
            var dbMatch = entities.Matches
                .Include("MatchTeams.MatchTeamRoles.MatchHostDevices.MatchSlaveDevices")
                .Include("GameMode")
                .FirstOrDefault(m => m.Id == match.Id);
            if (dbMatch == null)
            {
                return false;
            }

            dbMatch.ActualDuration = match.ActualDuration;
            dbMatch.Started = match.Started;
            // Completed is stamped with this machine's UTC clock; ActualDuration, Started and
            // UploadState come from the caller's match.
            dbMatch.Completed = DateTime.UtcNow;
            dbMatch.UploadState = match.UploadState;

            // A match without a game mode, or whose game mode allows editing, has all children
            // replaced. Otherwise the stored children are edited in place, and when the incoming
            // teams or roles cannot be paired with the stored ones the code falls back to the full
            // replacement.
            if (dbMatch.GameMode == null || dbMatch.GameMode.CanEdit)
            {
                ReplaceMatchChildren(match, dbMatch, entities);
            }
            else if (!TryUpdateMissionMatch(match, dbMatch, entities))
            {
                ReplaceMatchChildren(match, dbMatch, entities);
            }
            
            try
            {
                // ReplaceMatchChildren saves its deletes on its own, so they are already in the
                // database when this save runs; the new children and the scalar changes depend on
                // this call.
                entities.SaveChanges();
            }
            catch(DBConcurrencyException ex)
            {
                SmtpHelper.InstanceSmtp.SendException(ex, "error@talrodor.example",
                    "ERROR EXECUTING TryCompleteExistingMatch " +            
                    $"{match.Id} {match.Name} {match.MatchType} {match.GameModeType} {match.ActualDuration}"
                    );
                ErrorService.Instance.SendException(ex, null,
                    $"ERROR EXECUTING TryCompleteExistingMatch " +
                    $"{match.Id} {match.Name} {match.MatchType} {match.GameModeType} {match.ActualDuration}");
                // Returning false makes CompleteMatch return null; exceptions of any other type
                // are not caught here and propagate to the caller.
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Deletes a match together with its teams, roles and devices.
        /// </summary>
        public void DeleteMatch(Guid matchId)
        {
            // An unknown Id returns without error and without touching the database further.
            using (var entities = new IceContext())
            {
                var dbMatch = entities.Matches
                    .Include("MatchTeams.MatchTeamRoles.MatchHostDevices.MatchSlaveDevices")
                    .FirstOrDefault(m => m.Id == matchId);
                if (dbMatch == null)
                {
                    return;
                }

                // Each query is composed on the previous one and only runs when RemoveRange
                // enumerates it, so all four read the database before SaveChanges deletes
                // anything.
                var dbTeams = entities.MatchTeams.Where(x => x.MatchId == dbMatch.Id);
                var dbTeamRoles = entities.MatchTeamRoles.Where(x => dbTeams.Any(t => t.Id == x.MatchTeamId));
                var dbMatchHostDevices = entities.MatchHostDevices.Where(x => dbTeamRoles.Any(t => t.Id == x.MatchTeamRoleId));
                var dbSlaves = entities.MatchSlaveDevices.Where(x => dbMatchHostDevices.Any(h => h.Id == x.MatchHostDeviceId));

                // Removal is listed from slave devices up to the match, and the single SaveChanges
                // then deletes the whole tree in one call.
                entities.MatchSlaveDevices.RemoveRange(dbSlaves);
                entities.MatchHostDevices.RemoveRange(dbMatchHostDevices);
                entities.MatchTeamRoles.RemoveRange(dbTeamRoles);
                entities.MatchTeams.RemoveRange(dbTeams);
                entities.Matches.Remove(dbMatch);

                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes matches older than 15 days, but never any of the 1000 most recently created
        /// matches, then tries to shrink the database files.
        /// </summary>
        public void DeleteOldMatches()
        {
            // Calculate the 15-day cutoff boundary
            var cutoffDate = DateTime.UtcNow.AddDays(-15);

            // @p0 receives cutoffDate through ExecuteSqlCommand. @CutoffDate is the Created value
            // of the 1000th newest match, so a row is deleted only when it is older than both
            // limits: with 1200 matches of distinct Created values, the 200 oldest are candidates,
            // and those among them newer than 15 days survive. With fewer than 1000 matches
            // @CutoffDate is the oldest Created and nothing qualifies. Each pass takes up to
            // @BatchSize ids into @Batch and deletes their slave devices, events, host devices,
            // roles, teams and matches in that order, until a pass finds no ids.
            string batchDeleteSql = @"
                -- 500 matches = ~180,000 rows per loop. 
                DECLARE @BatchSize INT = 500; 
                DECLARE @RowsDeleted INT = 1;
                DECLARE @CutoffDate DATETIME;

                SELECT TOP (1) @CutoffDate = Created
                FROM (
                    SELECT TOP (1000) Created
                    FROM Matches
                    ORDER BY Created DESC
                ) AS Top1000
                ORDER BY Created ASC;

                DECLARE @Batch TABLE (Id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY); 

                WHILE @RowsDeleted > 0
                BEGIN
                    DELETE FROM @Batch;

                    INSERT INTO @Batch (Id)
                    SELECT TOP (@BatchSize) Id
                    FROM Matches
                    WHERE Created < @p0
                      AND (@CutoffDate IS NULL OR Created < @CutoffDate);

                    SET @RowsDeleted = @@ROWCOUNT;

                    IF @RowsDeleted = 0
                        BREAK;

                    -- One clean, isolated transaction per 180,000 rows
                    BEGIN TRANSACTION;

                    DELETE sd 
                    FROM MatchSlaveDevices sd
                    INNER JOIN MatchHostDevices hd ON sd.MatchHostDeviceId = hd.Id
                    INNER JOIN MatchTeamRoles tr ON hd.MatchTeamRoleId = tr.Id
                    INNER JOIN MatchTeams t ON tr.MatchTeamId = t.Id
                    INNER JOIN @Batch b ON t.MatchId = b.Id;

                    DELETE e 
                    FROM MatchEvents e
                    INNER JOIN @Batch b ON e.MatchId = b.Id;

                    DELETE hd 
                    FROM MatchHostDevices hd
                    INNER JOIN MatchTeamRoles tr ON hd.MatchTeamRoleId = tr.Id
                    INNER JOIN MatchTeams t ON tr.MatchTeamId = t.Id
                    INNER JOIN @Batch b ON t.MatchId = b.Id;

                    DELETE tr 
                    FROM MatchTeamRoles tr
                    INNER JOIN MatchTeams t ON tr.MatchTeamId = t.Id
                    INNER JOIN @Batch b ON t.MatchId = b.Id;

                    DELETE t 
                    FROM MatchTeams t
                    INNER JOIN @Batch b ON t.MatchId = b.Id;

                    DELETE m 
                    FROM Matches m
                    INNER JOIN @Batch b ON m.Id = b.Id;

                    COMMIT TRANSACTION;            
                END;
        
                -- Flush once at the very end of the entire purge
                CHECKPOINT;";

            // Both shrinks sit in one TRY block, so if the first raises an error the second is not
            // attempted.
            string shrinkDatabaseSql = @"BEGIN TRY
                    DBCC SHRINKFILE (1, 10);
                    DBCC SHRINKFILE (2, 10);
                END TRY
                BEGIN CATCH
                    -- Silently suppress shrink errors if the file is temporarily locked
                END CATCH;";

            // The deletion finishes before the shrink starts; both commands share this context and
            // its timeout. ExecuteSqlCommand by default ensures a transaction around the first
            // command, while the shrink is sent explicitly without one.
            using (var entities = new IceContext())
            {
                // Allow a long execution time for the whole block
                entities.Database.CommandTimeout = 600;

                // 1. Run the batch deletion
                entities.Database.ExecuteSqlCommand(batchDeleteSql, cutoffDate);

                // 2. Run the shrink outside any transaction context completely
                entities.Database.ExecuteSqlCommand(
                    TransactionalBehavior.DoNotEnsureTransaction,
                    shrinkDatabaseSql
                );
            }
        }

        /// <summary>
        /// Returns null for an unknown Id. The game mode with its rules, teams and roles, the teams
        /// with their templates, roles and devices, and the events are loaded eagerly because the
        /// context is disposed before the caller reads them.
        /// </summary>
        public Match GetMatch(Guid matchId)
        {
            using (var entities = new IceContext())
            {
                var dbMatch = entities.Matches
                    .Include(x => x.GameMode)
                    .Include(x => x.GameMode.GameModeRules)
                    .Include("GameMode.GameModeTeams.GameModeTeamRoles")
                    .Include("MatchTeams.GameModeTeam")
                    .Include("MatchTeams.MatchTeamRoles.GameModeTeamRole")
                    .Include("MatchTeams.MatchTeamRoles.MatchHostDevices.MatchSlaveDevices")
                    .Include(x => x.MatchEvents)
                    .FirstOrDefault(m => m.Id == matchId);

                return dbMatch;

            }
        }

        /// <summary>
        /// Only completed matches, newest completion first. ToList runs the query while the context
        /// is still open; a deferred query returned from inside the using block would fail once the
        /// context is disposed.
        /// </summary>
        public IEnumerable<Match> GetMissionCardMatches(Guid facilitySessionId, Guid missionCardId)
        {
            using (var entities = new IceContext())
            {
                var dbMatches = entities.Matches
                    .Where(x => x.FacilitySessionId == facilitySessionId &&
                        x.MissionCardId == missionCardId && x.Completed.HasValue)
                    .OrderByDescending(x => x.Completed)
                    .ToList();

                return dbMatches;
            }
        }

        /// <summary>
        /// Latest completed match of the session that belongs to a mission card group, or null when
        /// there is none; no related entities are loaded.
        /// </summary>
        public Match GetLastMissionCardMatch(Guid facilitySessionId)
        {
            using (var entities = new IceContext())
            {
                return entities.Matches
                    .Where(x => x.MissionCardId.HasValue && x.MissionCardGroupId.HasValue &&
                        x.Completed.HasValue && x.FacilitySessionId == facilitySessionId)
                    .OrderByDescending(x => x.Completed).FirstOrDefault();
            }
        }

        public IEnumerable<Match> GetLastMissionCardMatches(Guid facilitySessionId)
        {
            using (var entities = new IceContext())
            {
                // GetLastMissionCardMatch opens its own context, so two contexts are open during
                // this call.
                var lastMissionCardGroupId = GetLastMissionCardMatch(facilitySessionId)?.MissionCardGroupId;

                // No facility-session filter is applied here, so completed matches of the same
                // group from any session are returned. When no last match exists the group id is
                // null, and the explicit x.MissionCardGroupId != null test excludes ungrouped
                // rows, so the result is empty.
                return entities.Matches
                    .Where(x => x.MissionCardGroupId != null && x.MissionCardGroupId == lastMissionCardGroupId
                        && x.Completed.HasValue)
                    .ToList();
            }
        }

        /// <summary>
        /// FacilitySessionDateTime must equal sessionDateTime exactly; only completed mission card
        /// matches are returned, in no set order.
        /// </summary>
        public Match[] GetMissionCardSessionMatches(Guid sessionId, DateTime sessionDateTime)
        {
            using (var entities = new IceContext())
            {
                var dbMatches = entities.Matches
                     .Where(x => x.MissionCardId != null && x.MissionCardGroupId != null &&
                     x.Completed.HasValue && x.FacilitySessionId == sessionId 
                     && x.FacilitySessionDateTime.HasValue && x.FacilitySessionDateTime.Value == sessionDateTime).ToArray();

                return dbMatches;
            }
        }

        /// <summary>
        /// Looks up matches started between 03:00 on the date of dateTime and 03:00 the next day,
        /// both ends inclusive. The time part is dropped, so an input of 01:00 still gives a window
        /// starting two hours after it. At most 100 matches are returned.
        /// </summary>
        public async Task<Match[]> GetMatches(DateTime dateTime)
        {
            var fromDateTime = dateTime.Date.AddHours(3);
            var toDateTime = fromDateTime.AddDays(1);

            return await GetMatchesRec(fromDateTime, toDateTime, 100);
        }

        /// <summary>
        /// On EntityCommandExecutionException the same window is retried with 10 fewer rows: 100,
        /// 90, down to 10, after which limit 0 is below 10 and null is returned, so there are at
        /// most ten attempts. Other exceptions propagate.
        /// </summary>
        private async Task<Match[]> GetMatchesRec(DateTime fromDateTime, DateTime toDateTime, int limit)
        {
            if(limit < 10)
            {
                return null;
            }

            try
            {
                using (var iceContext = new IceContext())
                {
                    // The await sits inside the using block so the context stays open until the
                    // asynchronous query has finished. Rows are the earliest-started matches in
                    // the window, with events and the full team, role and device tree.
                    return await iceContext.Matches
                        .Include(m => m.MatchEvents)
                        .Include(x => x.MatchTeams.Select(n => n.MatchTeamRoles.Select(o => o.MatchHostDevices.Select(p => p.MatchSlaveDevices))))
                        .Where(x => x.Started >= fromDateTime && x.Started <= toDateTime && x.Started.HasValue)
                        .OrderBy(x => x.Started).Take(limit).ToArrayAsync();
                }
            }
            catch(EntityCommandExecutionException)
            {
                return await GetMatchesRec(fromDateTime, toDateTime, (limit - 10));
            }            
        }

        /// <summary>
        /// Returns the latest matches of the given type for the
        /// licensed facility, oldest first.
        /// </summary>
        public IEnumerable<Match> GetMatches(int limit)
        {
            using (var entities = new IceContext())
            {
                // Takes the limit most recently created matches of every type and facility, newest
                // first, with their team tree and events.
                return entities.Matches
                    .Include("MatchTeams.MatchTeamRoles.MatchHostDevices.MatchSlaveDevices")
                    .Include(x => x.MatchEvents)
                    .OrderByDescending(m => m.Created).Take(limit).ToList();
            }
        }

        /// <summary>
        /// Facility-scoped listing, also used by GetMatchHistory when no session is given.
        /// </summary>
        public IEnumerable<Match> GetMatches(MatchType matchType, int limit, bool hasCompleted, Guid licensedFacilityId)
        {
            using (var entities = new IceContext())
            {
                // A limit of zero or less skips every filter and include and returns all rows of
                // Matches.
                if(limit > 0)
                {
                    var matches = entities.Matches
                    .Include(x => x.GameMode)
                    .Include(x => x.GameMode.GameModeRules)
                    .Include(x => x.GameMode.DefaultShow)
                    .Include("GameMode.GameModeTeams.GameModeTeamRoles")
                    .Include("MatchTeams.GameModeTeam")
                    .Include("MatchTeams.MatchTeamRoles.GameModeTeamRole")
                    .Include("MatchTeams.MatchTeamRoles.MatchHostDevices.MatchSlaveDevices")
                    .Where(x => (hasCompleted ? x.Completed.HasValue : !x.Completed.HasValue) && x.MatchType == matchType && x.LicensedFacilityId == licensedFacilityId).OrderByDescending(m => m.Created).Take(limit).ToList();

                    // Reverse turns the newest-first page into oldest-first order: with limit 3
                    // and matches created at times 1 to 5, the query yields 5, 4, 3 and the caller
                    // gets 3, 4, 5. hasCompleted true keeps completed matches, false keeps only
                    // open ones.
                    matches.Reverse();

                    return matches;
                }

                return entities.Matches.ToList();
                
            }
        }

        public IEnumerable<Match> GetMatchHistory(Guid? facilitySessionId, DateTime? sessionDate,
            MatchType matchType, int limit, bool hasCompleted, Guid licensedFacilityId)
        {
            try
            {
                // The session query needs both the session id and the date, and ignores limit and
                // licensedFacilityId; if either is missing the facility query is used.
                if (facilitySessionId.HasValue && sessionDate.HasValue)
                {
                    return GetMatches(facilitySessionId.Value, sessionDate.Value, matchType, hasCompleted);
                }
                else
                {
                    return GetMatches(matchType, limit, hasCompleted, licensedFacilityId);
                }
            }
            catch(Exception ex)
            {
                SmtpHelper.InstanceSmtp.SendException(ex, "error@talrodor.example", "Error Executing GetMatchHistory");
                ErrorService.Instance.SendException(ex, null, "Error Executing GetMatchHistory");
                // Any exception is reported and replaced by an empty list, so a caller cannot tell
                // a failure from a history with no matches.
                return new List<Match>();
            }
        }

        /// <summary>
        /// Returns every match of the session and type with the given completion state, unordered
        /// and without a row limit.
        /// </summary>
        public IEnumerable<Match> GetMatches(Guid facilitySessionId, DateTime sessionDate,
            MatchType matchType, bool hasCompleted)
        {
            using (var entities = new IceContext())
            {
                var matches = entities.Matches
                    .Include(x => x.GameMode)
                    .Include(x => x.GameMode.GameModeRules)
                    .Include(x => x.GameMode.GameModeTeams)
                    .Include(x => x.GameMode.DefaultShow)
                    .Include("GameMode.GameModeTeams.GameModeTeamRoles")
                    .Include("MatchTeams.GameModeTeam")
                    .Include("MatchTeams.MatchTeamRoles.GameModeTeamRole")
                    .Include("MatchTeams.MatchTeamRoles.MatchHostDevices.MatchSlaveDevices")
                    .Where(m => m.FacilitySessionId == facilitySessionId && m.FacilitySessionDateTime ==
                          sessionDate && m.MatchType == matchType &&
                          (hasCompleted ? m.Completed.HasValue : !m.Completed.HasValue)).ToList();

                return matches;
            }
        }

        /// <summary>
        /// Matches of Tournament, Virtual or KnockOut type that are ReadyForUpload, with their team
        /// tree and events, across all facilities.
        /// </summary>
        public IEnumerable<Match> GetNonUploadedRankedMatches()
        {
            using (var entities = new IceContext())
            {
                var matches = entities.Matches
                    .Include("MatchTeams.MatchTeamRoles.MatchHostDevices.MatchSlaveDevices")
                    .Include("MatchEvents")
                    .Where(m => (m.MatchType == MatchType.Tournament || m.MatchType == MatchType.Virtual || m.MatchType == MatchType.KnockOut)
                        && m.UploadState == MatchUploadedState.ReadyForUpload).ToList();

                return matches;
            }
        }

        /// <summary>
        /// Builds one report per local calendar day of records still waiting for upload. Target
        /// practice reads TargetMatches grouped by Created and counts each row as one player; other
        /// types read completed Matches of the facility grouped by Started and count host devices
        /// across every team role as players.
        /// </summary>
        public IEnumerable<MatchDailyReport> GetNonUploadedReports(Guid facilityId, MatchType matchType)        
        {
            using (var entities = new IceContext())
            {
                // BaseUtcOffset is the zone's standard offset and ignores daylight saving, and the
                // int cast truncates toward zero, so a +5:30 zone shifts by 5 hours and a -3:30
                // zone by -3. Stored times are shifted by this amount before TruncateTime cuts
                // them to a date.
                var localOffset = TimeZoneInfo.Local.BaseUtcOffset;
                int currentOffset = (int)localOffset.TotalHours;

                if(matchType == MatchType.TargetPractice)
                {
                    return entities.TargetMatches
                        .Where(x => x.IsUploaded == false)
                        .GroupBy(x => DbFunctions.TruncateTime(DbFunctions.AddHours(x.Created, currentOffset)))
                        .Select(x => new
                        {
                            Date = x.Key,
                            MatchIds = x.Select(m => m.Id),
                            TotalPlayers = x.Count()
                        })
                        .ToList()
                        .Select(x => new MatchDailyReport()
                    {
                        FacilityId = facilityId,
                        MatchType = matchType,
                        MatchDate = x.Date.Value,
                        MatchIds = x.MatchIds.ToList(),
                        TotalPlayers = x.TotalPlayers
                    }).ToList();
                }
                else
                {
                    // Grouping and the anonymous projection run in SQL; after ToList the
                    // MatchDailyReport objects are built in memory. The int? cast lets Sum come
                    // back as null for a day whose matches have no roles, which GetValueOrDefault
                    // turns into 0.
                    return entities.Matches
                        .Where(x => x.LicensedFacilityId == facilityId
                        && x.MatchType == matchType && x.UploadState == MatchUploadedState.ReadyForUpload
                        && x.Completed.HasValue && x.Started.HasValue)
                        .GroupBy(x => DbFunctions.TruncateTime(DbFunctions.AddHours(x.Started, currentOffset)))
                        .Select(x => new
                        {
                            Date = x.Key,
                            MatchIds = x.Select(m => m.Id),
                            TotalPlayers = (int?)x.SelectMany(m => m.MatchTeams).SelectMany(t => t.MatchTeamRoles)
                                .Sum(r => r.MatchHostDevices.Any() ? r.MatchHostDevices.Count : 0)
                        })
                        .ToList()
                        .Select(x => new MatchDailyReport()
                    {
                        FacilityId = facilityId,
                        MatchType = matchType,
                        MatchDate = x.Date.Value,
                        MatchIds = x.MatchIds.ToList(),
                        TotalPlayers = x.TotalPlayers.GetValueOrDefault()
                    }).ToList();
                }

            }
        }

        /// <summary>
        /// Tries Matches first and only then TargetMatches with the same Id; an Id found in neither
        /// is ignored.
        /// </summary>
        public void MarkMatchAsUploaded(Guid matchId)
        {
            using (var entities = new IceContext())
            {
                var dbMatch = entities.Matches.FirstOrDefault(m => m.Id == matchId);
                if (dbMatch != null)
                {
                    dbMatch.UploadState = MatchUploadedState.WasUploaded;
                    entities.SaveChanges();
                }
                else
                {
                    var dbTargetMatch = entities.TargetMatches.FirstOrDefault(x => x.Id == matchId);
                    if(dbTargetMatch != null)
                    {
                        dbTargetMatch.IsUploaded = true;
                        entities.SaveChanges();
                    }
                }
            }
        }

        public void MarkMatchesAsUploaded(IEnumerable<Guid> matchIds)
        {
            using (var entities = new IceContext())
            {
                // The ids are copied to an array once so the same list drives the Contains filter,
                // translated to an IN list, for both tables. All flags are written by one
                // SaveChanges, and an empty input changes nothing.
                var matchArray = matchIds.ToArray();
                entities.Matches.Where(m => matchArray.Contains(m.Id)).ToList().ForEach(x =>
                {
                    x.UploadState = MatchUploadedState.WasUploaded;
                });

                entities.TargetMatches.Where(x => matchArray.Contains(x.Id)).ToList().ForEach(x =>
                {
                    x.IsUploaded = true;
                });

                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Changes only the scalar settings listed below; a match that is missing or already
        /// completed is left untouched without any signal to the caller.
        /// </summary>
        public void UpdateMatch(Match match, bool updateChildren = false)
        {            
            lock(MatchLock)
            {
                using (var entities = new IceContext())
                {
                    var dbMatch = entities.Matches
                        .Include(x => x.GameMode)
                        .FirstOrDefault(m => m.Id == match.Id);
                    if (dbMatch == null || dbMatch.Completed.HasValue)
                    {
                        return;
                    }

                    dbMatch.Order = match.Order;
                    dbMatch.Name = match.Name;
                    dbMatch.Duration = match.Duration;
                    dbMatch.Countdown = match.Countdown;
                    dbMatch.GameModeType = match.GameModeType;
                    dbMatch.GameModeId = match.GameModeId;
                    dbMatch.WinningMode = match.WinningMode;
                    dbMatch.FriendlyFire = match.FriendlyFire;

                    // Without updateChildren the teams and devices in the input are ignored. With
                    // it, an editable game mode gets a full child replacement; otherwise the
                    // in-place edit is tried and replacement is the fallback.
                    if (!updateChildren)
                    {
                        entities.SaveChanges();
                    }
                    else
                    {
                        if (dbMatch.GameMode.CanEdit)
                        {
                            ReplaceMatchChildren(match, dbMatch, entities);
                        }
                        else if (!TryUpdateMissionMatch(match, dbMatch, entities))
                        {
                            ReplaceMatchChildren(match, dbMatch, entities);
                        }

                        entities.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// A null match yields an empty list. Only the team rows are loaded; their roles and
        /// devices are not included.
        /// </summary>
        public IEnumerable<MatchTeam> GetMatchTeamsFromMatch(Match match)
        {
            using (var entities = new IceContext())
            {
                if (match == null)
                {
                    return new List<MatchTeam>();
                }

                var matchTeams = entities.MatchTeams.Where(mt => mt.MatchId == match.Id).ToList();
                return matchTeams;
            }
        }

        /// <summary>
        /// Every match MUST have a gamemode even if free play.
        /// </summary>
        public GameMode GetGameMode(GameModeType type, SessionMode sessionMode)
        {
            using (var entities = new IceContext())
            {
                // Prefers a game mode of the type whose category suits the session mode. A session
                // mode other than the three handled leaves this list empty, so the first query
                // finds nothing and the fallback decides. Returns null when no game mode of the
                // type exists.
                List<GameModeCategory> allowedCategories = new List<GameModeCategory>();

                if (sessionMode == SessionMode.Commando)
                {
                    allowedCategories.Add(GameModeCategory.Commando);
                    allowedCategories.Add(GameModeCategory.FreePlay);
                }
                else if (sessionMode == SessionMode.Live)
                {
                    allowedCategories.Add(GameModeCategory.LiveMission);
                    allowedCategories.Add(GameModeCategory.Tournament);
                }
                else if (sessionMode == SessionMode.Training)
                {
                    allowedCategories.Add(GameModeCategory.TrainingMission);
                    allowedCategories.Add(GameModeCategory.TrainingTournament);
                }

                // 1. Try to find the GameModeType restricted by the valid categories
                var dbGameMode = entities.GameModes
                    .Where(x => allowedCategories.Contains(x.Category))
                    .Include(x => x.GameModeRules)
                    .Include(x => x.GameModeTeams.Select(t => t.GameModeTeamRoles))
                    .FirstOrDefault(x => x.Type == type);

                // 2. FALLBACK: If no GameMode of that Type is assigned to a category for this session mode,
                // fetch the first available one of that Type anyway so the match can still launch.
                if (dbGameMode == null)
                {
                    // The fallback loads teams and roles but not GameModeRules. Neither query is
                    // ordered, so with several candidates the database decides which one is
                    // returned.
                    dbGameMode = entities.GameModes
                        .Include(x => x.GameModeTeams.Select(t => t.GameModeTeamRoles))
                        .FirstOrDefault(x => x.Type == type);
                }

                return dbGameMode;
            }
        }

        /// <summary>
        /// This deletes all existing children and simply replaces with children
        /// passed in.  This is for scenarios like missions where the child devices
        /// can and do change.
        /// </summary>
        private void ReplaceMatchChildren(Match match, Match dbMatch, IceContext entities)
        {
            // Removes the slave devices, events, host devices, roles and teams as loaded on
            // dbMatch, leaves first.
            entities.MatchSlaveDevices.RemoveRange(dbMatch.MatchTeams.SelectMany(x => x.MatchTeamRoles)
                .SelectMany(x => x.MatchHostDevices).SelectMany(x => x.MatchSlaveDevices));
            entities.MatchEvents.RemoveRange(dbMatch.MatchEvents);
            entities.MatchHostDevices.RemoveRange(dbMatch.MatchTeams.SelectMany(x => x.MatchTeamRoles)
                .SelectMany(x => x.MatchHostDevices));
            entities.MatchTeamRoles.RemoveRange(dbMatch.MatchTeams.SelectMany(x => x.MatchTeamRoles));
            entities.MatchTeams.RemoveRange(dbMatch.MatchTeams);
            // The deletes are saved before the incoming teams are attached; entities deleted by a
            // save leave the context, so incoming children carrying the same keys as removed rows
            // do not clash with them. This save is committed on its own, before the caller's final
            // SaveChanges.
            entities.SaveChanges();

            // Re-querying in the same context returns the already tracked match; the incoming
            // teams, with their roles and devices, are added to it and inserted by the caller's
            // next SaveChanges.
            dbMatch = entities.Matches.Include("MatchTeams.MatchTeamRoles.MatchHostDevices.MatchSlaveDevices")
                .Include("GameMode").FirstOrDefault(m => m.Id == match.Id);
            dbMatch.MatchTeams.AddRange(match.MatchTeams);
        }

        /// <summary>
        /// Pairs each stored team with the incoming team that has the same GameModeTeamId and edits
        /// it in place. Returns false as soon as a stored team or role has no partner, or on any
        /// exception, which callers answer with ReplaceMatchChildren. Incoming teams or roles
        /// without a stored counterpart are ignored, and edits made before a false return stay in
        /// the context.
        /// </summary>
        private bool TryUpdateMissionMatch(Match match, Match dbMatch, IceContext entities)
        {
            try
            {
                foreach (var dbMatchTeam in dbMatch.MatchTeams)
                {
                    var matchTeam = match.MatchTeams.FirstOrDefault(x =>
                        x.GameModeTeamId == dbMatchTeam.GameModeTeamId);
                    if (matchTeam == null)
                    {
                        return false;
                    }

                    dbMatchTeam.Name = matchTeam.Name;
                    dbMatchTeam.Color = matchTeam.Color;
                    dbMatchTeam.Winner = matchTeam.Winner;

                    foreach (var dbMatchTeamRole in dbMatchTeam.MatchTeamRoles)
                    {
                        MatchTeamRole matchTeamRole;

                        // Roles with a GameModeTeamRoleId are paired by that id; roles without one
                        // are paired by Name, the first incoming role with that name being taken.
                        if (!dbMatchTeamRole.GameModeTeamRoleId.HasValue)
                        {
                            matchTeamRole = matchTeam.MatchTeamRoles.FirstOrDefault(x =>
                            x.Name == dbMatchTeamRole.Name);
                        }
                        else
                        {
                            matchTeamRole = matchTeam.MatchTeamRoles.FirstOrDefault(x =>
                            x.GameModeTeamRoleId == dbMatchTeamRole.GameModeTeamRoleId);
                        }
                        if (matchTeamRole == null)
                        {
                            return false;
                        }

                        // The role's host devices and their slave devices are removed using ToList
                        // snapshots, then the incoming devices are added to the role and inserted
                        // on the caller's SaveChanges.
                        entities.MatchSlaveDevices.RemoveRange(dbMatchTeamRole.MatchHostDevices.SelectMany(x =>
                            x.MatchSlaveDevices.ToList()));
                        entities.MatchHostDevices.RemoveRange(dbMatchTeamRole.MatchHostDevices.ToList());
                        dbMatchTeamRole.MatchHostDevices.AddRange(matchTeamRole.MatchHostDevices);
                    }
                }

                return true;
            }
            catch(Exception ex)
            {
                SmtpHelper.InstanceSmtp.SendException(ex, "error@talrodor.example", "ERROR EXECUTING TryUpdateMissionMatch");
                ErrorService.Instance.SendException(ex, null, "ERROR EXECUTING TryUpdateMissionMatch");
                return false;
            }
        }

        /// <summary>
        /// Assigns each of the caller's events to the match and inserts those same instances, not
        /// copies, saving immediately.
        /// </summary>
        private void SaveMatchEvents(IceContext iceContext, Match dbMatch,
            IEnumerable<MatchEvent> matchEvents)
        {            
            foreach (var matchEvent in matchEvents)
            {
                matchEvent.MatchId = dbMatch.Id;
            }

            iceContext.MatchEvents.AddRange(matchEvents);
            iceContext.SaveChanges();
        }

        /// <summary>
        /// Each incoming device is copied into a new entity bound to the role's Id, and its slave
        /// devices are copied against the new device's Id.
        /// </summary>
        private void SaveMatchHostDevices(IceContext iceContext, MatchTeamRole dbMatchTeamRole,
            IEnumerable<MatchHostDevice> matchHostDevices)
        {
            foreach (var matchHostDevice in matchHostDevices)
            {
                var dbMatchHostDevice = new MatchHostDevice(matchHostDevice)
                {
                    MatchTeamRoleId = dbMatchTeamRole.Id
                };
                iceContext.MatchHostDevices.Add(dbMatchHostDevice);

                SaveMatchSlaveDevices(iceContext, dbMatchHostDevice, matchHostDevice.MatchSlaveDevices);
            }
        }

        private void SaveMatchSlaveDevices(IceContext iceContext, MatchHostDevice dbMatchHostDevice, 
            IEnumerable<MatchSlaveDevice> slaveDevices)
        {
            foreach (var dbSlave in slaveDevices.Select(sd => new MatchSlaveDevice(sd) { MatchHostDeviceId = dbMatchHostDevice.Id }))
            {
                // A slave whose Id already exists in the database is skipped; each check is a
                // separate query.
                if(!iceContext.MatchSlaveDevices.Any(x => x.Id == dbSlave.Id))
                {
                    iceContext.MatchSlaveDevices.Add(dbSlave);
                }
            }
        }

        /// <summary>
        /// Copies each role onto the team's Id and recurses into its host devices; this chain only
        /// adds to the context and leaves the save to CreateMatch.
        /// </summary>
        private void SaveMatchTeamRoles(IceContext iceContext, MatchTeam dbMatchTeam, 
            IEnumerable<MatchTeamRole> matchTeamRoles)
        {
            foreach (var matchTeamRole in matchTeamRoles)
            {
                var dbMatchTeamRole = new MatchTeamRole(matchTeamRole)
                {
                    MatchTeamId = dbMatchTeam.Id
                };
                iceContext.MatchTeamRoles.Add(dbMatchTeamRole);

                SaveMatchHostDevices(iceContext, dbMatchTeamRole, matchTeamRole.MatchHostDevices);
            }
        }

        /// <summary>
        /// Entry point of the copy chain used by CreateMatch; every copy takes its foreign key from
        /// the parent copy's Id before anything is saved.
        /// </summary>
        private void SaveMatchTeams(IceContext iceContext, Match dbMatch, IEnumerable<MatchTeam> matchTeams)
        {
            foreach (var matchTeam in matchTeams)
            {
                var dbMatchTeam = new MatchTeam(matchTeam)
                {
                    MatchId = dbMatch.Id
                };
                iceContext.MatchTeams.Add(dbMatchTeam);

                SaveMatchTeamRoles(iceContext, dbMatchTeam, matchTeam.MatchTeamRoles);
            }
        }
    }
}
