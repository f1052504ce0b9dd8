// Stand-in for the billing SDK (a billing service, not rebuilt here): every payment answers
// unpaid and nobody is a special user, unless a test's own call sets answerPaid or specialUser.
using System;
using System.Net.NetworkInformation;
using UnityEngine;

public class PaymentSDK
{
    public static readonly PaymentSDK getInstance = new PaymentSDK();
    public bool answerPaid;
    public bool specialUser;

    public bool GetBwc() => specialUser;
    public bool GetIsHaveInternet() => NetworkInterface.GetIsNetworkAvailable();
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
