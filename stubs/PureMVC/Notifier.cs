// Stand-in for PureMVC's Notifier (PureMVC.Patterns; the library is not here): base of Mediator and SimpleCommand.
namespace PureMVC.Patterns
{
    public class Notifier
    {
        /// <summary>
        /// Typed as the class, so inside a mediator or command both Facade.Instance (the static
        /// member) and Facade.RegisterMediator(...) (this instance) compile. It is read on each
        /// use, so it is the facade that MyFacade.Init installed.
        /// </summary>
        protected Facade Facade
        {
            get { return Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.SendNotification(notificationName, body, type);
        }
    }
}
