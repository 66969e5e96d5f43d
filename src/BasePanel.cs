/*
 * Base for UI panels that slide in and out with DOTween by moving their RectTransform's
 * anchoredPosition between the centre and a point just off screen. The four private movers take a
 * direction of 1 or -1, so the eight public From and Back methods share one horizontal and one
 * vertical implementation. OnEnable plays the entrance chosen in OpenAniType each time the panel
 * is activated, and subclasses that override it call base.OnEnable to keep this. Exits are not
 * started here; callers invoke a Back method and deactivate the panel in its completion callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BasePanel : MonoBehaviour {

    public enum OpenAnimationType
    {
        None,
        From_Right,
        From_Left,
        From_Top,
        From_Bottom
    }

    public enum CloseAinmationType
    {
        None,
        Back_Right,
        Back_Left,
        Back_Top,
        Back_Bottom
    }
    /// <summary>
    /// Looks up the first CanvasScaler on every call, so one must exist in the scene; distances use
    /// its design resolution, not device pixels.
    /// </summary>
    private float GetScreenWidth
    {
        get
        {
            return FindObjectOfType<CanvasScaler>().referenceResolution.x;
        }
    }
    private float GetScreenHigh
    {
        get
        {
            return FindObjectOfType<CanvasScaler>().referenceResolution.y;
        }
    }
    /// <summary>
    /// 打开面板的动画
    /// </summary>
    public OpenAnimationType OpenAniType;

    /// <summary>
    /// 面板的Transform
    /// </summary>
    public RectTransform RectTrans;

    /// <summary>
    /// 动画时间
    /// </summary>
    public float aniTime = 0.5f;

    #region 面板的方位
    /// <summary>
    /// 从右边进场
    /// </summary>
    /// <param name="direction">方向</param>
    /// <param name="OnComplateEvent">动画完成回调</param>
    void ComeFromRight(int direction, Action OnComplateEvent = null)
    {
        if (RectTrans == null)
        {
            Debug.LogError("RectTrans==null");
            return;
        }
        // Example: a reference width of 1080 and a panel width of 600 give 1680, so direction 1
        // starts the panel at x = 1680 and slides it to 0, while direction -1 starts it at -1680.
        float distance = GetScreenWidth + RectTrans.sizeDelta.x;
        RectTrans.anchoredPosition = Vector2.zero + Vector2.right * distance * direction;
        // SetUpdate(true) runs the tween on unscaled time, so panels still move while
        // Time.timeScale is 0 during pause.
        RectTrans.DOAnchorPos(Vector2.zero, aniTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(
           () =>
           {
               if (OnComplateEvent != null)
                   OnComplateEvent();
           });
    }

    /// <summary>
    /// Leaves from the current position and ends off screen at the same distance, on the side given
    /// by direction.
    /// </summary>
    void BackToRight(int direction, Action OnComplateEvent = null)
    {
        if (RectTrans == null)
        {
            Debug.LogError("RectTrans==null");
            return;
        }
        float distance = GetScreenWidth + RectTrans.sizeDelta.x;
        RectTrans.DOAnchorPos(Vector2.zero + Vector2.right * distance * direction, aniTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(
          () =>
          {
              if (OnComplateEvent != null)
                  OnComplateEvent();
          });
    }

    void ComeFromTop(int direction, Action OnComplateEvent = null)
    {
        if (RectTrans == null)
        {
            Debug.LogError("RectTrans==null");
            return;
        }
        // Same as the horizontal case but uses height: direction 1 starts above the screen and -1
        // below it.
        float distance = GetScreenHigh + RectTrans.sizeDelta.y;
        RectTrans.anchoredPosition = Vector2.zero + Vector2.up * distance * direction;
        RectTrans.DOAnchorPos(Vector2.zero, aniTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(
           () =>
           {
               if (OnComplateEvent != null)
                   OnComplateEvent();
           });
    }

    void BackToTop(int direction, Action OnComplateEvent = null)
    {
        if (RectTrans == null)
        {
            Debug.LogError("RectTrans==null");
            return;
        }
        float distance = GetScreenHigh + RectTrans.sizeDelta.y;
        RectTrans.DOAnchorPos(Vector2.zero + Vector2.up * distance * direction, aniTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(
          () =>
          {
              if (OnComplateEvent!=null)
                  OnComplateEvent();
          });
    }

    public void FromRight(Action OnComplateEvent = null)
    {
        ComeFromRight(1, OnComplateEvent);
    }

    public void BackRight(Action OnComplateEvent = null)
    {
        BackToRight(1, OnComplateEvent);
    }

    public void FromLeft(Action OnComplateEvent = null)
    {
        ComeFromRight(-1, OnComplateEvent);
    }

    public void BackLeft(Action OnComplateEvent = null)
    {
        BackToRight(-1, OnComplateEvent);
    }

    public void FromBottom(Action OnComplateEvent = null)
    {
        ComeFromTop(-1, OnComplateEvent);
    }

    public void BackBottom(Action OnComplateEvent = null)
    {
        BackToTop(-1, OnComplateEvent);
    }

    public void FromTop(Action OnComplateEvent = null)
    {
        ComeFromTop(1, OnComplateEvent);
    }

    public void BackTop(Action OnComplateEvent = null)
    {
        BackToTop(1, OnComplateEvent);
    }
    #endregion

    /// <summary>
    /// None, and any other unlisted value, leaves the panel where it is.
    /// </summary>
    public virtual void OnEnable()
    {
        switch (OpenAniType)
        {
            case OpenAnimationType.From_Right:
                FromRight();
                break;
            case OpenAnimationType.From_Left:
                FromLeft();
                break;
            case OpenAnimationType.From_Top:
                FromTop();
                break;
            case OpenAnimationType.From_Bottom:
                FromBottom();
                break;
        }
    }
}
