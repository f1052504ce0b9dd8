/*
 * Reports a share result to callback as a bool, then destroys its game object, which is kept
 * across scene loads until then.
 */
using UnityEngine;
using System;

	/// <summary>
	/// 监听分享结果的返回
	/// </summary>

	internal class OnShareResult : MonoBehaviour
	{
        private void Awake()
        {
            GameObject.DontDestroyOnLoad(this.gameObject);
        }

        internal Action<bool>  callback = null;
        internal void OnResult(string data)
		{   
			int code = 0;
            int.TryParse (data, out code);
            // Only "1" means success; text that fails to parse leaves code at 0, so false is
            // reported.
            if (code == 1)
            {
                callback.Invoke(true);
            }
            else
            {
                callback.Invoke(false);
            }

            DestroyObject (this.gameObject);
		}
	}
