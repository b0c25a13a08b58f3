/*
 * Small helpers for the player. They run a callback only when the network is reachable, log
 * through Debug.Log, cache one WaitForSeconds per duration and activate a transform's object. They
 * also load an image on UIRoot's coroutine and hand back the texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Galrinex.VrPlayer.Internal
{
    public static class Utils
    {
        /// <summary>
        /// 网络可用时回调，否则只记录日志
        /// </summary>
        public static void CheckNetState(Action onReachable)
        {
            // When the network is unreachable the callback is skipped and only a log line records
            // it, so callers get no other signal.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                LogUtil.Log("网络不可用");
                return;
            }
            onReachable();
        }
    }

    public static class LogUtil
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }

    public static class Yielders
    {
        /// <summary>
        /// Keyed by the exact float, so 0.5f and 0.50001f get separate entries, and the cache is
        /// never trimmed.
        /// </summary>
        static readonly Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

        /// <summary>
        /// 每个时长共用一个WaitForSeconds
        /// </summary>
        public static WaitForSeconds GetWaitForSeconds(float seconds)
        {
            WaitForSeconds wait;
            if (!waits.TryGetValue(seconds, out wait))
            {
                wait = new WaitForSeconds(seconds);
                waits[seconds] = wait;
            }
            return wait;
        }
    }

    public static class TransformExtension
    {
        public static void ActiveObj(this Transform tra, bool active)
        {
            tra.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Loads images from the network.
    /// </summary>
    public class NetworkManager
    {
        public static readonly NetworkManager Instance = new NetworkManager();

        /// <summary>
        /// 在UIRoot的协程中加载图片，完成后回调
        /// </summary>
        public void Request(string url, Action<Texture2D> onRespond)
        {
            // Needs UIRoot.Instance, which UIRoot's Awake sets, so a UIRoot must exist before any
            // request.
            UIRoot.Instance.StartCoroutine(Load(url, onRespond));
        }

        IEnumerator Load(string url, Action<Texture2D> onRespond)
        {
            WWW wwwData = new WWW(url);
            // The callback runs once, after the WWW has completed.
            yield return wwwData;
            onRespond(wwwData.texture);
        }
    }
}
