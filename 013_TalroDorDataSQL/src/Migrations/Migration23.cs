/*
 * Replaces the player-facing Description text of a set of GameModes rows, each matched by a fixed
 * Id. Up sends every UPDATE to the database as one batch through DbMigration.Sql, and Down does
 * nothing, so the rows keep the new text after a downgrade. No columns or keys change; only
 * existing data is rewritten.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration23 : DbMigration
    {
        /// <summary>
        /// Runs once when the database is migrated up to this point; the whole body is a single raw
        /// SQL call, with no schema change to pair with it.
        /// </summary>
        public override void Up()
        {
            // The UPDATEs run one after another in a single T-SQL batch, separated only by
            // newlines. Each one touches the one row whose Id matches its literal; an Id with no
            // row updates nothing and raises no error, so the batch keeps going. The false
            // argument leaves the batch inside the migration's transaction, so a failing statement
            // undoes the whole migration. Text is delimited by single quotes, so any plain
            // apostrophe added to a description must be doubled (''); "team’s" uses a typographic
            // apostrophe and leaves the literal intact. Two different Ids are given the same Last
            // Team Standing text. Two others get Whack-A-Mole text that differs only in "two"
            // versus "2".
            Sql(@"
UPDATE       GameModes
SET                Description = 'Custom Time Limit is your basic laser combat scenario where teams go head-to-head to see who can get the most eliminations. Each player has 100 health, unlimited respawns, and must return to base to respawn. The team with the most eliminiations at the end of the time limit wins.'
WHERE        (Id = '22B9816F-B637-4F04-8F35-4033D3D8EE77')

UPDATE       GameModes
SET                Description = 'Delta Force has been shot down over a major Middle Eastern city and have holed up in a local market place. Tangos are closing in to finish the job. Delta Force starts out in the market place with 150 ammo, 5 health, and no respawn. The tangos start in the poor district and must eliminate all of Delta Force within 5 minutes. They have 1 health and unlimited respawn, at any station. If anyone survives at the 5 minute mark, Delta Force wins. The tangos win if every Delta Force player is eliminated within 5 minutes.'
WHERE        (Id = 'D014AADB-2381-4F0C-9CC5-857D9F6F3A31')

UPDATE       GameModes
SET                Description = 'Last Team Standing is your basic laser combat scenario where teams go head-to-head with a limited amount of lives. The goal is to find and eliminate the opposing team.  The team with the most players alive at the end of the mission wins.'
WHERE        (Id = '952BB970-3305-41CC-BE5C-DC2181D43AF6')

UPDATE       GameModes
SET                Description = 'This modified version of Team Deathmatch pits two teams against each other, each with a limited amount of respawns and players having 100 health. When one team is completely eliminated and no respawns remain, they have been defeated! Advanced players would do well to help out the newer players during battle in order to preserve team respawns. Teams will start with a total of 4 respawns for each player (10 players = 40 respawns).'
WHERE        (Id = '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F')

UPDATE       GameModes
SET                Description = 'Whack-A-Mole is an action-packed game that keeps players guessing! Multiple Dominators are placed around the battlefield and light up one at a time. The two teams must race to the currently active Dominator and shoot it for a point. Dominators will light up faster and faster as the game progresses. All players have 100 health and unlimited respawns.'
WHERE        (Id = '862A49B8-3C40-4972-9F9D-29EF66EAF69A')

UPDATE       GameModes
SET                Description = 'Terrorists have hidden a dangerous package in the middle of the public square and the police have no idea where it is. The terrorist team will hide a backpack in the market, while the other team faces away. Once the game starts, the police team must find the backpack and bring it back to their starting location before it detonates after 8 minutes. The terrorist team wants to protect the backpack until time runs out. All players get 100 health and unlimited respawns. Police win if they secure the backpack under 8 minutes and the terrorists win if they successfully defend it for 8 minutes.'
WHERE        (Id = 'ACA9C8B4-4E20-4986-8948-193774A56394')

UPDATE       GameModes
SET                Description = 'Fight for total domination! Each team must seek out and control three special zones. They earn points over time for every captured zone. The team with the most points after five minutes wins. Every player has 100 health and unlimited respawns.'
WHERE        (Id = 'F07892C0-D1CB-4B4B-B26A-4F55563D79B2')

UPDATE       GameModes
SET                Description = 'This classic battle for superiority is ideal for teams and risky players. The Dominators (capture points) are placed around the battlefield and teams must fight to claim the area for their side. A player must get to the Dominator and shoot down the center to activate it for their side. While the Dominator is claimed by one side or another, it glows their color and secures points. The highest point total at the end of 5 minutes wins. All players have 100 health and unlimited respawns.'
WHERE        (Id = '4DC683B8-BEF3-4544-8B31-F7E68A86D803')

UPDATE       GameModes
SET                Description = 'A more advanced version of Last One Standing, Elimination pits two teams against each other to be the last survivor after 8 minutes. All players have 100 health, but only 1 respawn. The last team standing wins, but a tie is possible!'
WHERE        (Id = '960EA82C-F698-4536-989A-A43F0581CDE8')

UPDATE       GameModes
SET                Description = 'Two teams go head to head in this variation of deathmatch. Players get 100 health and only 1 respawn. The goal is to find and eliminate the opposing team. The team with the most players alive at the end of 8 minutes or the last player standing wins. Elimination is played at night time with no indoor lighting making stealth and tact the winning tools of the day.'
WHERE        (Id = '2E1540F7-DBDD-4B2F-BED5-6F85FD015B1C')

UPDATE       GameModes
SET                Description = 'Two groups of spies have just learned of some valuable intelligence hiding in storage and must race to secure it! First team to find the intelligence and return it to their base wins! All players have 100 health and unlimited respawns.'
WHERE        (Id = 'C4827388-E2CC-4ABE-8F82-A6E032F1B423')

UPDATE       GameModes
SET                Description = 'Critical intelligence has been rumored to exist and is believed to be stored in the storage lockers of the tower. Both teams must race against time to secure the backpack full of intelligence and bring it back safely to their base. Players have 100 health and unlimited respawns. If a player is shot while holding the backpack, he or she must drop it. Use team work and brute force to win the day!'
WHERE        (Id = 'CF789377-73AD-4967-B59F-C846945EFC5D')

UPDATE       GameModes
SET                Description = 'Players are split into 2 clans and must battle to secure the supply crates! All players have 100 health and unlimited respawns. The crates are placed in the center of the field and must be returned to your starting base. The first clan to capture four crates or whoever has the most after five minutes is the winner!'
WHERE        (Id = 'B1D5276F-D4B2-4429-B68C-67F98568924C')

UPDATE       GameModes
SET                Description = 'A group of prisoners are planning an escape and the guards need to be prepared to stop them. This escape will happen 1 minute into the mission when the power will be cut, and an alarm will sound. If the prisoners make it to their escape point and shoot the domination tube they will be the winners. If the guards are able to prevent them from escaping they will be the winners. Both the prisoners and the guards will have 100 health and unlimited respawns. This immersive mission, will be challenging and working together will be key to success.'
WHERE        (Id = '80A1D084-2F94-43FA-86D1-98BF23E4E802')

UPDATE       GameModes
SET                Description = 'In this survival game, 2 teams are battling it out for 5 minutes. Suddenly, the Judge appears and must be stopped! All players have 100 health and 1 respawn, but the Judge has 50 total health and increased firepower. Teams must be the remaining survive to win!'
WHERE        (Id = 'FA739A00-D7C9-45F4-9172-D44DFA54A07C')

UPDATE       GameModes
SET                Description = 'Rival gangs are battling over Battlefield Baghdad for survival in this game of elimination, featuring a special twist. After a period of time, the Judge appears to deal justice and restore order! Players on both teams have 100 health and 1 respawn and are out of the game after losing all lives. The Judge comes into the game with 50 health and plenty of firepower with 1 goal: eliminate anyone and anything in his path. Teams must take down the Judge while continuing to fight each other. Whichever team is left standing at the end of the 5 minutes is declared the winner.'
WHERE        (Id = '4FCD8A8D-8DE9-4E88-81A0-F7F400A686A1')

UPDATE       GameModes
SET                Description = 'The juggernaut is a classic assault game. The juggernaut team has 1 player become a juggernaut. The juggernaut and a body guard set up a defense in the market upstairs, where the juggernaut must stay. Both teams begin in the normal starting zones. The juggernaut gets 150 ammo, 500 health, and no respawn, while everyone else gets 100 health and unlimited respawn. The juggernaut team must keep the juggernaut alive for 5 minutes in order to win the game. The attacking team must destroy the juggernaut under 5 minutes to win.'
WHERE        (Id = '73B49353-5771-4310-93E6-812F91A8292A')

UPDATE       GameModes
SET                Description = 'A Juggernaut is on the loose and must be stopped! One team is defending the Juggernaut at all costs while the other must seek out and eliminate him! The Juggernaut has 500 health, no respawns, and a bodyguard. The bodyguard and other players have 100 health and unlimited respawns. The attacking team wins if they find and eliminate the Juggernaut in under 5 minutes. The defenders win if he survives the 5 minutes.'
WHERE        (Id = '863E1909-AB4C-4A6D-9C52-0785086AB49A')

UPDATE       GameModes
SET                Description = 'Last Team Standing is your basic laser combat scenario where teams go head-to-head with a limited amount of lives. The goal is to find and eliminate the opposing team.  The team with the most players alive at the end of the mission wins.'
WHERE        (Id = '6CE2591A-0817-460C-B768-076D086153E7')

UPDATE       GameModes
SET                Description = 'Strategy and teamwork are essential in this variation of Deathmatch. Two teams face off each with a medic for every 5 players. After players are hit the second time, they will be wounded and cannot move. It is up to the team’s medic to respond to the cries and get to the player. Medics will instantly revive players by getting within a few feet of them. Players will be able to respawn at the starting stations after 60 seconds. If a medic gets eliminated, they must get to the starting respawn stations to revive themselves. The team with the most eliminations at the end of 5 minutes is declared the winner.'
WHERE        (Id = '5D6F0CD9-0944-4F90-9557-542016118D7E')

UPDATE       GameModes
SET                Description = 'Battle rages and both sides have critical military intelligence nearby. Each team has a colored backpack in the market that they must defend, while the other team tries to grab it and return it to their base. All players have 100 health and only 1 respawn. Teams cannot move their own backpack after placing it and the team that returns the enemy backpack to their base first wins.'
WHERE        (Id = '7BBC8F48-E8F3-46D5-AEBB-AA2B5BFA578A')

UPDATE       GameModes
SET                Description = 'The Reaper has come to collect his souls. Fight until life exists no more! This modified version of Team Deathmatch pits 2 teams against each other, each with a limited amount of respawns and players having 100 health. When one team is completely eliminated and no respawns remain, they have been defeated! Advanced players would do well to help out the newer players during battle in order to preserve team respawns. Teams will start with a total of 4 respawns for each player (10 players = 40 respawns).'
WHERE        (Id = 'F0134D02-6FB9-4EFF-8804-C87BBA753B6E')

UPDATE       GameModes
SET                Description = 'Recon is needed to emerge victorious! All players have 100 health and unlimited respawns and are divided into 2 teams. Each team has a Dominator in their home base, and there are more out in the battlefield. Players must find and shoot a Dominator out in the field and then return to their base and shoot their own without getting killed to score a point! The team with the most points after 5 minutes wins!'
WHERE        (Id = '2E21D38B-E0D6-4E58-9C15-07B54628A3E4')

UPDATE       GameModes
SET                Description = 'Somewhere on the battlefield is an electronic safe that houses a valuable key. Both teams know the combination and must fight to find the safe, crack the code, and secure their respective key. The key must then be brought to the tower to unlock another safe with an air horn inside. If you are shot carrying the key, you must drop it and return to your base to respawn. Players get 100 health and unlimited respawns.  The team that blows the air horn first wins.'
WHERE        (Id = 'E4C82921-D317-467B-91E7-E8558D8E12B3')

UPDATE       GameModes
SET                Description = 'Sound the alarm! 2 teams face off and must race to shoot the ringing bell as many times as they can before time runs out. The team that shoots the bell the most in 5 minutes wins! Catch is you have to be directly under the bell to score a hit. All players have 100 health and unlimited respawns.'
WHERE        (Id = '4BDD183C-410C-4C95-976D-3C43DC1A9DEF')

UPDATE       GameModes
SET                Description = 'Accuracy counts in this skill-based team deathmatch. There are 2 teams, with each player having 100 health and unlimited respawns. Teams are striving to get the best sniper rating to emerge victorious. Sniper rating is determined by total number of eliminations and accuracy percentage - which means you need to get lots of kills but also be as accurate as possible.'
WHERE        (Id = '7EE6DDCD-7E15-4908-94B6-017FEC179C8A')

UPDATE       GameModes
SET                Description = 'An intense and concentrated tug-of-war game between 2 teams. In the middle of the battlefield lies a recent supply drop of 7 boxes and both teams must battle to secure as many of them as possible. You must fight to grab a box and bring it back to your starting zone. The team that secures 4 boxes before 5 minutes is the winner. All players get 100 health and unlimited respawns. If neither team collects 4 boxes, the team with the most at 5 minutes wins.'
WHERE        (Id = 'FCD32426-F4CC-45E0-AEA1-12E9D9848E69')

UPDATE       GameModes
SET                Description = 'The bad boys are on the loose and hiding out in the city. The heroes must seek them out and end the crime spree! Heroes have 100 health and 2 respawns.  The heroes must find and eliminate all bad boys within 5 minutes. The bad boys have 200 health and no respawns. If any of them survive for 5 minutes, they win to fight another day.'
WHERE        (Id = 'EE559365-E01F-44C3-9EE1-81BC1E15E6A8')

UPDATE       GameModes
SET                Description = 'A SWAT team has been dispatched to clear the neighborhood of a vicious gang. The thugs are hiding out and must survive for 8 minutes. The SWAT team has 100 health and 2 respawns, while the thugs have 200 health and no respawns. Thugs can start in any building with 1 person in each and the SWAT team starts under the tower. They can respawn anywhere on the field and must race against the clock to eliminate the threat.'
WHERE        (Id = '00C13BD5-2FB7-48BD-9086-63691B6A5D5A')

UPDATE       GameModes
SET                Description = 'Deathmatch is your basic laser combat scenario where teams go head-to-head to see who can get the most eliminations. Fight throughout the entire facility and use brute force to win the day. Your team should cover each other at all times and use basic strategy to complete the mission. Each player has 100 health and must return to base to respawn. The mission runs for 5 minutes, with the winner having the most eliminations at the end.'
WHERE        (Id = '499EFD40-CC5A-42A2-83CE-9F94CB9D17C7')

UPDATE       GameModes
SET                Description = 'Time to mix your team up. A small group of players will be chosen to be the terminators while everyone else will play as the resistance. Terminators will have to take on the rest of the players with their extreme power of 1 shot, 1 kill. The terminators also have great strength as it will take 7 hits to kill them. Both teams will have unlimited respawns. Whichever team has the most kills at the end of the 5 minutes will win. Adapting your strategy to work with your new teammates will bring the best chances of coming out on top.'
WHERE        (Id = '9B73A03F-9C1E-4E12-BACA-8BDECC27C693')

UPDATE       GameModes
SET                Description = 'Osama Bin Laden must be found. The Navy Seals have been sent in to find and eliminate him. The terrorist team starts in the poor district and selects one player to protect UBL, who is hiding in the mansion. The Seals start in south embassy and must fight to eliminate the UBL prop and bring him back to the embassy while the terrorist team defends him. All players get 100 health and unlimited respawn. The Seals win if they drag UBL into the embassy within 8 minutes. Terrorists win if they prevent that from happening.'
WHERE        (Id = '9ACB5F54-9F13-4900-8B25-5D62A6E77861')

UPDATE       GameModes
SET                Description = 'Whack-A-Mole is an action-packed game that keeps players guessing! Multiple Dominators are placed around the battlefield and light up one at a time. The 2 teams must race to the currently active Dominator and shoot it for a point. Dominators will light up faster and faster as the game progresses. All players have 100 health and unlimited respawns.'
WHERE        (Id = '7BFC020F-AC22-4596-A671-42276D31D51C')", false);
        }
        
        /// <summary>
        /// Left empty, so migrating below this point keeps the updated descriptions; the previous
        /// text cannot be recovered from this class.
        /// </summary>
        public override void Down()
        {
        }
    }
}
