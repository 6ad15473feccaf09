/*
 * Reads and saves game modes, with their teams, roles, rules and default show, opening one
 * short-lived database context per call. Reads filter by category and drop the mode whose Id is
 * InfectedId. Saves and team removals lock on the service instance and set _suspendSave so role
 * upserts don't commit on their own. The batch is then committed with SaveChanges. Related rows
 * are deleted explicitly, roles before their team, because the context turns off cascade delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Services;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using ArmoryDevice = TalroDor.Data.ArmoryDevice;
using GameMode = TalroDor.Data.GameMode;
using GameModeTeam = TalroDor.Data.GameModeTeam;
using GameModeTeamRole = TalroDor.Data.GameModeTeamRole;

namespace TalroDor.Data.SQL
{
	public class GameModeService : IGameModeService
	{
		/// <summary>
		/// True while a batched save or removal runs; SaveGameModeTeamRoles checks it to skip its
		/// own SaveChanges.
		/// </summary>
		private bool _suspendSave;

		public IEnumerable<GameMode> GetTacticalNormalGameModes()
		{
			return GetGameModes(GameModeCategory.NormalTacticalGame);
		}

		public IEnumerable<GameMode> GetTacticalCustomGameModes()
		{
			return GetGameModes(GameModeCategory.CustomTacticalGame);
		}

		public IEnumerable<GameMode> GetHighVolumeGameModes()
		{
			return GetGameModes(GameModeCategory.NormalHighVolumeGame);
		}

		public IEnumerable<GameMode> GetDraveZoNormalGameModes()
		{
			return GetGameModes(GameModeCategory.NormalEpicGame);
		}

		public IEnumerable<GameMode> GetDraveZoCustomGameModes()
		{
			return GetGameModes(GameModeCategory.CustomEpicGame);
		}

		/// <summary>
		/// Teams, their roles, rules and the default show are eager-loaded in the same query. With
		/// includeCustom, NormalTacticalGame also pulls CustomTacticalGame. Both queries share one
		/// context, so a mode found twice is the same instance and Distinct keeps one.
		/// </summary>
		public IEnumerable<GameMode> GetGameModes(GameModeCategory category, bool includeCustom = false)
		{
			using (var iceContext = new IceContext())
			{
				var gameModes = iceContext.GameModes.Include("GameModeTeams").Include("GameModeTeams.GameModeTeamRoles")
					.Include("GameModeRules").Include("DefaultShow").Where(x => x.Category == category).ToArray();
				if (includeCustom)
				{
					var customCategory = GetRelatedCustomCategory(category);
					var customGameModes = iceContext.GameModes.Include("GameModeTeams").Include("GameModeTeams.GameModeTeamRoles")
						.Include("GameModeRules").Include("DefaultShow").Where(x => x.Category == customCategory);
					gameModes = gameModes.Concat(customGameModes).Distinct().ToArray();
				}

				var infected = gameModes.FirstOrDefault(x => x.Id == InfectedId);
				return infected == null ? gameModes : gameModes.Except(new[] {infected});
			}
		}

		/// <summary>
		/// Returns false when no stored mode has the given Id. Details, teams and device names are
		/// committed first. Only then, if the stored mode allows editing, teams and roles missing
		/// from the incoming mode are deleted in a second commit.
		/// </summary>
		public bool SaveGameMode(GameMode gameMode, IEnumerable<IArmoryDevice> armoryDevices)
		{
			lock (this)
			{
				using (var iceContext = new IceContext())
				{
					var dbGameMode = iceContext.GameModes.FirstOrDefault(x => x.Id == gameMode.Id);
					_suspendSave = true;
					if (dbGameMode == null) return false;


					dbGameMode.UpdateDetails(gameMode);
					// Roles are upserted only when the incoming mode's CanEdit is set, while the
					// later delete step checks the stored mode's flag instead.
					SaveGameModeTeams(iceContext, gameMode.Id, gameMode.GameModeTeams.ToList(), gameMode.CanEdit);
					SaveMatchSetupConfiguration(iceContext, armoryDevices.ToList());
					iceContext.SaveChanges();

					if (dbGameMode.CanEdit)
					{
						DeleteOldGameModeTeamsAndRoles(iceContext, gameMode.Id, gameMode.GameModeTeams.ToList());
						iceContext.SaveChanges();
					}

					_suspendSave = false;
					return true;
				}
			}
		}

		/// <summary>
		/// Detaches match teams from every Monsters team, then deletes each stored team of the mode
		/// that is not among the non-Monsters teams, together with its roles. Kept teams lose any
		/// roles not listed. Returns true.
		/// </summary>
		public bool RemoveMonsterTeams(GameMode gameMode)
		{
			lock (this)
			{
				using (var iceContext = new IceContext())
				{
					_suspendSave = true;
					RemoveMatchTeamGameModeTeamIds(iceContext,
						gameMode.GameModeTeams.Where(x => x.Name == DisplayResources.Monsters).Select(x => x.Id).ToList());
					DeleteOldGameModeTeamsAndRoles(iceContext, gameMode.Id,
						gameMode.GameModeTeams.Where(x => x.Name != DisplayResources.Monsters).ToList());
					iceContext.SaveChanges();
					_suspendSave = false;
					return true;
				}
			}
		}

		/// <summary>
		/// Copies only PlayerName from the incoming device with the same Id. Unmatched stored
		/// devices stay unchanged, and incoming devices with no stored row are ignored.
		/// </summary>
		private void SaveMatchSetupConfiguration(IceContext iceContext, IList<IArmoryDevice> armoryDevices)
		{
			foreach (var dbArmoryDevice in iceContext.ArmoryDevices)
			{
				var armoryDevice = armoryDevices.FirstOrDefault(r => r.Id == dbArmoryDevice.Id);
				if (armoryDevice != null) dbArmoryDevice.UpdatePlayerName(armoryDevice.PlayerName);
				
			}
		}


		/// <summary>
		/// Upserts each team by Id: a missing team is created with its Id and the owning gameModeId
		/// before UpdateDetails copies the rest.
		/// </summary>
		private void SaveGameModeTeams(IceContext iceContext, Guid gameModeId, IList<GameModeTeam> gameModeTeams,
			bool canEdit)
		{
			foreach (var team in gameModeTeams)
			{
				var dbTeam = iceContext.GameModeTeams.FirstOrDefault(x => x.Id == team.Id);
				if (dbTeam == null)
				{
					dbTeam = new GameModeTeam
					{
						Id = team.Id,
						GameModeId = gameModeId
					};
					iceContext.GameModeTeams.Add(dbTeam);
				}

				dbTeam.UpdateDetails(team);
				if (canEdit) SaveGameModeTeamRoles(iceContext, team.Id, team.GameModeTeamRoles.ToList());
			}
		}

		/// <summary>
		/// Clears GameModeTeamId on match teams pointing at the given teams, so none keeps a
		/// reference to a deleted team, and commits at once.
		/// </summary>
		private void RemoveMatchTeamGameModeTeamIds(IceContext iceContext, IList<Guid> gameModeTeamIdsForDelete)
		{
			foreach (var matchTeam in iceContext.MatchTeams.Where(x => x.GameModeTeamId.HasValue &&
				gameModeTeamIdsForDelete.Contains(x.GameModeTeamId.Value)))
			{
				matchTeam.GameModeTeamId = null;
			}

			iceContext.SaveChanges();
		}

		/// <summary>
		/// Nothing is committed here; the caller saves. Example: stored teams A and B, and the keep
		/// list holds A with role r1, so B and all its roles are removed and A keeps only r1. The
		/// queries are materialized with ToList before any removal.
		/// </summary>
		private void DeleteOldGameModeTeamsAndRoles(IceContext iceContext, Guid gameModeId,
			IList<GameModeTeam> gameModeTeamsToNotDelete)
		{
			var gameModeRolesToNotDelete = gameModeTeamsToNotDelete.SelectMany(x => x.GameModeTeamRoles).ToList();
			foreach (var dbTeam in iceContext.GameModeTeams.Where(x => x.GameModeId == gameModeId)
				.ToList())
			{
				if (gameModeTeamsToNotDelete.All(x => x.Id != dbTeam.Id))
				{
					var gameModeTeamId = dbTeam.Id;
					foreach (var dbRole in iceContext.GameModeTeamRoles.Where(x => x.GameModeTeamId == gameModeTeamId)
						.ToList())
					{
						iceContext.GameModeTeamRoles.Remove(dbRole);
					}

					iceContext.GameModeTeams.Remove(dbTeam);
				}
				else
				{
					DeleteOldGameModeTeamRoles(iceContext, dbTeam.Id, gameModeRolesToNotDelete);
				}
			}
		}

		/// <summary>
		/// Removes the team's stored roles whose Id is absent from the keep list; an empty list
		/// removes them all.
		/// </summary>
		private void DeleteOldGameModeTeamRoles(IceContext iceContext, Guid gameModeTeamId,
			IList<GameModeTeamRole> gameModeTeamRolesToKeep)
		{
			foreach (var dbRole in iceContext.GameModeTeamRoles.Where(x => x.GameModeTeamId == gameModeTeamId)
				.ToList())
			{
				if (gameModeTeamRolesToKeep.All(x => x.Id != dbRole.Id))
					iceContext.GameModeTeamRoles.Remove(dbRole);
			}
		}

		/// <summary>
		/// Prunes stale roles first, then upserts each role by Id, creating missing ones under
		/// gameModeTeamId.
		/// </summary>
		private void SaveGameModeTeamRoles(IceContext iceContext, Guid gameModeTeamId, IList<GameModeTeamRole> gameModeTeamRoles)
		{
			DeleteOldGameModeTeamRoles(iceContext, gameModeTeamId, gameModeTeamRoles);
			foreach (var role in gameModeTeamRoles)
			{
				var dbRole = iceContext.GameModeTeamRoles.FirstOrDefault(x => x.Id == role.Id);
				if (dbRole == null)
				{
					dbRole = new GameModeTeamRole
					{
						Id = role.Id,
						GameModeTeamId = gameModeTeamId
					};
					iceContext.GameModeTeamRoles.Add(dbRole);
				}
				dbRole.UpdateDetails(role);
			}

			if (!_suspendSave)
			{
				iceContext.SaveChanges();
			}
		}

		// This is the Guid from the Server Database for the game mode Infection
		private static readonly Guid InfectedId = new Guid("AFF34329-0ADC-4D12-AC7B-187BA476D368");

		/// <summary>
		/// Maps a normal category to its custom twin. Any other category, such as
		/// NormalHighVolumeGame, maps to itself, so includeCustom just repeats the same query.
		/// </summary>
		private GameModeCategory GetRelatedCustomCategory(GameModeCategory category)
		{
			switch (category)
			{
				case GameModeCategory.NormalEpicGame:
					return GameModeCategory.CustomEpicGame;
				case GameModeCategory.NormalTacticalGame:
					return GameModeCategory.CustomTacticalGame;
				case GameModeCategory.NormalArenaGame:
					return GameModeCategory.CustomArenaGame;
				default:
					return category;
			}
		}
	}
}
