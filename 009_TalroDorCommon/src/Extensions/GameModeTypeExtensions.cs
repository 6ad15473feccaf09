/*
 * Classifies game mode types into feature component names and decides whether damage between two
 * players counts as friendly. ToFeatureComponent groups the virtual gun modes as BasicFeature and
 * the listed match modes as MatchModeFeature, and throws for any other value. IsFriendlyDamage
 * compares team ids, with Deception excluded.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Extensions
{
    public static class GameModeTypeExtensions
    {
        public static string ToFeatureComponent(this GameModeType gameModeType)
        {
            switch (gameModeType)
            {
                // All five virtual gun shot counts map to the same basic feature.
                case GameModeType.VirtualGun1Shot:
                case GameModeType.VirtualGun2Shot:
                case GameModeType.VirtualGun3Shot:
                case GameModeType.VirtualGun4Shot:
                case GameModeType.VirtualGun5Shot: return "BasicFeature";
                case GameModeType.Elimination:
                case GameModeType.Speed:
                case GameModeType.ZombieMutual:
                case GameModeType.ZombieMonsterHunt:
                case GameModeType.Zombie:
                case GameModeType.Hostage:
                case GameModeType.Race:
                case GameModeType.Hero:
                case GameModeType.Target:
                case GameModeType.Survivor:
                case GameModeType.LastManStanding:
                case GameModeType.ClassicHunting:
                case GameModeType.HeroHostage:
                case GameModeType.Marksman:
                case GameModeType.Power:
                case GameModeType.HalfTimeRevival:
                case GameModeType.Assassins:
                case GameModeType.Rage:
                case GameModeType.HeroBattleArea:
                case GameModeType.Bazooka:
                case GameModeType.ZombieGenocide:
                case GameModeType.MakeItRain:
                case GameModeType.Ghost:
                case GameModeType.LastManStandingGhost:
                case GameModeType.TankRule:
                case GameModeType.Deception:
                case GameModeType.FreezeTag:
                case GameModeType.Bounty:
                case GameModeType.Moneyball:
                case GameModeType.Battle:
                case GameModeType.Dinosaur: return "MatchModeFeature";
                // A GameModeType that appears in neither group throws, so each value must be
                // placed in one of them before it can be converted.
                default: throw new ArgumentOutOfRangeException(nameof(gameModeType), gameModeType, null);
            }
        }

        public static bool IsFriendlyDamage(this GameModeType gameModeType, int player1TeamId, int? player2TeamId)
        {
            // A null player2TeamId never equals the int team id, so the result is false. Example:
            // teams 2 and 2 in Elimination give true, but the same teams in Deception give false.
            return gameModeType != GameModeType.Deception && player1TeamId == player2TeamId;
        }
    }
}
