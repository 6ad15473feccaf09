/*
 * A plain mutable score band: level, title and its score range.
 */
namespace TalroDor.Web.Common
{
	public class Rank
	{
		public int Level;
		public int MinScore;
		public int MaxScore;
		public string Title;
	}
}
