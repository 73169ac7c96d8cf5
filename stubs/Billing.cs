// Stand-in for the outside billing plug-in (no store is reached): every payment answers unpaid.
using UnityEngine;

public class Billing : MonoBehaviour
{
    public string answer;

    public void StartPayment(string productId, int price)
    {
        answer = productId + " (" + price + "): unpaid";
        Debug.Log("Billing: " + answer);
    }
}
