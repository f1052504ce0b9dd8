/// <summary>
/// 支付器
/// </summary>
class Payment {
    internal static Payment self;

    /// <summary>
    /// Asks the billing SDK for the charge; onPaid runs only when it answers paid.
    /// </summary>
    internal void SetBuy(int chargeId, System.Action onPaid)
    {
        PaymentSDK.getInstance.Pay(chargeId, paid =>
        {
            if (paid)
            {
                onPaid();
            }
        });
    }

    internal void ExitGame()
    {
        PaymentSDK.getInstance.Exit();
    }
}
