/*
 * Runs a rotating carousel of role cards. Start records each card's local position and scale as
 * slots, and moveIndexs maps card i to the slot it now occupies. Slot 0 is tinted white and all
 * other slots gray. Swipes, or taps on the cards in slots 1 and 2, shift every card by one slot
 * and tween it there; canMove blocks further swipes until a tween completes. Tapping the slot-0
 * card requests the first-card list, sends it as a SHOWSELECT notification and hides MainGo.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewSelectCharacter : MonoBehaviour
{
    public List<GameObject> roles;
    private List<Vector3> localPositions;
    private List<Vector3> localScales;
    private List<int> moveIndexs;
    public GameObject MainGo;
    private int moveIndex;
    public Transform MyCamera;
    public float moveTime = 0.2f;
    private bool canMove = true;
    private bool canDrag = true;
    private bool isDrag;
    // Use this for initialization
    void Start()
    {
        localPositions = new List<Vector3>();
        localScales = new List<Vector3>();
        moveIndexs = new List<int>();
        for (int i = 0; i < roles.Count; i++)
        {
            localPositions.Add(roles[i].transform.localPosition);
            localScales.Add(roles[i].transform.localScale);
            moveIndexs.Add(i);
        }

        // Cards 1 and 2 start gray, so card 0, in slot 0, starts highlighted; roles needs at least
        // three entries here.
        LeanTween.color(roles[1], Color.gray, 0.1f);
        LeanTween.color(roles[2], Color.gray, 0.1f);
    }

    void Awake()
    {
        canMove = true;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (canMove == true)
            {
                Ray ray = MyCamera.camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo))
                {
                    if (!hitInfo.collider.name.Contains("Card"))
                    {
                        return;
                    }
                    // IndexOf finds which card was hit, and moveIndexs turns that into its current
                    // slot, so the switch acts on slots, not cards.
                    int trueIndex = roles.IndexOf(hitInfo.collider.gameObject);
                    trueIndex = moveIndexs[trueIndex];
                    switch (trueIndex)
                    {
                        // The list arrives later in the request callback, while Close hides MainGo
                        // right away.
                        case 0:
                            Cmds1.GetFirstGetNewCardList(list => PureMVC.Patterns.Facade.Instance.SendNotification("SHOWSELECT", list));
                            Close();
                            break;
                        // MoveRight moves every card down one slot, so the tapped slot-1 card
                        // reaches slot 0. With three cards, MoveLeft moves the slot-2 card up and
                        // it wraps to slot 0.
                        case 1:
                            MoveRight();
                            break;
                        case 2:
                            MoveLeft();
                            break;
                    }

                }


            }

        }
    }

    //监听手势
    void OnDisable()
    {
        EasyTouch.On_Swipe -= OnSwipeEnd;
        EasyTouch.On_SwipeStart -= OnDragStart;
        EasyTouch.On_SwipeEnd -= OnDragEnd;
    }

    void OnEnable()
    {
        EasyTouch.On_Swipe += OnSwipeEnd;
        EasyTouch.On_SwipeStart += OnDragStart;
        EasyTouch.On_SwipeEnd += OnDragEnd;
    }
    void OnDragStart(Gesture gesture)
    {
        isDrag = true;
    }
    void OnDragEnd(Gesture gesture)
    {
        isDrag = false;
        canDrag = true;
    }


    /// <summary>
    /// Runs on each swipe update. If a move starts during a drag, canDrag turns false, and only
    /// OnDragEnd resets it, so one drag moves the cards at most one step. A zero horizontal delta
    /// moves nothing and restores canMove.
    /// </summary>
    void OnSwipeEnd(Gesture gesture)
    {

        if (!canDrag)
        {
            return;
        }
        if (canMove == false)
        {
            return;
        }
        canMove = false;
        if (gesture.deltaPosition.x < 0)
        {
            MoveLeft();
        }
        else if (gesture.deltaPosition.x > 0)
        {
            MoveRight();
        }
        else
        {
            canMove = true;
        }

        if (isDrag)
        {
            canDrag = false;
        }
    }
    /// <summary>
    /// Each slot goes up by one and wraps past the last slot to 0; with three cards, slots 0,1,2
    /// become 1,2,0.
    /// </summary>
    void MoveLeft()
    {
        for (int i = 0; i < moveIndexs.Count; i++)
        {
            moveIndexs[i]++;
            if (moveIndexs[i] > roles.Count - 1)
            {
                moveIndexs[i] = 0;
            }
        }
        startMove();
    }
    /// <summary>
    /// Each slot goes down by one and wraps below 0 to the last slot; with three cards, 0,1,2
    /// become 2,0,1.
    /// </summary>
    void MoveRight()
    {
        for (int i = 0; i < moveIndexs.Count; i++)
        {
            moveIndexs[i]--;
            if (moveIndexs[i] < 0)
            {
                moveIndexs[i] = roles.Count - 1;
            }
        }
        startMove();
    }

    void startMove()
    {
        int len = roles.Count;
        for (int i = 0; i < len; i++)
        {
            // Every card's position tween calls onComplete, so canMove turns true as soon as one
            // of them finishes.
            LeanTween.moveLocal(roles[i], localPositions[moveIndexs[i]], moveTime).setOnComplete(onComplete).setEase(LeanTweenType.easeInCirc);
            LeanTween.scale(roles[i], localScales[moveIndexs[i]], moveTime).setEase(LeanTweenType.easeInCirc);
      
            // The card arriving in slot 0 fades to white and every other card to gray.
            Color color = moveIndexs[i] == 0 ? Color.white : Color.gray;
            LeanTween.color(roles[i], color, moveTime);
        }
    }

    void onComplete()
    {
        canMove = true;
    }


    public void Close()
    {
        MainGo.SetActive(false);
    }

    /// <summary>
    /// Resets canMove so taps and swipes work again after reopening.
    /// </summary>
    public void Show()
    {
        canMove = true;
        MainGo.SetActive(true);
    }






}
