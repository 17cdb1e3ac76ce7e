/*
 * Replaces the shared Facade instance with this subclass, whose controller maps StartupCommand's
 * name to that command type.
 */
using PureMVC.Core;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MyFacade : Facade
{ 
	public static void Init()
	{
        Facade.m_instance = new MyFacade();
    }	

    protected override void InitializeController()
    {
        base.InitializeController();
        RegisterCommand(StartupCommand.CMD_NAME, typeof(StartupCommand));
    }
}
