// Stand-in for the carrier billing SDK (CmBillingAndroid). No payment can be made here: DoBilling
// prints the request and answers "<code>|2" (failed) to the named method of the named object. Only
// a test's own call may set the answer to paid; no command of the player can.
using UnityEngine;

public class CmBillingAndroid
{
    /// <summary>The result code sent back: "2" failed. Tests alone may change it.</summary>
    internal static string answer = "2";

    public static CmBillingAndroid Instance { get; } = new CmBillingAndroid();

    public void InitializeApp()
    {
        Debug.Log("billing: initialize");
    }

    /// <summary>The phone's sound switch, on here.</summary>
    public bool IsMusicEnabled()
    {
        return true;
    }

    public void ExitWithUI()
    {
        Debug.Log("billing: exit");
        Application.Quit();
    }

    public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string receiver, string method)
    {
        Debug.Log("billing: buy " + billingIndex + " -> " + receiver + "." + method);
        GameObject target = GameObject.Find(receiver);
        if (target == null)
        {
            Debug.Log("billing: no object " + receiver + " to answer");
            return;
        }
        target.SendMessage(method, billingIndex + "|" + answer);
    }
}
