using UnityEngine;
using System;

	/// <summary>
	/// 商品
	/// </summary>
	[Serializable]
	public class PayItem {

        /// <summary>
        /// Parameterless constructor kept for serialization; all fields start at default values.
        /// </summary>
        public PayItem()
        {
        }

		/// <summary>
		/// 商品ID.
		/// </summary>
		public int chargeId;

        /// <summary>
        /// 是否月卡
        /// </summary>
        public bool isMonthly;

        /// <summary>
        /// 商品显示名
        /// </summary>
        public string displayName;

		/// <summary>
		/// 商品名称-GP
		/// </summary>
		public string gpName;
		/// <summary>
		/// 商品价格-GP
		/// </summary>
		public float gpPrice;

		/// <summary>
		/// 商品名称-小米
		/// </summary>
		public string miName;
		/// <summary>
		/// 商品价格-小米
		/// </summary>
		public float miPrice;

        /// <summary>
        /// 商品名称iOS
        /// </summary>
        public string iosName;
        /// <summary>
        /// 商品价格-IOS
        /// </summary>
        public float iosPrice;
    }
