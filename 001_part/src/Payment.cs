/// <summary>
/// 支付器
/// </summary>
class Payment {
}
