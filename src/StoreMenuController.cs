/*
 * Runs the store menu. Enabling resets the ball carousel to index 0, empties the stat bars, opens
 * the consumables tab and marks owned non-consumables from DataCentre flags. Disabling closes both
 * tabs and scrolls both lists back to their start. The carousel shows one ball at a time, and
 * LateUpdate fills the speed and jump bars toward that ball's DataCentre stats at a randomly
 * chosen rate. Real-money purchases go through StoreManager and report through the MenuManager
 * popup controller, while BuyCoins trades gems for coins locally.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreMenuController : IMenuController
{
    public GameObject[] MenuBalls;
    /// <summary>
    /// The Open methods set these two in pairs: both off for balls, donuts alone for consumables,
    /// and purchases alone for non-consumables.
    /// </summary>
    public UIToggle purchases, donuts;

    public UISprite speedSlider, jumpSlider;


    public UILabel Price;

    public UILabel ballName;

    public GameObject CurrencyScroller;
    public GameObject OtherIAPScroller;


	public string[] NonConsumableSKU;

    /// <summary>
    /// Each of these stands for one non-consumable. UpdatePurchases disables its button and
    /// switches it to the owned view.
    /// </summary>
    public ToggleActivate NoAds, CoinsX, LiveForever, UnlimitedRevive;

	void OnEnable ()
    {
        // Init runs first, so index is 0 before UpdateStatus reads it.
        Init();
        UpdateStatus();

        GAManager.Instance.LogDesignEvent("Open - Store Menu");
	}

    void OnDisable()
    {
        Reset();
    }

    /// <summary>
    /// This one index selects from MenuBalls and from DataCentre.unlockBall, BallPrice, Balls,
    /// ballSpeed and ballJumpPower, so those arrays share one ordering.
    /// </summary>
    private int index;
    /// <summary>
    /// These are the bar fill rates per second, rerolled on each ball change.
    /// </summary>
    private float speedFillOffSet;
    private float jumpFillOffSet;

    void LateUpdate()
    {
        // At a rate of 0.5 per second, a bar fills from 0 to 0.8 in 1.6 seconds. Bars start from
        // their current value, so switching balls animates from the previous ball's stats.
        speedSlider.fillAmount = Mathf.MoveTowards(speedSlider.fillAmount, DataCentre.ballSpeed[index], speedFillOffSet * Time.deltaTime);
        jumpSlider.fillAmount = Mathf.MoveTowards(jumpSlider.fillAmount, DataCentre.ballJumpPower[index], jumpFillOffSet * Time.deltaTime);
    }

    public void NextBall()
    {
        index++;
        // Going forward wraps around: with 4 balls, index 3 goes to 0.
        index %= MenuBalls.Length;

        UpdateStatus();
    }

    public void PreviuosBall()
    {
        index--;
        // Going back from 0 wraps to the last ball.
        if (index < 0)
            index = MenuBalls.Length - 1;

        UpdateStatus();
    }



    private void UpdateStatus()
    {
        // ActiveIndexBall runs first so the ball is active before GetComponentInChildren searches
        // it, because that call skips inactive objects by default.
        ActiveIndexBall();

        speedFillOffSet = Random.Range(0.3f, 0.7f);
        jumpFillOffSet = Random.Range(0.3f, 0.6f);


        // For an owned ball, the first BoxCollider2D among its children is destroyed, and later
        // visits find null and skip it.
        BoxCollider2D LockBox = MenuBalls[index].GetComponentInChildren<BoxCollider2D>();

        if (DataCentre.unlockBall[index])
        {
            Price.text = "Owned";

            if (LockBox != null)
            {
                Destroy(LockBox);
            }
        }
        else
        {
            // A locked ball shows its price from DataCentre.BallPrice at the same index.
            Price.text = DataCentre.BallPrice[index].ToString();
        }
    }

    private void ActiveIndexBall()
    {
        foreach (GameObject Ball in MenuBalls)
        {
            Ball.SetActive(false);
        }

        MenuBalls[index].SetActive(true);

        // The displayed name comes from DataCentre.Balls at the same index.
        ballName.text = DataCentre.Balls[index];
    }

    private void Reset()
    {
        purchases.value = false;
        donuts.value = false;

        // Each list is moved down 12 while its panel clip offset moves up 12, which keeps the clip
        // window in place. DisableSpring then stops any running spring from moving the lists
        // afterward.
        CurrencyScroller.transform.localPosition = new Vector3(0, -12.0f, 0);
        OtherIAPScroller.transform.localPosition = new Vector3(0, -12.0f, 0);

        CurrencyScroller.GetComponent<UIPanel>().clipOffset   = new Vector3(0, 12.0f, 0);
        OtherIAPScroller.GetComponent<UIPanel>().clipOffset   = new Vector3(0, 12.0f, 0);

        CurrencyScroller.GetComponent<UIScrollView>().DisableSpring();
        OtherIAPScroller.GetComponent<UIScrollView>().DisableSpring();

    }


    private void Init()
    {
        index = 0;

        speedSlider.fillAmount = 0;
        jumpSlider.fillAmount = 0;

        // The rates rolled here are replaced right away, because OnEnable calls UpdateStatus after
        // Init.
        speedFillOffSet = Random.Range(0.1f, 0.7f);
        jumpFillOffSet = Random.Range(0.2f, 0.6f);

        donuts.value = true;

        InitNonConsumables();
    }

    private void InitNonConsumables()
    {
        // Each owned flag in DataCentre is mapped to its SKU string, so ownership restored here
        // goes through the same switch as a fresh purchase.
        if (DataCentre.NoAds)
        {
            UpdatePurchases("googleplay_noads");
        }

        if (DataCentre.LiveForever)
        {
            UpdatePurchases("googleplay_liveforever");
        }

        if (DataCentre.DoubleCoins)
        {
            UpdatePurchases("googleplay_coinsx");
        }

        if (DataCentre.LuckyCharm)
        {
            UpdatePurchases("googleplay_luckycharm");
        }
    }

    public void BuyConsumable(string SKU)
    {
        GAManager.Instance.LogDesignEvent("Try to Buy Consumable Item " + SKU);

        // The result arrives in the callback. Consumables only show a popup here and change no
        // local state.
        Singleton<StoreManager>.Instance.BuyConsumable(SKU, delegate(bool state)
        {
            if (state == true)
            {
                GAManager.Instance.LogDesignEvent("Successfully Buy " + SKU);

                Singleton<MenuManager>.Instance.PopupController.EnablePopup(ThankYouForPurchase);

            }
            else
            {
                Singleton<MenuManager>.Instance.PopupController.EnablePopup(NetworkProblem);
            }

        });
    }

    public void BuyNonConsumable(string SKU)
    {
        GAManager.Instance.LogDesignEvent("Try to Buy NonConsumable Item " + SKU);
        Singleton<StoreManager>.Instance.BuyNonConsumable(SKU, delegate(bool status)
        {
            if (status == true)
            {
                GAManager.Instance.LogDesignEvent("Successfully Buy " + SKU);

                Singleton<MenuManager>.Instance.PopupController.EnablePopup(ThankYouForPurchase);

                // Only a successful non-consumable purchase updates its button, and only when the
                // SKU matches a case in UpdatePurchases.
                UpdatePurchases(SKU);
            }
            else
            {
                Singleton<MenuManager>.Instance.PopupController.EnablePopup(NetworkProblem);
            }
        });

    }

    public void BuyCoins(int price, int addition)
    {
        // A price equal to the balance is allowed. With 50 gems, a price-50 pack leaves 0 gems and
        // adds the coins.
        if (price <= DataCentre.Gems)
        {
            DataCentre.Gems -= price;
            DataCentre.Coins += addition;

            Singleton<MenuManager>.Instance.PopupController.EnablePopup(ThankYouForPurchase);
        }
        else
        {
            Singleton<MenuManager>.Instance.PopupController.EnablePopup(OutOfGemsNonStore);
        }
    }

    public void ConsumeAll()
    {
        
    }

	void SearchInInventoryAndRestore()
	{
	}
	
	void RestorePurchases()
	{
	}

	void UpdatePurchases(string SKU)
	{
		// An unknown SKU matches no case and changes nothing.
		switch (SKU)
		{
		case "googleplay_noads":
                // Disables the item's UIButton component and switches its ToggleActivate to the
                // Activate set.
                NoAds.gameObject.GetComponent<UIButton>().enabled = false;
				NoAds.UpdateData();
			break;
		case "googleplay_coinsx":
				
                CoinsX.gameObject.GetComponent<UIButton>().enabled = false;
				CoinsX.UpdateData();
			break;
		case "googleplay_liveforever":
                LiveForever.gameObject.GetComponent<UIButton>().enabled = false;
				LiveForever.UpdateData();
			break;
		case "googleplay_luckycharm":
				
                UnlimitedRevive.gameObject.GetComponent<UIButton>().enabled = false;
				UnlimitedRevive.UpdateData();
			break;
		}
        
	}

    public void OpenBalls()
    {
        purchases.value = false;
        donuts.value = false;
    }
    public void OpenConsumables()
    {
        donuts.value = true;
        purchases.value = false;
    }
    public void OpenNonconsumables()
    {
        purchases.value = true;
        donuts.value = false;
    }

    public GameObject RestoreSuccessFul;
    /// <summary>
    /// These popup objects are handed to the MenuManager popup controller after purchase attempts.
    /// </summary>
    public GameObject ThankYouForPurchase;
    public GameObject NetworkProblem;
    public GameObject OutOfGemsNonStore;

    static Dictionary<string, int> xd;
}
