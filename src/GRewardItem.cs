using UnityEngine;
using JALDELIXControl;

	/// <summary>
	/// 奖励物品
	/// </summary>

	public class GRewardItem 
	{
        /// <summary>
        /// item-id
        /// </summary>
        public int itemId;
        /// <summary>
        /// 数量
        /// </summary>
        public int count;
        /// <summary>
        /// 种类
        /// </summary>
        public int typeId;
        /// <summary>
        /// 类型名字
        /// </summary>
        public GRewardType type;
    }
