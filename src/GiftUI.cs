/*
 * Gift-code panel: OK checks the typed text against one built-in code, grants 100 cash once, and
 * shows a rising, fading tip. Pressing anywhere on the panel slides it down and closes it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GiftUI : BasePanel, IPointerDownHandler
{
    public InputField field;
    public Text tips;

    private bool isTips;
    private Vector3 tipsPos;
    private string dui_huan_ma_1 = "AMNZSJS";
    float time = 2.5f;

    public override void OnEnable()
    {
        base.OnEnable();
        isTips = false;
        // The tip's resting position is captured each time the panel opens, and ShowTips puts it
        // back there after every animation.
        tipsPos = tips.transform.localPosition;
    }

    public void OnOKBtnClick()
    {
        if (isTips) return;
        var str = field.text;
        if (string.IsNullOrEmpty(str))
        {
            // Empty input keeps the panel open and returns before the field is cleared.
            ShowTips("请输入兑换码~", false);
            return;
        }
        // The text must contain the code and, with every occurrence of it removed, parse as an
        // int; the code followed by 123 pays out. A PlayerPrefs key named after the code marks it
        // used, so any later suffix is refused.
        if (str.Contains(dui_huan_ma_1))
        {
            if (PlayerPrefs.HasKey(dui_huan_ma_1)) ShowTips("同种类型的兑换码只能使用一次哦～");
            else
            {
                int result;
                if (int.TryParse(str.Replace(dui_huan_ma_1, string.Empty), out result))
                {
                    PlayerPrefs.SetInt(dui_huan_ma_1, 1);
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 100);
                    ShowTips("兑换成功！！！");
                }
                else ShowTips("兑换码错误!!!");
            }
        }
        else ShowTips("兑换码错误!!!");
        field.text = string.Empty;

    }

    /// <summary>
    /// isTips is set when the tween starts and cleared when it ends, blocking new tips and OK
    /// clicks for 2.5 seconds; with close true, the panel is deactivated when the tip finishes.
    /// </summary>
    private void ShowTips(string tipsContent, bool close = true)
    {
        if (!isTips)
        {
            tips.text = tipsContent;
            tips.color = Color.black;
            tips.DOColor(new Color(1, 1, 1, 0), time);

            tips.transform.DOLocalMoveY(tipsPos.y + 200, time).SetUpdate(true).OnStart(() => isTips = true).OnComplete(() =>
            {
                isTips = false;
                gameObject.SetActive(!close);
                tips.transform.localPosition = tipsPos;
            });
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        BackBottom(() => gameObject.SetActive(false));
    }
}
