/// <summary>
/// 数据统计器
/// </summary>
class Analystics
{
}
