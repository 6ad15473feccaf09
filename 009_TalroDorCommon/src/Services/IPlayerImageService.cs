/*
 * Declares lookups that return a face or body image string for a player name.
 */
namespace TalroDor.Common.Services
{
	public interface IPlayerImageService
	{
		string GetFaceImage(string playerName);
		string GetBodyImage(string playerName);
	}
}
