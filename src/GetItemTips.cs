/*
 * Reward pop-up that shows the sprite for a reward index and spins its effect, and on OK plays the
 * menu click and slides up before deactivating.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetItemTips : BasePanel
{
    public Sprite[] sprites;
    public Image rewardImg;
    public GameObject effect;
    public MenuScript menuScript;

    public void InitGetItemTips(int index)
    {
        rewardImg.sprite = sprites[index];
    }

    private float speed = 1;

    private void Update()
    {
        // Turns 1 degree per frame about the z axis, so the speed depends on the frame rate.
        effect.transform.Rotate(Vector3.forward);
    }

    public void OnOKBtnClick()
    {
        menuScript.gameObject.GetComponent<AudioSource>().Play();
        BackTop(() => gameObject.SetActive(false));
    }
}
