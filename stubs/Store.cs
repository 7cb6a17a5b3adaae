// Stand-in for the app store, for the two packs sold for real money (gem packs and tower-slot
// packs): no payment can be made here, so every purchase answers unpaid and grants nothing. Only a
// test's own call to SetPaid makes it answer paid.
using System;

public static class Store
{
    static bool s_paid;

    public static void SetPaid(bool paid) => s_paid = paid;

    /// <summary>Asks the store for a product; onPaid runs only when the store answers paid.</summary>
    public static void Purchase(string productId, Action onPaid)
    {
        UnityEngine.Engine.Out.WriteLine("[store] purchase " + productId + ": " + (s_paid ? "paid" : "not paid, nothing granted"));
        if (s_paid) onPaid();
    }
}
