// Stand-in for PureMVC's Mediator (PureMVC.Patterns; the library is not here).
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Mediator : Notifier, IMediator
    {
        protected string m_mediatorName;

        /// <summary>
        /// Takes the default name "Mediator".
        /// </summary>
        public Mediator()
            : this("Mediator", null)
        {
        }

        public Mediator(string mediatorName, object viewComponent)
        {
            m_mediatorName = mediatorName;
            ViewComponent = viewComponent;
        }

        public virtual string MediatorName
        {
            get { return m_mediatorName; }
        }

        public virtual object ViewComponent { get; set; }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
