/// <summary>
/// 日志上传器
/// </summary>
class __LogSender
{

}
