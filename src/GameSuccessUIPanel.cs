/*
 * Success panel that requests a normal ad half a second after it starts.
 */
using DG.Tweening;
using UnityEngine;

public class GameSuccessUIPanel : BasePanel
{
    private void Start()
    {
        MyUnityTools.ins.AddOnTimeCallBackOnce(0.5f, () => Ads.ins.ShowNormal());
    }
}
