/*
 * Drives the hero-select panel. showByIndex takes the first FirstGetNewCardConfig, hides the title
 * and raises the detail panel. It loads one card texture per star level into the hero textures and
 * staggers them rightward. OnCloseClick reverses this and calls UITool.selectCharacter.Show().
 * Pressing Enter sends Cmds1.SelectInitCard; SelectHero then stores the returned role and tutorial
 * step and requests talents, and tablentback hides the panel and starts the game scene. HasSelect
 * blocks a second Enter press until the panel is shown again.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginSelectView : BaseView {

    public StringDelegate onClickBtn;
    UILabel heroDetial;
    UILabel heroName;
    GameObject enter;
    GameObject detials;
    GameObject title;
    GameObject close;
    List<GameObject> daoyings;
    List<GameObject> Items;
    List<UISprite> bgList;
    string SelectName;
    private List<UITexture> heros;
    bool HasSelect = false;
    public LoginSelectView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        bgList = new List<UISprite>();
        // One background sprite per hero slot, Hero0 to Hero2.
        for (int i = 0; i < 3; i++)
        {
            bgList.Add(mTrans.Find("Hero/Hero" + i + "/BG" + i).GetComponent<UISprite>());
        }
        close = mTrans.Find("CloseBtn").gameObject;
        // The close button stays hidden until the reveal in showByIndex finishes and onComplete
        // enables it.
        close.SetActive(false);
        title = mTrans.Find("Title").gameObject;
        heroDetial = mTrans.Find("Detial/Label2").GetComponent<UILabel>();
        heroName = mTrans.Find("Detial/Label1").GetComponent<UILabel>();
        detials = mTrans.Find("Detial").gameObject;
        enter = mTrans.Find("Detial/Enter").gameObject;
        Items = new List<GameObject>();
        daoyings = new List<GameObject>();
        // The four item slots share index i with their daoying objects; OnCloseClick, resetvalue
        // and showByIndex index both lists from 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            daoyings.Add(mTrans.Find("DaoYing/daoying" + i).gameObject);
            Items.Add(mTrans.Find("Item/Item" + i).gameObject);
            MouseClickEvent.Get(Items[i]).onClick = OnItemClick;
        }
        heros = new List<UITexture>();
        for (int i = 0; i < 3; i++)
        {

            heros.Add(mTrans.Find("Hero/Hero" + i).gameObject.GetComponent<UITexture>());

        }


    }
    protected override void AddEvent() {

        MouseClickEvent.Get(enter).onClick = OnBtnClick;
        MouseClickEvent.Get(close).onClick = OnCloseClick;
    }
    void OnBtnClick(GameObject source) {
        // Set before the server call, so clicks made during loading send only one SelectInitCard;
        // Show(true) clears it.
        if (HasSelect)
        {
            return;
        }
        HasSelect = true;
        UITool.ShowLoading(true, true);
        StatisticsManager.Instance.role_type = SelectName;
        Cmds1.SelectInitCard(0, SelectHero, null);
        // Saves the chosen hero name locally; SelectHero reads it back for its log line.
        PlayerPrefs.SetString("sourcHero", SelectName);
        StatisticsManager.Instance.AddUser();
        StatisticsManager.Instance.FinishCreate();
        StatisticsManager.Instance.FinishCreateRoleType();
    }


    void OnCloseClick(GameObject ob) {

        // The heroes slide left and the detail panel drops within about 0.6 seconds. The items
        // fade back in after 1.3 seconds and their shadows return after 1.4 seconds.
        for (int i = 0; i < 4; i++)
        {
            Items[i].SetActive(true);
            LeanTween.value(Items[i], resetvalue, 0f, 1f, 0.2f).setDelay(1.3f);
            LeanTween.moveLocalZ(daoyings[i], 0f, 0.1f).setDelay(1.4f);
        }
        LeanTween.moveLocal(Items[0], new Vector3(-447, 40, 0), 0.2f).setDelay(1.3f);
        LeanTween.moveLocal(Items[1], new Vector3(-125, -12, 0), 0.2f).setDelay(1.3f);
        LeanTween.moveLocal(Items[2], new Vector3(237, 40, 0), 0.2f).setDelay(1.3f);
        LeanTween.moveLocal(Items[3], new Vector3(558, -12, 0), 0.2f).setDelay(1.3f);
        LeanTween.moveLocalY(detials.gameObject, -500, 0.5f);
        LeanTween.moveLocalX(heros[2].gameObject, -1100, 0.4f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[1].gameObject, -1100, 0.3f).setDelay(0.2f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[0].gameObject, -1100, 0.2f).setDelay(0.4f).setEase(LeanTweenType.easeInCirc);
        // The collider is disabled as well as the object hidden, and both stay so until onComplete
        // turns them back on.
        close.GetComponent<BoxCollider>().enabled = false;
        title.SetActive(true);
        close.SetActive(false);

        UITool.selectCharacter.Show();
    }
    void resetvalue(float va) {
        for (int i = 0; i < 4; i++)
        {
            Items[i].GetComponent<UITexture>().alpha = va;
        }
    }


    /// <summary>
    /// Runs when SelectInitCard answers. The local guide step becomes 3 at once.
    /// RoleInfo.TutorialStep changes only when SetTutorialStep answers, on whatever role
    /// UIDataManager holds at that time. Talents are then requested for the new role's _id, with
    /// tablentback as the callback.
    /// </summary>
    void SelectHero(Role role)
    {
       
        Cmds1.SetTutorialStep(3, v => {
            UIDataManager.Instance.role.RoleInfo.TutorialStep = v;
        }, null);
        UIDataManager.Instance.localGuideStep = 3;
        UIDataManager.Instance.role = role;
        UITool.ShowLoading(false, true);
        Debug.Log("选择的武将是" + PlayerPrefs.GetString("sourcHero"));
        Debug.Log("新手步骤完成第二步");
        StatisticsManager.Instance.PlayerLogin();
        StatisticsManager.Instance.create_time = UIDataManager.Instance.localTicks.ToString();
        Cmds1.GetTalents(UIDataManager.Instance.role._id, tablentback, null);
    }

    /// <summary>
    /// Last step of the Enter chain; the panel is hidden and the talents attached before the game
    /// scene starts.
    /// </summary>
    void tablentback(List<TalentSimpleConfig> talent)
    {
        Show(false);
        UIDataManager.Instance.role.Talents = talent;
        NewGuildManager.Instance.firstAfterWar = true;

    SceneControl.Instance.GameStartEnter();
    }
    void value(float val)
    {

        for (int i = 0; i < 4; i++)
        {
            Items[i].GetComponent<UITexture>().alpha = val;
        }
    }
    void onComplete()
    {
        close.SetActive(true);
        close.GetComponent<BoxCollider>().enabled = true;
    }
    void OnItemClick(GameObject source) {
    }
    /// <summary>
    /// Each opening also logs three statistics events.
    /// </summary>
    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow)
        {
            HasSelect = false;
        }
        if (isShow)
            {
                StatisticsManager.Instance.FinishRegister();
            StatisticsManager.Instance.EnterUserInterface();
            StatisticsManager.Instance.EnterRoleTypeInterface();
        }
   

    }
    /// <summary>
    /// Only list[0] is used; an empty list throws at the indexer.
    /// </summary>
    public void showByIndex(List<FirstGetNewCardConfig> list)
    {
        for (int i = 0; i < 4; i++)
        {
            LeanTween.moveLocalZ(daoyings[i], 10f, 0.1f);
        }
        title.SetActive(false);
        LeanTween.moveLocalY(detials.gameObject, -277, 1f);
        for (int z = 0; z < 3; z++)
        {
            heros[z].alpha = 0;
        }
        FirstGetNewCardConfig card = list[0];
        SelectName = card.HeroName;
        // Integer division maps qualities to stars: 1–2 give 1, 3–4 give 2, 5–6 give 3. For
        // example, MinQuality 3 and MaxQuality 6 give stars 2 to 3.
        int maxStar = (card.MaxQuality + 1) / 2;
        int minStar = (card.MinQuality + 1) / 2;

        // A quality spread above 3 puts the heroes at x -339, 11 and 361 (spacing 350). Otherwise
        // they go to -241, 241 and 723 (spacing 482).
        float detal = card.MaxQuality - card.MinQuality > 3 ? -339 : -241f;
        float detalhei = card.MaxQuality - card.MinQuality > 3 ? 350f : 482;
        LeanTween.moveLocalX(heros[2].gameObject, detal, 0.4f).setDelay(1).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[1].gameObject, detal, 0.4f).setDelay(1).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[0].gameObject, detal, 0.4f).setDelay(1).setEase(LeanTweenType.easeInCirc);

        // At 1.8 s heroes 1 and 2 move one step and at 2.6 s hero 2 moves again, so the three end
        // on successive positions; the last tween's completion shows the close button.
        LeanTween.moveLocalX(heros[1].gameObject, detal + detalhei, 0.4f).setDelay(1.8f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[2].gameObject, detal + detalhei, 0.4f).setDelay(1.8f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[2].gameObject, detal + detalhei * 2, 0.4f).setDelay(2.6f).setEase(LeanTweenType.easeInCirc).setOnComplete(onComplete);
        heroName.text = card.HeroName;
        heroDetial.text = card.Des;
        // Slot i gets the texture for star minStar + i; slots past the star range keep the alpha 0
        // set above.
        for (int i = 0; i < maxStar - minStar + 1; i++)
        {

            heros[i].alpha = 1;
            // The name joins C, the card id and the star, so CardId 12 and star 2 load Card/C122
            // from Resources.
            string path = "C" + (card.CardId) + (minStar + i);
            Log.Cly(path, string.Empty);
            heros[i].mainTexture = Resources.Load("Card/" + path, typeof(Texture)) as Texture;
        }

    }



}
