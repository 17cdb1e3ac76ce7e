/*
 * A mediator registered as TIPSBOXMEDIATOR that places its UI on the second layer.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;

public class TipsBoxMediator : BaseMediator
{
	public new const string MEDIATORNAME = "TIPSBOXMEDIATOR";

    public TipsBoxView view;

	public TipsBoxMediator()
        : base(MEDIATORNAME)
	{
        _uiLayer = UIManager.Layer.Second;
	}

}
