// Stand-in for PureMVC's View (PureMVC.Core; the library is not here): mediators and observers.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class View
    {
        private class Observer
        {
            public object Context;
            public Action<INotification> Method;
        }

        private readonly Dictionary<string, IMediator> mediatorMap = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, List<Observer>> observerMap = new Dictionary<string, List<Observer>>();

        public void RegisterObserver(string notificationName, object context, Action<INotification> method)
        {
            List<Observer> observers;
            if (!observerMap.TryGetValue(notificationName, out observers))
            {
                observers = new List<Observer>();
                observerMap[notificationName] = observers;
            }
            observers.Add(new Observer { Context = context, Method = method });
        }

        /// <summary>
        /// Drops every observer for this name whose context matches, where PureMVC's View stops at
        /// the first match and also deletes a list it leaves empty.
        /// </summary>
        public void RemoveObserver(string notificationName, object context)
        {
            List<Observer> observers;
            if (observerMap.TryGetValue(notificationName, out observers))
            {
                observers.RemoveAll(o => o.Context == context);
            }
        }

        /// <summary>
        /// Calls every observer of the name in registration order, synchronously. The list is
        /// copied first, so observers added or removed meanwhile do not change this round.
        /// </summary>
        public void NotifyObservers(INotification notification)
        {
            List<Observer> observers;
            if (observerMap.TryGetValue(notification.Name, out observers))
            {
                foreach (Observer observer in observers.ToArray())
                {
                    observer.Method(notification);
                }
            }
        }

        /// <summary>
        /// A name that is already registered is ignored, so registering again adds no second
        /// observer.
        /// </summary>
        public void RegisterMediator(IMediator mediator)
        {
            if (mediatorMap.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            mediatorMap[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                foreach (string name in interests)
                {
                    RegisterObserver(name, mediator, mediator.HandleNotification);
                }
            }
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            mediatorMap.TryGetValue(mediatorName, out mediator);
            return mediator;
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (!mediatorMap.TryGetValue(mediatorName, out mediator))
            {
                return null;
            }
            // Clears the mediator from every name's list rather than only from its listed
            // interests, as PureMVC does; the outcome differs only if its interests changed after
            // registering.
            foreach (List<Observer> observers in observerMap.Values)
            {
                observers.RemoveAll(o => o.Context == mediator);
            }
            mediatorMap.Remove(mediatorName);
            mediator.OnRemove();
            return mediator;
        }

        public bool HasMediator(string mediatorName)
        {
            return mediatorMap.ContainsKey(mediatorName);
        }
    }
}
