// Stand-in for PureMVC's SimpleCommand (PureMVC.Patterns; the library is not here).
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
