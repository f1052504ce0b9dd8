/*
 * Passes a result string to callback, then removes itself when autoDestroy is set; its object
 * persists across scene loads.
 */
using UnityEngine;
using System;

	/// <summary>
	/// 监听字符串结果的返回
	/// </summary>

	internal class OnStringResult : MonoBehaviour
	{
        internal Action<string>  callback = null;
	    internal bool autoDestroy = true;

        private void Awake()
        {
            GameObject.DontDestroyOnLoad(this.gameObject);
        }

        internal void OnResult(string data)
		{   
            callback.Invoke(data);       
 
            if (autoDestroy)
            {
                // Objects whose name contains SDKLinkUI lose only this component and keep living;
                // any other object is destroyed whole.
                if (this.gameObject.name.Contains("SDKLinkUI"))
                {
                    DestroyObject(this);
                }    
                else
                {
                    DestroyObject(this.gameObject);
                }    
            }
		}
	}
