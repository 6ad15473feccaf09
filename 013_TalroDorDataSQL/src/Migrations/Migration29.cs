/*
 * Adds a single-device 'John Connor' role to one team, plus a small tree of rules for game mode
 * 9B73A03F…. That game mode is the one Migration23 describes as terminators against the
 * resistance. Up runs the whole script as one Sql call; Down removes nothing.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration29 : DbMigration
    {
        /// <summary>
        /// The role row allows exactly one device (minimum 1, maximum 1). Its Health of 150 matches
        /// the rule text "150 health instead of 100". The first GameModeRules row has a NULL
        /// parent. The other four name its Id, 2E86AA0B…, as their parent, and their OrderIndex
        /// values run 1 to 5. The parent is inserted first, so its Id exists before any child row
        /// refers to it. Rule is bracketed because RULE is a reserved word in T-SQL.
        /// </summary>
        private const string TerminatorJohnConnorUpdate =
            @"INSERT INTO GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType) VALUES ('EC721E7A-D2BB-4BBA-8D6A-ACC7009033E1', 'B3D33620-EE52-4A2E-873B-339130379ED3', 'John Connor', 1, 1, 0, 7, 150, 0, -1, 0, 0, 10)
            INSERT INTO GameModeRules (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex) VALUES ('2E86AA0B-F84D-4561-969C-C5427D9D611C', '9B73A03F-9C1E-4E12-BACA-8BDECC27C693', NULL, 'John Connor', 1)
            INSERT INTO GameModeRules (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex) VALUES ('A189900D-A372-4712-9431-DE40A178D879', '9B73A03F-9C1E-4E12-BACA-8BDECC27C693', '2E86AA0B-F84D-4561-969C-C5427D9D611C', 'One human is John Connor', 2)
            INSERT INTO GameModeRules (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex) VALUES ('1187E86B-CEEA-4B6B-BC88-14CBC9ECF6D7', '9B73A03F-9C1E-4E12-BACA-8BDECC27C693', '2E86AA0B-F84D-4561-969C-C5427D9D611C', 'Kills terminator in 3 hits instead of 5', 3)
            INSERT INTO GameModeRules (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex) VALUES ('7EEC12CC-8370-4576-BAFD-6CBB4DC7105C', '9B73A03F-9C1E-4E12-BACA-8BDECC27C693', '2E86AA0B-F84D-4561-969C-C5427D9D611C', 'Will have 150 health instead of 100', 4)
            INSERT INTO GameModeRules (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex) VALUES ('1146715F-EE55-439F-A9DB-B54834AFCEC2', '9B73A03F-9C1E-4E12-BACA-8BDECC27C693', '2E86AA0B-F84D-4561-969C-C5427D9D611C', 'Random assigned from available pool of humans', 5)";


        public override void Up()
        {
            // Called with no transaction flag, so the default applies and the inserts stay inside
            // the migration's transaction.
            Sql(TerminatorJohnConnorUpdate);
        }
        
        /// <summary>
        /// Left empty, so the role and its rules remain after a downgrade.
        /// </summary>
        public override void Down()
        {
        }
    }
}
