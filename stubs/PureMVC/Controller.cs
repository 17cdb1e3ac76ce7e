// Stand-in for PureMVC's Controller (PureMVC.Core; the library is not here): name -> command type.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class Controller
    {
        private readonly View view;
        private readonly Dictionary<string, Type> commandMap = new Dictionary<string, Type>();

        /// <summary>
        /// This stub is handed the View that gets its command observers, while PureMVC's Controller
        /// is not built with a view and looks its View up itself.
        /// </summary>
        public Controller(View view)
        {
            this.view = view;
        }

        /// <summary>
        /// Runs a new instance of the command registered for the name, synchronously.
        /// </summary>
        public void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (commandMap.TryGetValue(notification.Name, out commandType))
            {
                ((ICommand)Activator.CreateInstance(commandType)).Execute(notification);
            }
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (!commandMap.ContainsKey(notificationName))
            {
                view.RegisterObserver(notificationName, this, ExecuteCommand);
            }
            commandMap[notificationName] = commandType;
        }

        public bool HasCommand(string notificationName)
        {
            return commandMap.ContainsKey(notificationName);
        }

        public void RemoveCommand(string notificationName)
        {
            if (commandMap.Remove(notificationName))
            {
                view.RemoveObserver(notificationName, this);
            }
        }
    }
}
