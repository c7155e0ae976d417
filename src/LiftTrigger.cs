using UnityEngine;

/// <summary>
/// Moves all of a floor's money into the lift when the trigger touches it.
/// </summary>
public class LiftTrigger : MonoBehaviour
{
    Lift lift;
    // Start is called before the first frame update
    void Start()
    {
        lift = GetComponentInParent<Lift>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Every collider the trigger touches must have a WorkSpace parent.
        var money = collision.GetComponentInParent<WorkSpace>().moneyHere.MoneyOut();
        lift.moneyHere.MoneyIn(money);
    }
}
