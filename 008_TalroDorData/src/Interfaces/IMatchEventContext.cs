/*
 * Declares what a match event can do to an entity keyed by a Guid: damage, kill, heal, respawn,
 * shoot, start and stop.
 */
using System;

namespace TalroDor.Data.Interfaces
{
	public interface IMatchEventContext
	{
		void ForceDamage(Guid id, short amount, bool wasKilled);
		void ForceKill(Guid id);
		void Heal(Guid id, short amount);
		void Kill(MatchEventKilled matchEventKilled);
		void Respawn(Guid id);
		void Shot(MatchEventShot matchEventShot);
		void Start(Guid id);
		void Stop(Guid id);
	}
}
