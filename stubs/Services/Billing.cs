// Stand-in for the Google Play billing service, behind the game's InappBillingManager and
// AndroidstoreManager. Billing is not rebuilt: it lists the products it is asked for and answers
// every purchase "not paid". Only a test's own call (AnswerPaidForTests, visible to the test
// assembly alone) can make it answer "paid".
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

public static class BillingService
{
    static bool s_answerPaid;

    internal static void AnswerPaidForTests(bool paid) { s_answerPaid = paid; }

    /// <summary>Answers with the product list: every product asked for is on sale.</summary>
    public static void RequestProducts(string[] productIds, Action<string[]> onReceived)
    {
        onReceived((string[])productIds.Clone());
    }

    /// <summary>Answers whether the purchase of productId was paid.</summary>
    public static void Purchase(string productId, Action<string, bool> onResult)
    {
        onResult(productId, s_answerPaid);
    }
}
