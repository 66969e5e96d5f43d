using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Persistent timer host that runs repeating or one-shot callbacks as coroutines. Repeating ones
/// are keyed by event id so they can be stopped.
/// </summary>
public class MyUnityTools : MonoBehaviour
{

    private static MyUnityTools Ins;
    public static MyUnityTools ins
    {
        get
        {
            // AddComponent runs Awake at once, which assigns Ins, so the new instance is returned
            // below.
            if (Ins == null)
                new GameObject("MyUnityTools").AddComponent<MyUnityTools>();
            return Ins;
        }
    }
    /// <summary>
    /// 事件字典
    /// </summary>
    private Dictionary<string, Coroutine> timerEventDic = new Dictionary<string, Coroutine>();
    void Awake()
    {
        Ins = this;
        // Kept across scene loads so running timers survive scene changes.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// 添加循环倒计时事件
    /// </summary>
    /// <param name="eventId">事件Id</param>
    /// <param name="time">倒计时时间</param>
    /// <param name="action">回调</param>
    /// <param name="startCallBack">时候直接回调</param>
    public void AddOnTimeCallBackLoop(string eventId, float time, Action action, bool startCallBack = false)
    {
        // A repeated id is refused, so each running loop can be stopped through RemoveOnTimeCallBack.
        if (!timerEventDic.ContainsKey(eventId))
        {
            timerEventDic.Add(eventId, StartCoroutine(OnTimeFinishCallBackLoop(time, action, startCallBack)));
        }
        else
        {
            Debug.LogError("事件Id重复eventId :" + eventId);
        }
    }

    /// <summary>
    /// 移除循环倒计时事件
    /// </summary>
    /// <param name="eventId"></param>
    public void RemoveOnTimeCallBack(string eventId)
    {
        if (timerEventDic.ContainsKey(eventId))
        {
            StopCoroutine(timerEventDic[eventId]);
            timerEventDic.Remove(eventId);
        }
    }

    /// <summary>
    /// 倒计时到 回调 循环
    /// </summary>
    /// <param name="time">秒</param>
    /// <param name="action">回调函数</param>
    /// <returns></returns>
    IEnumerator OnTimeFinishCallBackLoop(float time, Action action, bool startCallBack)
    {
        if (startCallBack && action != null)
        {
            action();
        }
        // Repeats until RemoveOnTimeCallBack stops it or this object is destroyed.
        while (true)
        {
            // With time 2 and startCallBack true, action runs at 0s, 2s, 4s and so on.
            yield return new WaitForSeconds(time);
            if (action != null)
            {
                action();
            }
        }

    }

    /// <summary>
    /// 倒计时到 回调  单次
    /// </summary>
    /// <param name="time">秒</param>
    /// <param name="action">回调函数</param>
    /// <returns></returns>
    public void AddOnTimeCallBackOnce(float time, Action action)
    {
        // One-shot timers are not stored in timerEventDic, so they cannot be cancelled by id.
        StartCoroutine(OnTimeFinishCallBackOnce(time, action));
    }

    /// <summary>
    /// 倒计时到 回调 单次
    /// </summary>
    /// <param name="time">秒</param>
    /// <param name="action">回调函数</param>
    /// <returns></returns>
    IEnumerator OnTimeFinishCallBackOnce(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        if (action != null)
        {
            action();
        }
    }
}
