// Stand-in for the billing plugin (in-app purchases). There is no store here: every purchase answers "not paid",
// and the prices are fixed display strings.
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    public enum PurchaseSkus { freecoins, coins1000, coins5000, coins12000 }
    public enum PurchaseStatus { success, validated, failed }

    static readonly string[] s_Prices = { "FREE", "$0.99", "$3.99", "$7.99" };    // indexed by PurchaseSkus

    public static PurchaseManager Instance { get; private set; }

    void Awake() { Instance = this; }

    public string GetPrice(PurchaseSkus i_Sku) { return s_Prices[(int)i_Sku]; }

    public void PurchaseProduct(PurchaseSkus i_Sku, Callback<PurchaseStatus> i_OnDone)
    {
        Debug.Log("Purchase: " + i_Sku + " " + GetPrice(i_Sku) + " (not paid)");
        i_OnDone(PurchaseStatus.failed);
    }
}
