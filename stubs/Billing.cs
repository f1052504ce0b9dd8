// Stand-in for the billing SDK (a billing service, not rebuilt here): every payment answers
// unpaid and nobody is a special user, unless a test's own call sets answerPaid or specialUser;
// the network state is the machine's unless a test sets haveInternet.
using System;
using System.Net.NetworkInformation;
using UnityEngine;

public class PaymentSDK
{
    public static readonly PaymentSDK getInstance = new PaymentSDK();
    public bool answerPaid;
    public bool specialUser;
    /// <summary>Null: the machine's network state.</summary>
    public bool? haveInternet;

    public bool GetBwc() => specialUser;
    public bool GetIsHaveInternet() => haveInternet ?? NetworkInterface.GetIsNetworkAvailable();
    public void SetInitOperator() => Debug.Log("[billing] operator initialised");

    public void Pay(int chargeId, Action<bool> onResult)
    {
        Debug.Log("[billing] payment asked for chargeId " + chargeId + ": " + (answerPaid ? "paid" : "unpaid"));
        onResult(answerPaid);
    }

    public void Exit()
    {
        Debug.Log("[billing] exit");
        Application.Quit();
    }
}
