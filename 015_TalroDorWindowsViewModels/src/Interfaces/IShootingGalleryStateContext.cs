/*
 * The context that IBaseGameState states act on. It switches to a new state, flickers a team
 * color, shows a picture by name, and supplies civilian and terrorist show times, both fixed and
 * random.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IShootingGalleryStateContext
    {
        int ShowCivilianSeconds { get; }

        int ShowTerroristSeconds { get; }

        void ChangeState(IBaseGameState baseGameState);

        void Flicker(TeamColor teamColor);

        double GetRandomCivilianDuration();

        double GetRandomTerroristDuration();

        void Show(string pictureName);
    }
}
