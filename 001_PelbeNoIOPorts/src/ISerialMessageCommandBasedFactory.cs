/*
 * A message factory that can also send commands itself.
 */
namespace PelbeNo.IO.Ports
{
	public interface ISerialMessageCommandBasedFactory : ISerialMessageFactory
	{
		SendCommandCompletedArgs SendCommand(ISerialCommand command);
	}
}
