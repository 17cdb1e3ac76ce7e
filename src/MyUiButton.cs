/*
 * A formation-screen button that reads the role's tutorial step on Start and shows the guide
 * object at step 3. GetResMs collects card ids from every enemy wave, then from the player team,
 * keeping duplicates. HasCommit is cleared whenever the component is disabled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MyUiButton : MonoBehaviour 
{
	public GameObject guide;
	public enum ButtonType
	{
		Commit,
		Details,
		ChangeMode,
	}

	public CardItem CurrentCard;
	public int CurrentMode;
	public GameObject CurrentOb;
	public bool HasCommit = false;
	private UiEmbattle _uiEmbattle;
	public UILabel MyLabel;
	public int step;


	public ButtonType MyButtonType;

	void Start()
	{
		step = UIDataManager.Instance.role.RoleInfo.TutorialStep;
		_uiEmbattle = NGUITools.FindInParents<UiEmbattle> (transform.parent);
		switch (step) {
		case 3:
			guide.SetActive(true);
			break;
		}
	}

	List<string> GetResMs()
	{
		List<string> resMs = new List<string>();
		foreach (HeroWaveConfig config in DataSource.CurrentEnemyZhen.Waves)
		{
			// Each wave adds the CardId of every hero in its dictionary, in dictionary order.
			resMs.AddRange(config.Heros.Select(heroInfo => heroInfo.Value.CardId).ToList());
		}
		foreach (BattleConfig cfg in DataSource.CurrentPlyaerTeam)
		{
			string resM = cfg.hero.CardId;
			resMs.Add(resM);
		}
		return resMs;
	}

	void OnDisable()
	{
		HasCommit = false;
	}
}
