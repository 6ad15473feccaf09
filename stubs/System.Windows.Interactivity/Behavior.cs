// Stand-in for System.Windows.Interactivity's Behavior<T> (the Blend behaviours library, which no
// registry serves): attaching hands the object to the behaviour and calls OnAttached, detaching
// calls OnDetaching and lets it go.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : Freezable where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
