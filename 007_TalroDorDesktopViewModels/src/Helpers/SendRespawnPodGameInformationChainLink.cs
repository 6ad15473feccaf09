/*
 * A chain link that sends a respawn pod configuration command carrying the current match session
 * id, repeated through SendRepeated(50, 6). It always reports success, so the loader moves on to
 * the next link.
 */
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class SendRespawnPodGameInformationChainLink : BaseChainLink
    {
        private readonly IBaseExecutorContext _executorContext;

        public SendRespawnPodGameInformationChainLink(IBaseExecutorContext executorContext)
        {
            _executorContext = executorContext;
        }

        protected override bool DoExecute()
        {
            var command = new ServerRespawnPodConfig(_executorContext.GetMatchSessionId());
            command.SendRepeated(50, 6);
            return true;
        }
    }
}
