// Stand-in for PureMVC's Notification (PureMVC.Patterns; the library is not here).
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }

        public object Body { get; set; }

        public string Type { get; set; }
    }
}
