/*
 * Bindable data for one team option: a name, a numeric Id, a TeamColor, and two color view models
 * named base and active. Players find their team by matching this Id, and their Color comes from
 * the first team whose Id matches, so two teams with the same Id would make the second one
 * unreachable.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestGameTeamViewModel : BaseViewModel<BattleQuestGameTeamViewModel>
    {
        public string Name
        {
            get { return GetValue<string>(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public int Id
        {
            get { return GetValue<int>(c => c.Id); }
            set { SetValue(c => c.Id, value); }
        }
    
        public TeamColor Color
        {
            get { return GetValue<TeamColor>(c => c.Color); }
            set { SetValue(c => c.Color, value); }
        }

        public BattleQuestColorViewModel BaseColor
        {
            get { return GetValue<BattleQuestColorViewModel>(c => c.BaseColor); }
            set { SetValue(c => c.BaseColor, value); }
        }

        public BattleQuestColorViewModel ActiveColor
        {
            get { return GetValue<BattleQuestColorViewModel>(c => c.ActiveColor); }
            set { SetValue(c => c.ActiveColor, value); }
        }
    }
}
