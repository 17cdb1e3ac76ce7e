// Stand-in for PureMVC's Facade (PureMVC.Patterns; the library is not here).
using System;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade
    {
        /// <summary>
        /// Set by a subclass (MyFacade.Init) before the first Instance read; otherwise Instance
        /// makes a plain Facade.
        /// </summary>
        protected static Facade m_instance;

        protected View view;

        protected Controller controller;

        protected Facade()
        {
            view = new View();
            InitializeController();
        }

        public static Facade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new Facade();
                }
                return m_instance;
            }
        }

        protected virtual void InitializeController()
        {
            controller = new Controller(view);
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            controller.RegisterCommand(notificationName, commandType);
        }

        public void RemoveCommand(string notificationName)
        {
            controller.RemoveCommand(notificationName);
        }

        public bool HasCommand(string notificationName)
        {
            return controller.HasCommand(notificationName);
        }

        public void RegisterMediator(IMediator mediator)
        {
            view.RegisterMediator(mediator);
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            return view.RemoveMediator(mediatorName);
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            return view.RetrieveMediator(mediatorName);
        }

        public bool HasMediator(string mediatorName)
        {
            return view.HasMediator(mediatorName);
        }

        /// <summary>
        /// Notifies the observers of the name (mediators and the registered command) at once, in
        /// registration order.
        /// </summary>
        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            view.NotifyObservers(new Notification(notificationName, body, type));
        }
    }
}
