// Stand-in for PureMVC's interfaces (PureMVC.Interfaces; the library is not here).
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; set; }
        string Type { get; set; }
    }

    public interface IMediator
    {
        string MediatorName { get; }
        object ViewComponent { get; set; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }

    public interface ICommand
    {
        void Execute(INotification notification);
    }
}
