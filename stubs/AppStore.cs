// A plain stand-in for the app store's billing, which cannot be reached here: every purchase answers
// unpaid; only a test's own call sets it to answer paid.
using UnityEngine;

public static class AppStore
{
    public static bool answerPaid;

    public static bool Purchase(string productId)
    {
        Debug.Log("AppStore " + productId + (answerPaid ? ": paid" : ": unpaid"));
        return answerPaid;
    }
}
