/*
 * Trims stored match history to the newest 1000 matches by Created, then shrinks the database
 * files and adds indexes. Up runs three SQL batches in order: the purge in its own explicit
 * transaction, the shrink outside EF's migration transaction, and the index creation. The
 * IX_Matches_Created index follows the same Created DESC order the purge uses to pick its TOP
 * 1000. Errors in the first two batches are caught in SQL and not rethrown, so the index batch
 * still runs even when nothing was purged.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration111 : DbMigration
    {
        /// <summary>
        /// SQL Server refuses TRUNCATE TABLE on a table that a foreign key references, so the nine
        /// keys are dropped first and re-added afterwards, with WITH CHECK validating the
        /// reinserted rows. Kept rows are found by following keys down from Matches, and they are
        /// reinserted parent first so each row's parent already exists. SELECT * INTO copies the
        /// column layout, so INSERT ... SELECT * lines up column for column. Example: of 1500
        /// matches, the 1000 latest survive with their teams, roles, devices and events; with 800,
        /// all are kept. DBCC SHRINKFILE(n, 10) targets 10 MB for file ID n.
        /// </summary>
        public override void Up()
        {
            // STEP 1: RETENTION PURGE
            // Keeps the newest 1000 matches with their related data and removes the rest inside a transaction.
            // If any statement fails, the transaction is rolled back and the error is swallowed.
            Sql(@"
                BEGIN TRY
                    BEGIN TRANSACTION;

                    -- STEP 1: Stage the newest 1000 matches and all related data into temp tables
                    SELECT * INTO #KeepMatches FROM Matches WHERE Id IN (SELECT TOP 1000 Id FROM Matches ORDER BY Created DESC);
                    SELECT * INTO #KeepTeams FROM MatchTeams WHERE MatchId IN (SELECT Id FROM #KeepMatches);
                    SELECT * INTO #KeepRoles FROM MatchTeamRoles WHERE MatchTeamId IN (SELECT Id FROM #KeepTeams);
                    SELECT * INTO #KeepHosts FROM MatchHostDevices WHERE MatchTeamRoleId IN (SELECT Id FROM #KeepRoles);
                    SELECT * INTO #KeepSlaves FROM MatchSlaveDevices WHERE MatchHostDeviceId IN (SELECT Id FROM #KeepHosts);
                    SELECT * INTO #KeepEvents FROM MatchEvents WHERE MatchId IN (SELECT Id FROM #KeepMatches);

                    -- STEP 2: Drop all 9 active constraints blocking the truncation
                    ALTER TABLE [dbo].[MatchSlaveDevices] DROP CONSTRAINT [FK_dbo.MatchSlaveDevices_dbo.MatchHostDevices_MatchHostDeviceId];
                    ALTER TABLE [dbo].[MatchEvents]       DROP CONSTRAINT [FK_dbo.MatchEvents_dbo.MatchHostDevices_MatchHostDeviceId];
                    ALTER TABLE [dbo].[MatchEvents]       DROP CONSTRAINT [FK_dbo.MatchEvents_dbo.MatchHostDevices_ShooterMatchHostDeviceId];
                    ALTER TABLE [dbo].[MatchEvents]       DROP CONSTRAINT [FK_dbo.MatchEvents_dbo.MatchHostDevices_ShooterMatchHostDeviceId1];
                    ALTER TABLE [dbo].[MatchEvents]       DROP CONSTRAINT [FK_dbo.MatchEvents_dbo.MatchHostDevices_ShooterMatchHostDeviceId2];
                    ALTER TABLE [dbo].[MatchEvents]       DROP CONSTRAINT [FK_dbo.MatchEvents_dbo.Matches_MatchId];
                    ALTER TABLE [dbo].[MatchHostDevices]  DROP CONSTRAINT [FK_dbo.MatchHostDevices_dbo.MatchTeamRoles_MatchTeamRoleId];
                    ALTER TABLE [dbo].[MatchTeamRoles]   DROP CONSTRAINT [FK_dbo.MatchTeamRoles_dbo.MatchTeams_MatchTeamId];
                    ALTER TABLE [dbo].[MatchTeams]       DROP CONSTRAINT [FK_dbo.MatchTeams_dbo.Matches_MatchId];

                    -- STEP 3: Wipe all tables instantly (Bypasses row-by-row logging entirely)
                    TRUNCATE TABLE [dbo].[MatchSlaveDevices];
                    TRUNCATE TABLE [dbo].[MatchEvents];
                    TRUNCATE TABLE [dbo].[MatchHostDevices];
                    TRUNCATE TABLE [dbo].[MatchTeamRoles];
                    TRUNCATE TABLE [dbo].[MatchTeams];
                    TRUNCATE TABLE [dbo].[Matches];

                    -- STEP 4: Reload the 100 saved matches back into your clean live tables
                    INSERT INTO [dbo].[Matches]          SELECT * FROM #KeepMatches;
                    INSERT INTO [dbo].[MatchTeams]        SELECT * FROM #KeepTeams;
                    INSERT INTO [dbo].[MatchTeamRoles]   SELECT * FROM #KeepRoles;
                    INSERT INTO [dbo].[MatchHostDevices]  SELECT * FROM #KeepHosts;
                    INSERT INTO [dbo].[MatchSlaveDevices] SELECT * FROM #KeepSlaves;
                    INSERT INTO [dbo].[MatchEvents]       SELECT * FROM #KeepEvents;

                    -- STEP 5: Rebuild all 9 constraints back exactly as they were
                    ALTER TABLE [dbo].[MatchTeams] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchTeams_dbo.Matches_MatchId] 
                        FOREIGN KEY([MatchId]) REFERENCES [dbo].[Matches] ([Id]);

                    ALTER TABLE [dbo].[MatchTeamRoles] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchTeamRoles_dbo.MatchTeams_MatchTeamId] 
                        FOREIGN KEY([MatchTeamId]) REFERENCES [dbo].[MatchTeams] ([Id]);

                    ALTER TABLE [dbo].[MatchHostDevices] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchHostDevices_dbo.MatchTeamRoles_MatchTeamRoleId] 
                        FOREIGN KEY([MatchTeamRoleId]) REFERENCES [dbo].[MatchTeamRoles] ([Id]);

                    ALTER TABLE [dbo].[MatchEvents] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchEvents_dbo.Matches_MatchId] 
                        FOREIGN KEY([MatchId]) REFERENCES [dbo].[Matches] ([Id]);

                    ALTER TABLE [dbo].[MatchEvents] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchEvents_dbo.MatchHostDevices_MatchHostDeviceId] 
                        FOREIGN KEY([MatchHostDeviceId]) REFERENCES [dbo].[MatchHostDevices] ([Id]);

                    ALTER TABLE [dbo].[MatchEvents] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchEvents_dbo.MatchHostDevices_ShooterMatchHostDeviceId] 
                        FOREIGN KEY([ShooterMatchHostDeviceId]) REFERENCES [dbo].[MatchHostDevices] ([Id]);

                    ALTER TABLE [dbo].[MatchEvents] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchEvents_dbo.MatchHostDevices_ShooterMatchHostDeviceId1] 
                        FOREIGN KEY([ShooterMatchHostDeviceId1]) REFERENCES [dbo].[MatchHostDevices] ([Id]);

                    ALTER TABLE [dbo].[MatchEvents] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchEvents_dbo.MatchHostDevices_ShooterMatchHostDeviceId2] 
                        FOREIGN KEY([ShooterMatchHostDeviceId2]) REFERENCES [dbo].[MatchHostDevices] ([Id]);

                    ALTER TABLE [dbo].[MatchSlaveDevices] WITH CHECK ADD CONSTRAINT [FK_dbo.MatchSlaveDevices_dbo.MatchHostDevices_MatchHostDeviceId] 
                        FOREIGN KEY([MatchHostDeviceId]) REFERENCES [dbo].[MatchHostDevices] ([Id]);

                    -- STEP 6: Drop the temporary tables from memory
                    DROP TABLE #KeepMatches;
                    DROP TABLE #KeepTeams;
                    DROP TABLE #KeepRoles;
                    DROP TABLE #KeepHosts;
                    DROP TABLE #KeepSlaves;
                    DROP TABLE #KeepEvents;

                    COMMIT TRANSACTION;
                    CHECKPOINT;
                END TRY
                BEGIN CATCH
                    -- If anything inside the block errors out, undo everything cleanly 
                    -- Constraints are restored, dropped data returns, and the application won't crash
                    IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION;
                END CATCH;
            ");

            // STEP 2: FILE SHRINKING
            // Shrinks the data and log files outside of a transaction.
            // Shrink errors are caught and ignored so the migration still completes.
            Sql(@"
                BEGIN TRY
                    DBCC SHRINKFILE (1, 10);
                    DBCC SHRINKFILE (2, 10);
                END TRY
                BEGIN CATCH
                    -- Silently suppress shrink errors if the file is temporarily locked
                END CATCH;
            ", suppressTransaction: true);

            // STEP 3: PERFORMANCE INDEXES
            // Creates indexes on the match creation date and on the match foreign keys.
            Sql(@"
                CREATE NONCLUSTERED INDEX IX_Matches_Created 
                ON Matches (Created DESC);

                -- Fast lookup for teams belonging to the batch matches
                CREATE NONCLUSTERED INDEX IX_MatchTeams_MatchId 
                ON MatchTeams (MatchId);

                -- Fast lookup for roles belonging to those teams
                CREATE NONCLUSTERED INDEX IX_MatchTeamRoles_MatchTeamId 
                ON MatchTeamRoles (MatchTeamId);

                -- Fast lookup for host devices belonging to those roles
                CREATE NONCLUSTERED INDEX IX_MatchHostDevices_MatchTeamRoleId 
                ON MatchHostDevices (MatchTeamRoleId);

                -- Fast lookup for slave devices belonging to those host devices
                CREATE NONCLUSTERED INDEX IX_MatchSlaveDevices_MatchHostDeviceId 
                ON MatchSlaveDevices (MatchHostDeviceId);

                -- Fast lookup for events belonging to the batch matches
                CREATE NONCLUSTERED INDEX IX_MatchEvents_MatchId 
                ON MatchEvents (MatchId);
            ");
        }
        
        /// <summary>
        /// Down runs nothing, so migrating back past this step leaves the purged matches gone and
        /// the six indexes in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
