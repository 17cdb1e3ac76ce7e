/*
 * Drops a treasure box into the scene and plays its opening. When the box is clicked or opened
 * automatically, the reward sprite flies to a target position and the open counter advances. GoAni
 * must run first because it shows the box and registers the click. SetItem fills in the reward
 * display before opening. Clear resets the flags and collider so the box can be used again.
 */
using UnityEngine;
using System.Collections;

public class Treasure : MonoBehaviour
{
    public SkeletonAnimation SkeletonAnimation;
    public GameObject TreasureBox, Stuff;
    public Transform DropTarget;
    public UISprite Sprite;
    public GameObject Suipian, Lingshi;
    public UILabel NumLabel;
    public Color[] MyColors;
    public HeroConfig MyHeroConfig;
    public AnimationCurve AnimationCurve1, AnimationCurve2;
    public PlotManagerCom PlotManagerCom;
    //掉落位置
    public Vector3 TreasurePos;
    //宝箱信息读取完毕 开始动画
    public bool BOpen, BSet;
    public void GoAni(Vector3 pos)
    {
        // Random.Range with ints excludes the maximum, so the sideways offset is -10 to 9; the box
        // also starts 2 units higher and 1 unit nearer on z before falling to DropTarget's height.
        int xoft = Random.Range(-10, 10);
        this.transform.position = new Vector3(pos.x + xoft, pos.y + 2, pos.z + -1);
        TreasureBox.SetActive(true);
        SkeletonAnimation.state.SetAnimation(0, "A", true);
        LeanTween.moveY(gameObject, DropTarget.position.y, 0.5f).setEase(AnimationCurve2);
        UIEventListener.Get(TreasureBox).onClick = ClickTreasure;

    }
    void ClickTreasure(GameObject obj)
    {
        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
        {
            TreasureBox.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(OpenTreasure());
        }
        else
        {
            // Clear re-enables the collider, so it runs before the collider is disabled. Outside
            // INFINITI mode it also zeroes the open counter, so this opening counts as 1.
            Clear();
            TreasureBox.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(OpenTreasure());
        }
    }
    IEnumerator OpenTreasure()
    {
        TreasurePos = PlotManagerCom.TreasurePos.position;
        BOpen = true;
        SkeletonAnimation.skeleton.SetSlotsToSetupPose();
        SkeletonAnimation.state.SetAnimation(0, "B", false);
        // Timeline: the reward appears at 0.5s, rises for 0.5s, then flies for 0.3s and arrives at
        // about 1.3s. It is hidden at 0.5+0.2+1 = 1.7s.
        yield return new WaitForSeconds(0.5f);
        Stuff.SetActive(true);
        Stuff.transform.position = gameObject.transform.position;
        LeanTween.moveLocalY(Stuff, 150f, 0.5f).setOnComplete(()=>{
            LeanTween.move(Stuff, TreasurePos, 0.3f).setOnComplete(()=>{
                // Clears the shared wait flag only after the reward reaches its target.
                DataSource.BWaitToOpenTreasure=false;
            });
        });

        DataSource.OpenTreasureNum++;
        PlotManagerCom.SetTreasure(DataSource.OpenTreasureNum);
        yield return new WaitForSeconds(0.2f);
        SkeletonAnimation.skeleton.SetSlotsToSetupPose();
        SkeletonAnimation.state.SetAnimation(0, "A", true);
        TreasureBox.SetActive(false);
        yield return new WaitForSeconds(1f);
        Stuff.SetActive(false);
        Clear();
    }
    public void SetItem(string sprname, bool showSui, bool showLing, int num = 1, int colorvalue = 0)
    {
        // colorvalue indexes MyColors, so it must be within the array's bounds; the defaults are
        // one item and the first colour.
        Stuff.GetComponent<UISprite>().color = MyColors[colorvalue];
        Sprite.spriteName = sprname;
        Suipian.SetActive(showSui);
        Lingshi.SetActive(showLing);
        NumLabel.text = num.ToString();
    }
    public void Clear()
    {
        Suipian.SetActive(false);
        Lingshi.SetActive(false);
        BSet = false;
        BOpen = false;
        if (GameManager.GAMEMODE != GameManager.GameMODE.INFINITI)
            DataSource.OpenTreasureNum = 0;
        TreasureBox.GetComponent<BoxCollider>().enabled = true;
    }
    public void AutoOpen()
    {
        // Unlike a click, this path skips the game-mode check and Clear, so the open counter is
        // not reset first.
        TreasureBox.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(OpenTreasure());
    }
}
