namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class Migration0 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.ArmoryDeviceGroups",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MasterDeviceId = c.Guid(nullable: false),
                        ClientsCanCommunicate = c.Boolean(nullable: false),
                        Name = c.String(),
                        SortOrder = c.Short(nullable: false),
                        TimeStamp = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ArmoryDevices",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        DatatorDeviceId = c.Guid(nullable: false),
                        HighVolumeDatatorDeviceId = c.Guid(),
                        ArmoryDeviceGroupId = c.Guid(),
                        CustomGameModeTeamRoleId = c.Guid(),
                        MacAddress = c.String(),
                        Address = c.String(),
                        HighVolumeGameModeTeamRoleId = c.Guid(),
                        ConfigurationStatus = c.String(),
                        Preset = c.String(),
                        Status = c.String(nullable: false),
                        Type = c.Short(nullable: false),
                        GameModeTeamRoleId = c.Guid(nullable: false),
                        Name = c.String(),
                        IPAddress = c.String(),
                        IsHidden = c.Boolean(nullable: false),
                        TimeStamp = c.DateTime(),
                        ManufacturerIndex = c.String(),
                        SystemClientOffset = c.Long(),
                        DeviceId = c.String(),
                        WiFiTransmitterId = c.String(),
                        FirmwareVersion = c.String(),
                        SortOrder = c.Short(nullable: false),
                        PowerSetting = c.Int(),
                        DistanceV2 = c.Int(),
                        SerialNumber = c.String(),
                        Description = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ArmoryDeviceGroups", t => t.ArmoryDeviceGroupId)
                .ForeignKey("dbo.GameModeTeamRoles", t => t.CustomGameModeTeamRoleId)
                .ForeignKey("dbo.GameModeTeamRoles", t => t.GameModeTeamRoleId)
                .ForeignKey("dbo.GameModeTeamRoles", t => t.HighVolumeGameModeTeamRoleId)
                .Index(t => t.ArmoryDeviceGroupId)
                .Index(t => t.CustomGameModeTeamRoleId)
                .Index(t => t.GameModeTeamRoleId)
                .Index(t => t.HighVolumeGameModeTeamRoleId);
            
            CreateTable(
                "dbo.GameModeTeamRoles",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        GameModeTeamId = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                        MinPlayers = c.Short(nullable: false),
                        MaxPlayers = c.Short(nullable: false),
                        IsEnabled = c.Boolean(nullable: false),
                        MaxTeams = c.Int(nullable: false),
                        AutoSortTeams = c.Short(nullable: false),
                        AutoSortRoles = c.Short(nullable: false),
                        SortOrder = c.Short(nullable: false),
                        AutoBalanceTeams = c.Short(),
                        MinTeams = c.Int(nullable: false),
                        SortPriority = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.GameModeTeams", t => t.GameModeTeamId)
                .Index(t => t.GameModeTeamId);
            
            CreateTable(
                "dbo.GameModeTeams",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        GameModeId = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                        SortOrder = c.Int(nullable: false),
                        MinTeamDifferentialToBalance = c.Short(nullable: false),
                        MinPlayerDifferentialToBalance = c.Short(nullable: false),
                        MinPlayerRoleDifferentialToBalance = c.Short(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.GameModes", t => t.GameModeId)
                .Index(t => t.GameModeId);
            
            CreateTable(
                "dbo.GameModes",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                        AutoSortTeams = c.Boolean(nullable: false),
                        AutoMirrorTeams = c.Boolean(nullable: false),
                        MaxNumberOfShots = c.Int(nullable: false),
                        MaxNumberOfLives = c.Int(nullable: false),
                        MaxShotPenalty = c.Byte(nullable: false),
                        MinSafeShootingDistanceM = c.Int(nullable: false),
                        MinSafeShootingDistanceFt = c.Int(nullable: false),
                        TeamScore = c.Boolean(nullable: false),
                        Category = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.GameModeRules",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        GameModeId = c.Guid(nullable: false),
                        ParentGameModeRuleId = c.Guid(),
                        Type = c.String(nullable: false),
                        Value = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.GameModes", t => t.GameModeId)
                .ForeignKey("dbo.GameModeRules", t => t.ParentGameModeRuleId)
                .Index(t => t.GameModeId)
                .Index(t => t.ParentGameModeRuleId);
            
            CreateTable(
                "dbo.ArmoryTasks",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ArmoryDeviceId = c.Int(nullable: false),
                        Timestamp = c.DateTime(nullable: false),
                        AssemblyQualifiedName = c.Guid(nullable: false),
                        TimeoutMs = c.Guid(),
                        ParentId = c.Guid(),
                        Exception = c.String(),
                        IsCanceled = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.InventoryCategories",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MatchDeviceId = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.InventoryItems",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        InventoryCategoryId = c.Guid(nullable: false),
                        MatchDeviceId = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                        Count = c.Int(nullable: false),
                        MinCount = c.Int(nullable: false),
                        Cost = c.Decimal(nullable: false, precision: 18, scale: 2),
                        NotifyIfCountReached = c.Boolean(nullable: false),
                        DecreaseInventoryCountOnUse = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.InventoryCategories", t => t.InventoryCategoryId)
                .Index(t => t.InventoryCategoryId);
            
            CreateTable(
                "dbo.Matches",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        PlaySessionId = c.String(nullable: false),
                        StartTime = c.DateTime(nullable: false),
                        EndTime = c.DateTime(),
                        ProgramStartTime = c.Long(nullable: false),
                        SystemStartTime = c.Long(nullable: false),
                        IsFlagged = c.Boolean(nullable: false),
                        NumberOfShots = c.Short(nullable: false),
                        NumberOfLives = c.Int(nullable: false),
                        GameModeId = c.Byte(nullable: false),
                        UploadEquipmentId = c.Guid(),
                        UploadTime = c.DateTime(),
                        IsArchived = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.MatchEvents",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MatchId = c.Guid(nullable: false),
                        MatchHostDeviceId = c.Guid(nullable: false),
                        Value1 = c.Short(nullable: false),
                        Value2 = c.Short(nullable: false),
                        Value3 = c.Short(),
                        Value4 = c.Boolean(),
                        Value5 = c.Short(),
                        Value6 = c.Short(),
                        ShooterMatchHostDeviceId = c.Guid(),
                        ShooterValue1 = c.Short(),
                        ShooterValue2 = c.Short(),
                        ShooterValue3 = c.Short(),
                        ShooterMatchHostDeviceId1 = c.Guid(),
                        Shooter1Value1 = c.Short(),
                        Shooter1Value2 = c.Short(),
                        Shooter1Value3 = c.Short(),
                        ShooterMatchHostDeviceId2 = c.Guid(),
                        Shooter2Value1 = c.Short(),
                        Shooter2Value2 = c.Short(),
                        Shooter2Value3 = c.Short(),
                        Type = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Matches", t => t.MatchId)
                .ForeignKey("dbo.MatchHostDevices", t => t.MatchHostDeviceId)
                .ForeignKey("dbo.MatchHostDevices", t => t.ShooterMatchHostDeviceId)
                .ForeignKey("dbo.MatchHostDevices", t => t.ShooterMatchHostDeviceId1)
                .ForeignKey("dbo.MatchHostDevices", t => t.ShooterMatchHostDeviceId2)
                .Index(t => t.MatchHostDeviceId)
                .Index(t => t.MatchId)
                .Index(t => t.ShooterMatchHostDeviceId)
                .Index(t => t.ShooterMatchHostDeviceId1)
                .Index(t => t.ShooterMatchHostDeviceId2);
            
            CreateTable(
                "dbo.MatchHostDevices",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MatchTeamId = c.Guid(nullable: false),
                        Role = c.String(nullable: false),
                        State = c.String(nullable: false),
                        NumberOfShots = c.Short(nullable: false),
                        NumberOfHitsTaken = c.Short(nullable: false),
                        NumberOfLives = c.Int(),
                        NumberOfShotsTaken = c.Short(),
                        NumberOfShotsTakenOnTarget = c.Short(),
                        LastHitTaken = c.Short(),
                        Outcome = c.Int(nullable: false),
                        Score = c.Int(nullable: false),
                        SortOrder = c.Int(nullable: false),
                        DeviceRadioIndex = c.Short(nullable: false),
                        Penalty = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.MatchTeams", t => t.MatchTeamId)
                .Index(t => t.MatchTeamId);
            
            CreateTable(
                "dbo.MatchSlaveDevices",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MatchHostDeviceId = c.Guid(nullable: false),
                        DeviceRadioIndex = c.Short(nullable: false),
                        NumberOfShots = c.Short(nullable: false),
                        NumberOfHitsTaken = c.Short(nullable: false),
                        NumberOfShotsTaken = c.Short(nullable: false),
                        ScoredTargetHits = c.Short(nullable: false),
                        Score = c.Short(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.MatchHostDevices", t => t.MatchHostDeviceId)
                .Index(t => t.MatchHostDeviceId);
            
            CreateTable(
                "dbo.MatchTeams",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MatchId = c.Guid(nullable: false),
                        Score = c.Short(nullable: false),
                        Name = c.String(nullable: false),
                        NumberOfLives = c.Boolean(nullable: false),
                        SortOrder = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Matches", t => t.MatchId)
                .Index(t => t.MatchId);
            
            CreateTable(
                "dbo.ShootingGalleryPairs",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ShootingGalleryClientId = c.Guid(),
                        ShootingGalleryEquipmentId = c.Guid(),
                        ActorName = c.String(nullable: false),
                        ActorId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ArmoryDevices", t => t.ShootingGalleryClientId)
                .ForeignKey("dbo.ArmoryDevices", t => t.ShootingGalleryEquipmentId)
                .Index(t => t.ShootingGalleryClientId)
                .Index(t => t.ShootingGalleryEquipmentId);
            
            CreateTable(
                "dbo.SystemInformations",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MatchCount = c.Int(nullable: false),
                        TargetMatchCount = c.Int(nullable: false),
                        SystemIndex = c.Int(nullable: false),
                        DatatorWatchClientCount = c.Int(nullable: false),
                        SystemClientOffset = c.String(),
                        AutoScoreTargetHit = c.String(),
                        EnableAutoDeviceAddressing = c.Boolean(nullable: false),
                        EnableSounds = c.Boolean(nullable: false),
                        EnableGameModeRules = c.Boolean(nullable: false),
                        DatatorWatchClientSuspectCount = c.Int(nullable: false),
                        ReadWriteLocationId = c.Guid(),
                        OnlyWriteLocationId = c.Guid(),
                        PublishingLocationId = c.Guid(),
                        EnableDistanceRange = c.Boolean(nullable: false),
                        DistanceAdjustMin = c.Double(nullable: false),
                        DistanceAdjustMax = c.Double(nullable: false),
                        AdjustDistanceValue = c.Byte(nullable: false),
                        AutoSortTeamRoles = c.Boolean(nullable: false),
                        MaxNumberOfShots = c.Int(nullable: false),
                        MaxNumberOfLives = c.Int(nullable: false),
                        MaxShotPenalty = c.Int(nullable: false),
                        MinSafeShootingDistanceM = c.Int(nullable: false),
                        MinSafeShootingDistanceFt = c.Int(nullable: false),
                        DatatorWatchClientTimeout = c.Int(nullable: false),
                        ScoreAdjLostTarget = c.Short(nullable: false),
                        ScoreAdjIncorrectTarget = c.Short(nullable: false),
                        ScoreAdjHitBystander = c.Short(nullable: false),
                        ScoreAdjNotAllTargetsHit = c.Short(nullable: false),
                        ScoreAdjRunOutOfTime = c.Short(nullable: false),
                        KnockdownDistanceFt = c.Short(nullable: false),
                        KnockdownDistanceM = c.Short(nullable: false),
                        ActorClientKeepAliveTimeout = c.Short(nullable: false),
                        MaskClientKeepAliveTimeout = c.Short(nullable: false),
                        MinMemoryMB = c.Short(nullable: false),
                        MaxMemoryMB = c.Short(nullable: false),
                        DatatorTagId = c.Short(nullable: false),
                        DatatorLowVolumeChannelId = c.Short(nullable: false),
                        DatatorHighVolumeChannelId = c.Short(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.TargetMatches",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        PlayerName = c.String(nullable: false),
                        Score = c.Int(nullable: false),
                        Accuracy = c.Double(nullable: false),
                        StartTime = c.DateTime(nullable: false),
                        Rank = c.Int(),
                        Duration = c.Double(),
                        Round1Score = c.Int(),
                        Round2Score = c.Int(),
                        Round3Score = c.Int(),
                        Round4Score = c.Int(),
                        Round5Score = c.Int(),
                        Round6Score = c.Int(),
                        Round7Score = c.Int(),
                        Round8Score = c.Int(),
                        Type = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Id);
            
        }
    }
}
