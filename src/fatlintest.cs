using UnityEngine;

// Token: 0x02001520 RID: 5408
public class fatlintest : MonoBehaviour
{
	// Token: 0x06006FE1 RID: 28641 RVA: 0x0000BD24 File Offset: 0x00009F24
	private void Start()
	{
	}

	// Token: 0x06006FE2 RID: 28642 RVA: 0x0000BD24 File Offset: 0x00009F24
	private void Update()
	{
	}

	// Token: 0x06006FE3 RID: 28643 RVA: 0x0032B7BC File Offset: 0x003299BC
	[ContextMenu("fight")]
	public void fight()
	{
		// Win is sent only from inside the Fight callback, so it always follows the reply for
		// chapter 30, stage 1.
		Cmds1.Fight(30, 1, delegate(string o)
		{
			WinInfo winInfo = new WinInfo
			{
				Chapter = 30,
				Stage = 1,
				Star = 3
			};
			Cmds1.Win(winInfo, delegate(RewardConfig tt)
			{
			}, null);
		}, null);
	}
}
