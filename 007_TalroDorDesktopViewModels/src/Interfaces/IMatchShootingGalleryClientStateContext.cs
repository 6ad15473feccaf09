/*
 * Event source that a MatchShootingGalleryClient subscribes to. Generate supplies the target
 * context the client reads when it is created and on every ResetLevel.
 */
using System;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IMatchShootingGalleryClientStateContext
    {
        bool IsMuted { get; }
        event EventHandler IsMutedChanged;
        event EventHandler ResetLevel;
        event EventHandler<CountDownSecondsEventArg> StartGame;
        event EventHandler StopGame;
        event EventHandler TimmerTick;
        MatchShootingGalleryClientTargetContext Generate();
    }
}
