using UnityEngine;

/// <summary>
/// One of the six seats of a team (children of the TeamManager, seats 1-3 row 1, 4-6 row 2).
/// Its hero is parented to it. TeamManager.SetupSeatNum, SetSeat and SetGetSeatManager fill the
/// fields.
/// </summary>
public class SeatManager : MonoBehaviour
{
    public int SeatNum;
    public int Row;
    public bool FightSeat;
    public bool Middle;
    public bool Back;
    public SeatManager HeadSeat;
    public SeatManager MiddleSeat;
    public SeatManager BackSeat;
    public HeroManager MyHero;

    /// <summary>
    /// The seat's hero died. If it was its row's target, the row's next living hero (head, middle,
    /// back) becomes the target, or null when the row is empty; that hero also takes over the
    /// fighting seat, since a fighter out of it does not attack on its own.
    /// </summary>
    public void GetDieMS(HeroManager dead)
    {
        MyHero = null;
        HeroManager next = NextHero();
        GameManager gameManager = dead.GameManager;
        if (dead.CompareTag("Player"))
        {
            if (Row == 1 && gameManager.TargetPlayer1 == dead)
                gameManager.TargetPlayer1 = next;
            if (Row == 2 && gameManager.TargetPlayer2 == dead)
                gameManager.TargetPlayer2 = next;
        }
        else
        {
            if (Row == 1 && gameManager.TargetEnemy1 == dead)
                gameManager.TargetEnemy1 = next;
            if (Row == 2 && gameManager.TargetEnemy2 == dead)
                gameManager.TargetEnemy2 = next;
        }
        if (FightSeat && next != null)
        {
            next.RoleData.SeatManager.FightSeat = true;
        }
    }

    private HeroManager NextHero()
    {
        if (HeadSeat.MyHero != null)
            return HeadSeat.MyHero;
        if (MiddleSeat.MyHero != null)
            return MiddleSeat.MyHero;
        if (BackSeat.MyHero != null)
            return BackSeat.MyHero;
        return null;
    }
}
