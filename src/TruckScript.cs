/*
 * Drives the truck selection screen: it shows one truck at a time from trucks, keeps the player's
 * progress in PlayerPrefs, and lets the player buy a truck, upgrade its speed, accel and brake
 * stats, earn cash through rewarded ads, try a locked truck after an ad, or start a level.
 * truckIndex is the state every handler shares; it indexes trucks and the price and cost arrays,
 * and builds the per-truck keys "Truck"+index for ownership and "Truck"+index+"Speed", "Accel" or
 * "Brake" for stat levels. A handler that changes truckIndex or a saved value must refresh the
 * widgets, either through setLockImage or by setting them directly.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class TruckScript : MonoBehaviour
    {

    /// <summary>
    /// 强化的UI 遮盖
    /// </summary>
    public GameObject QiangHua;
    /// <summary>
    /// Popup that playBtnScript opens instead of starting the level straight away when ads are
    /// available.
    /// </summary>
    public GameObject noBombTips;
    /// <summary>
    /// One GameObject per truck; this class activates the one at truckIndex and deactivates each
    /// one as the selection moves away from it.
    /// </summary>
    public GameObject[] trucks;
        public GameObject noCashDialog;
    public BuyCarDialog buyCarDialog;

    /// <summary>
    /// Index of the truck on show, restored from the saved "Truck" key and kept between 0 and
    /// trucks.Length - 1 by the next and previous handlers.
    /// </summary>
    private int truckIndex;

        public Text accelrationValue;
        public Text speedValue;
        public Text brakeValue;
        public Text cashText;
        public Text priceText;
    public Text buyText;

    /// <summary>
    /// 强化UI按钮 价格
    /// </summary>
    public Text qiangHuaTxt;
    /// <summary>
    /// 强化价格
    /// </summary>
    public Text qiangHuaPriceTxt;
    /// <summary>
    /// 选择强化后跳出的价格对象
    /// </summary>
    public GameObject qianghuaPrice;
        /// <summary>
        /// These images switch between valueSprite[0] for a base stat of 50 and valueSprite[1] for
        /// an upgraded one.
        /// </summary>
        public Image speedValueImg;
        public Image oilValueImg;
        public Image brakeValueImg;
        public Sprite[] valueSprite;
        /// <summary>
        /// Bars whose fillAmount is the stat level divided by 100, so 50 shows half full and 100
        /// full.
        /// </summary>
        public Image speedImg;
        public Image oilImg;
        public Image brakeImg;
        public Image lockImage;

    public Button preBtn;
    public Button nextBtn;

    /// <summary>
    /// Truck prices by index, kept as strings so they can be shown as they are; buyCar turns them
    /// into numbers with int.Parse. Entry 0 is the free starter truck.
    /// </summary>
    private string[] price = new string[3] { "Free", "10000", "20000" };
    /// <summary>
    /// Upgrade cost per truck index for each stat, e.g. truck 1's speed costs 15000. Like price,
    /// these arrays have three entries, for indexes 0 to 2.
    /// </summary>
    private int[] speed = new int[3] { 10000, 15000, 20000 };
    private int[] accel = new int[3] { 12000, 18000, 24000 };
    private int[] brake = new int[3] { 8000, 12000, 20000 };

    /// <summary>
    /// 记录点击了的按钮
    /// </summary>
    int number = -1;

    /// <summary>
    /// Button for a rewarded ad worth 1000 cash, shown only when Ads.ins.HasAds is true.
    /// </summary>
    public GameObject watchAdsForCoins;
    /// <summary>
    /// Trial button, shown only for a locked truck while ads are available; setLockImage and buyCar
    /// keep it in step with the lock state.
    /// </summary>
    public GameObject watchAdsTryUse;

    void Start()
        {

            // Restores the truck chosen before the last level, as saved by StartGame; 0 when
            // nothing has been saved.
            truckIndex = PlayerPrefs.GetInt("Truck", 0);
            trucks[truckIndex].SetActive(true);

            cashText.text = "" + PlayerPrefs.GetInt("Cash",0);

            // Builds the lock, price and stat widgets for the restored truck before the ad buttons
            // below are set.
            setLockImage();

        // Sound is saved as a string; only the exact value "true" gives full volume, and any other
        // value mutes all audio through the global listener volume.
        string isSound = PlayerPrefs.GetString("Sound", "true");
        if (isSound.Equals("true"))
        {
            AudioListener.volume = 1;
        }

        else
        {
            AudioListener.volume = 0;
        }

        SetSelectedBtnState();

        //根据广告系统 设置 界面按钮显示
        watchAdsForCoins.SetActive(Ads.ins.HasAds);
        //有广告 且 当前卡车 没有购买的情况下 显示试用
        watchAdsTryUse.SetActive(Ads.ins.HasAds && PlayerPrefs.GetString("Truck"+truckIndex, "no") != "yes");
        
        // Truck 0 is free, so it never offers a trial, even if the line above showed the button.
        if (truckIndex == 0)
        {
            watchAdsTryUse.SetActive(false);
        }
    }

        private void Update()
        {
            // On Android the back button also arrives as KeyCode.Escape, so it quits as well.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                TJApp.Quit();
            }
        }

        /// <summary>
        /// Rebuilds the lock, price, buy label and stat widgets for the truck at truckIndex from
        /// PlayerPrefs; it runs on start and after every change of truck.
        /// </summary>
        private void setLockImage()
        {
            //车辆解锁情况
            string isPurchased = PlayerPrefs.GetString("Truck" + truckIndex, "no");
            // Stat levels are saved as strings. This class writes only "100", so with the "50"
            // default each level is 50 (base) or 100 (upgraded).
            int speedVal = int.Parse(PlayerPrefs.GetString("Truck" + truckIndex + "Speed", "50"));
            int accelVal = int.Parse(PlayerPrefs.GetString("Truck" + truckIndex + "Accel", "50"));
            int brakeVal = int.Parse(PlayerPrefs.GetString("Truck" + truckIndex + "Brake", "50"));

            // Truck 0 counts as owned whether or not its flag was ever saved.
            if (isPurchased.Equals("yes") || truckIndex == 0)
            {
                lockImage.gameObject.SetActive(false);
                priceText.gameObject.transform.parent.gameObject.SetActive(false);
                watchAdsTryUse.SetActive(false); //解锁则不显示 试用按钮

                if (truckIndex == 0)
                {
                    buyText.text = "免费";
                }
                else
                {
                    buyText.text = "已购买";
                }
            }

            else
            {
                lockImage.gameObject.SetActive(true);
                buyText.text = "购买车辆";

                priceText.gameObject.transform.parent.gameObject.SetActive(true);
                watchAdsTryUse.SetActive(Ads.ins.HasAds); //未解锁 根据广告标志显示 试玩按钮

                // Shows the raw price string, e.g. "20000" for truck 2.
                priceText.text = "" + price[truckIndex];
            }

            // Any level other than 50 picks the upgraded sprite.
            speedValueImg.sprite = valueSprite[speedVal == 50 ? 0 : 1];
            oilValueImg.sprite = valueSprite[accelVal == 50 ? 0 : 1];
            brakeValueImg.sprite = valueSprite[brakeVal == 50 ? 0 : 1];

            // E.g. a saved "100" gives fillAmount 1, and the default "50" gives 0.5.
            speedImg.fillAmount = speedVal / 100f;
            oilImg.fillAmount = accelVal / 100f;
            brakeImg.fillAmount = brakeVal / 100f;
        }

        //改变加速，抓地能力和刹车力
        private void setTruckDetail(string option)
        {

            // Buys the single upgrade step from 50 to 100 for one stat of the current truck.
            // option must be "Speed", "Accel" or "Brake", because it both picks the branch and
            // ends the PlayerPrefs key; any other string only plays the click.
            GetComponent<AudioSource>().Play();

            string purchase = PlayerPrefs.GetString("Truck" + truckIndex, "no");

            // Locked trucks cannot be upgraded; the call then does nothing beyond the sound.
            if (purchase.Equals("yes") || truckIndex == 0)
            {
                int Cash = PlayerPrefs.GetInt("Cash", 0);

                if (option.Equals("Speed"))
                {
                    // An already maxed stat is skipped without a message, so each stat is bought
                    // at most once per truck.
                    if (!PlayerPrefs.GetString("Truck" + truckIndex + option, "50").Equals("100"))
                    {
                        // E.g. with 20000 cash, truck 1's speed upgrade costs 15000 and leaves
                        // 5000, which is saved and shown.
                        if (Cash >= speed[truckIndex])
                        {
                            PlayerPrefs.SetString("Truck" + truckIndex + option, "100");

                            Cash -= speed[truckIndex];
                            PlayerPrefs.SetInt("Cash", Cash);
                            speedValueImg.sprite = valueSprite[1];
                            speedImg.fillAmount = 1;
                            cashText.text = "" + Cash;
                            Ads.ins.Event("update_car","升级车A");
                        }

                        else
                        {
                            // Not enough cash: nothing is saved and the shortage dialog opens,
                            // from which WatchAdsForCoins can be reached.
                            noCashDialog.SetActive(true);
                        }
                    }
                    


                }
                else if (option.Equals("Accel"))
                {
                    // Same steps as Speed with the accel costs; this stat is drawn on the oil
                    // images.
                    if (!PlayerPrefs.GetString("Truck" + truckIndex + option, "50").Equals("100"))
                    {
                        if (Cash >= accel[truckIndex])
                        {
                            PlayerPrefs.SetString("Truck" + truckIndex + option, "100");

                            Cash -= accel[truckIndex];
                            PlayerPrefs.SetInt("Cash", Cash);
                            oilValueImg.sprite = valueSprite[1];
                            oilImg.fillAmount = 1;
                            cashText.text = "" + Cash;
                            Ads.ins.Event("update_car", "升级车B");
                    }

                        else
                        {
                            noCashDialog.SetActive(true);
                        }
                    }
                    


                }
                else if (option.Equals("Brake"))
                {
                    // Same steps again with the brake costs.
                    if (!PlayerPrefs.GetString("Truck" + truckIndex + option, "50").Equals("100"))
                    {
                        if (Cash >= brake[truckIndex])
                        {
                            PlayerPrefs.SetString("Truck" + truckIndex + option, "100");

                            Cash -= brake[truckIndex];
                            PlayerPrefs.SetInt("Cash", Cash);
                            brakeValueImg.sprite = valueSprite[1];
                            brakeImg.fillAmount = 1;
                            cashText.text = "" + Cash;
                            Ads.ins.Event("update_car", "升级车C");
                    }

                        else
                        {
                            noCashDialog.SetActive(true);
                        }
                    }
                   
                }
                


            }
        }


        public void nextBtnScript()
        {

            // Shows the next truck, stopping at the last index; the button states are refreshed
            // either way.
            GetComponent<AudioSource>().Play();

            if (truckIndex < trucks.Length - 1)
            {

                // resetPosition hides the truck at the old index, so it must run before truckIndex
                // changes.
                resetPosition();
                truckIndex++;

                GameObject truck = trucks[truckIndex];
                // Turns physics back on for the truck about to be shown.
                truck.GetComponent<Rigidbody>().isKinematic = false;
                truck.SetActive(true);

                setLockImage();
            }

            SetSelectedBtnState();
    }

        //上一个按扭点击事件
        public void preBtnScript()
    {

            GetComponent<AudioSource>().Play();

            // Mirror of nextBtnScript, stopping at index 0.
            if (truckIndex > 0)
            {

                resetPosition();
                truckIndex--;

                GameObject truck = trucks[truckIndex];
                truck.GetComponent<Rigidbody>().isKinematic = false;
                truck.SetActive(true);

                setLockImage();
            }

            SetSelectedBtnState();
    }

        //启动按扭点击事件
        public void playBtnScript()
    {

            // Starts a level with the current truck if it is owned, is truck 0, or the saved
            // TryUseOnce value is nonzero, which OnTryUseClick writes after a rewarded ad.
            GetComponent<AudioSource>().Play();

            //判断车辆是否解锁
            string isPurchased = PlayerPrefs.GetString("Truck" + truckIndex, "no");
            if (isPurchased.Equals("yes") || truckIndex == 0 || PlayerPrefs.GetInt("TryUseOnce", 0) != 0)
            {
                // On the "vivo" channel the choice waits for TJCfg's data, and the popup also
                // needs TJCfg.adOpen; elsewhere Ads.ins.HasAds alone decides between the popup and
                // starting at once.
                if(TJApp.channel == "vivo")
                {
                    //等待配置数据后再判断
                    TJCfg.WaitForData(() =>
                    {
                        if(Ads.ins.HasAds && TJCfg.adOpen)
                        {
                            noBombTips.SetActive(true);
                        }
                        else
                        {
                            StartGame();
                        }
                    });
                }
                else
                {
                    if (Ads.ins.HasAds)
                    {
                        noBombTips.SetActive(true);
                    }
                    else
                    {
                        StartGame();
                    }
                }


                // Sent at once on every allowed start, even while the vivo branch is still waiting
                // for its callback.
                Ads.ins.Event("game_start","点击开始游戏");
            }

            else
            {
                TJSDKBase.Instance.ShowToast("该车辆暂未解锁");
            }

    }

    //看广告 不吃雷播放关卡
    public void StartGameWithAds()
    {
        // The flag is set and the level loaded only when ShowReward invokes this callback.
        Ads.ins.ShowReward(() =>
        {
            PlayerPrefs.SetInt("StartGameWithoutBomb", 1);
            Ads.ins.Event("destorybomb_ad","观看广告关闭地雷");
            StartGame();
        });
    }
    //吃雷播放关卡
    public void StartGameWithoutAds()
    {
        StartGame();
    }

    void StartGame()
    {
        // Loads build index 2. SceneManager.LoadScene finishes on the next frame, so the truck
        // index saved after the call is still stored before the new scene starts; Start reads that
        // key when this screen opens again.
        SceneManager.LoadScene(2);

        //赋值当前用户使用的车辆
        PlayerPrefs.SetInt("Truck", truckIndex);

    }

    /// <summary>
    /// 设置当前选择按钮上下的可用性
    /// </summary>
    void SetSelectedBtnState()
    {
        // Hides the previous button on the first truck and the next button on index 2, so it
        // assumes three trucks, like the price and cost arrays.
        preBtn.gameObject.SetActive(truckIndex!=0);
        nextBtn.gameObject.SetActive(truckIndex!=2);
    }
   


        //重置卡车到初始位置
        private void resetPosition()
    {

        // Only deactivates the truck at the current index; callers change truckIndex afterwards.
        GameObject truck = trucks[truckIndex];
        truck.SetActive(false);
    }

    public void buyCarScript()
        {

            string purchase = PlayerPrefs.GetString("Truck"+truckIndex, "no");

            // The buy dialog opens only for a truck not yet bought and not truck 0, and it
            // receives that truck's price string.
            if (purchase.Equals("no") && truckIndex != 0)
            {

                buyCarDialog.gameObject.SetActive(true);
                buyCarDialog.InitBuyCarDialog(price[truckIndex]);
            }
            // The click sound plays even when no dialog opens.
            GetComponent<AudioSource>().Play();
    }

        public void okBtnScript()
        {
            GetComponent<AudioSource>().Play();
        // The dialog closes whatever buyCar did; on a shortage buyCar has already opened
        // noCashDialog.
        buyCar();
        buyCarDialog.gameObject.SetActive(false);

    }
        //关闭 购买卡车弹窗
        public void OnCloseBuyCarDialog()
        {
            GetComponent<AudioSource>().Play();
        buyCarDialog.gameObject.SetActive(false);
    }
        //看广告 获得金币
        public void WatchAdsForCoins()
        {
            GetComponent<AudioSource>().Play();
            //点击看视频 奖励 1000 金币
            Ads.ins.ShowReward(() =>
            {
                Ads.ins.Event("gold_ad","看广告获得金币");
                // Adds 1000 cash, e.g. 2500 becomes 3500.
                int startValue = PlayerPrefs.GetInt("Cash", 0);
                int endValue = startValue + 1000;
                //做数字滚动
                DOTween.To(() =>
                {
                    // The getter always returns the captured startValue, so the tween counts the
                    // text up from the old total to the new one over 1.5 s; SetUpdate(true) runs
                    // it on unscaled time, so it still moves while Time.timeScale is 0.
                    return startValue;
                }, x =>
                {
                    cashText.text = x.ToString();
                }, endValue, 1.5f).SetUpdate(true).OnComplete(() =>
                {
                    // Writes the exact end value once the tween has finished.
                    cashText.text = endValue.ToString();
                });
                // The new total is saved at once, before the count-up ends.
                PlayerPrefs.SetInt("Cash", endValue);
                noCashDialog.SetActive(false);
            });

        }
        //关闭 金币不足弹窗
        public void cancelBtnScript()
        {

        GetComponent<AudioSource>().Play();
        noCashDialog.SetActive(false);
    }
    /// <summary>
    /// 购买跑车
    /// </summary>
        private void buyCar()
        {

        // Buys the current truck with saved cash: on success it marks "Truck"+index as "yes",
        // deducts the parsed price and sets the same widgets as setLockImage's unlocked branch;
        // otherwise it opens noCashDialog.
        GetComponent<AudioSource>().Play();
        string purchase = PlayerPrefs.GetString("Truck" + truckIndex, "no");

        // The check passes when the flag is "no" or when the truck is not truck 0.
        if (purchase.Equals("no") || truckIndex != 0)
        {

            int Cash = PlayerPrefs.GetInt("Cash", 0);

            // Prices are parsed from the price strings, e.g. truck 2 costs 20000.
            if (Cash >= int.Parse(price[truckIndex]))
            {
                PlayerPrefs.SetString("Truck" + truckIndex, "yes");

                Cash -= int.Parse(price[truckIndex]);
                PlayerPrefs.SetInt("Cash", Cash);
                cashText.text = "" + Cash;
                        
                lockImage.gameObject.SetActive(false);
                priceText.gameObject.transform.parent.gameObject.SetActive(false);
                watchAdsTryUse.SetActive(false); //购买成功之后去掉

                //卡车状态改变
                buyText.text = "已购买";

                Ads.ins.Event("buy_car", "买车"+truckIndex);
            }
            else
            {
                noCashDialog.SetActive(true);
            }
        }
    }
        //speed 强化事件
    public void speedBtnClick()
    {
        // The three stat buttons buy at once, without the confirmation overlay that ShowQiangHuaUI
        // opens.
        setTruckDetail("Speed");
    }
        //accel 强化事件
        public void accelBtnClick()
        {
        setTruckDetail("Accel");
    }
        //brake 强化事件
        public void brakeBtnClick()
        {
        setTruckDetail("Brake");
    }
        /// <summary>
        /// 强化按钮 启动遮盖
        /// </summary>
        /// <param name="index"></param>
        public void ShowQiangHuaUI(int index)
        {
        // Opens the upgrade overlay for stat 0 (speed), 1 (accel) or 2 (brake) and keeps that
        // index in number, so OnQiangHuaOkClick buys the same stat in the same 0 to 2 order.
        GetComponent<AudioSource>().Play();
        // Locked trucks get a toast and no overlay, and number keeps its old value.
        if (PlayerPrefs.GetString("Truck" + truckIndex, "no") == "no" && truckIndex != 0)
        {
            TJSDKBase.Instance.ShowToast("该车辆暂未解锁,不能强化");
            return;
        }
        QiangHua.SetActive(true);
        number = index;
        switch (index)
        {
            case 0:

                if (!PlayerPrefs.GetString("Truck" + truckIndex + "Speed", "50").Equals("100"))
                {
                    qianghuaPrice.SetActive(true);
                    // Shows the cost the OK button would charge, e.g. 10000 for truck 0's speed.
                    qiangHuaPriceTxt.text = speed[truckIndex].ToString();
                }
                else
                {
                    qiangHuaTxt.gameObject.SetActive(true);
                    qiangHuaTxt.text = "强化已经达到最大值！";
                    // The stat is maxed, so number becomes -1 and the OK click only closes the
                    // overlay.
                    number = -1;
                }
                break;
            case 1:

                if (!PlayerPrefs.GetString("Truck" + truckIndex + "Accel", "50").Equals("100"))
                {
                    qianghuaPrice.SetActive(true);
                    qiangHuaPriceTxt.text = accel[truckIndex].ToString();
                }
                else
                {
                    qiangHuaTxt.gameObject.SetActive(true);
                    qiangHuaTxt.text = "强化已经达到最大值！";
                    number = -1;
                }
                break;
            case 2:
                if (!PlayerPrefs.GetString("Truck" + truckIndex + "Brake", "50").Equals("100"))
                {
                    qianghuaPrice.SetActive(true);
                    qiangHuaPriceTxt.text = brake[truckIndex].ToString();
                }
                else
                {
                    qiangHuaTxt.gameObject.SetActive(true);
                    qiangHuaTxt.text = "强化已经达到最大值！";
                    number = -1;
                }
                break;
            default:
                break;

        }

    }
    /// <summary>
    /// 强化 UI 点击了OKBTN 后
    /// </summary>
        public void OnQiangHuaOkClick()
        {
        switch (number)
        {
            case 0:
                setTruckDetail("Speed");
                break;
            case 1:
                setTruckDetail("Accel");
                break;
            case 2:
                setTruckDetail("Brake");
                break;
            default:
                QiangHua.SetActive(false);
                break;
        }

        // The overlay closes in every case, while qianghuaPrice and qiangHuaTxt stay active; in
        // this class only OnDisable hides them.
        QiangHua.SetActive(false);
    }
    /// <summary>
    /// 返回Menu的按钮
    /// </summary>
    private bool isReturn;
        public void OnHomeBtnClick()
        {
        // Only the first click loads the menu scene; later clicks before the load completes on the
        // next frame only play the sound.
        if (!isReturn)
        {

            SceneManager.LoadScene(0);
            isReturn = true;
        }

        GetComponent<AudioSource>().Play();
    }

        public void menuBtnScript()
        {

            // Unlike OnHomeBtnClick, this has no guard against repeated clicks.
            SceneManager.LoadScene(0);
            GetComponent<AudioSource>().Play();

    }

    private void OnDisable()
    {
        // These checks use Unity's null comparison, which also treats destroyed objects as null,
        // as they can be during scene teardown.
        if (qianghuaPrice != null)
        {
            qianghuaPrice.SetActive(false);
        }
        if (qiangHuaTxt != null)
        {
            qiangHuaTxt.gameObject.SetActive(false);
        }
    }

    private static Action ws;
    /// <summary>
    /// 观看广告 获得试玩 Free
    /// </summary>
    public void OnTryUseClick()
    {
        // After a rewarded ad, saves the current truck index as TryUseOnce and loads the
        // "LevelSelection" scene. playBtnScript treats any nonzero value as permission to play, so
        // index 0 would not count; Start hides the trial button for truck 0.
        GetComponent<AudioSource>().Play();
        Ads.ins.ShowReward(() => {
            Ads.ins.Event("usecar_ad","观看广告试用卡车");
            PlayerPrefs.SetInt("TryUseOnce", truckIndex);
            SceneManager.LoadScene("LevelSelection");
        });

    }
}
