/*
 * Pairs a fixed entity with a change-notifying IsSelected flag, so lists can bind selection state
 * per item without changing the entity; selection defaults to false.
 */
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{


    public class SelectableItem<TEntity> : BaseViewModel<SelectableItem<TEntity>>
    {
        public SelectableItem(TEntity entity, bool isSelected = false)
        {
            Entity = entity;
            IsSelected = isSelected;
        }

        public TEntity Entity { get; }

        public bool IsSelected
        {
            get => GetValue(c => c.IsSelected);
            set => SetValue(c => c.IsSelected, value);
        }
    }
}
