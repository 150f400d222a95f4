/*
 * Ball shop menu. It logs each opening, resets every ball entry when closed, and unlocks a ball in
 * DataCentre by paying coins or gems. When the balance is too low it opens the matching
 * out-of-currency popup instead.
 */
using UnityEngine;

public class BallMenuController : IMenuController {

    public BTBallMenuBallController[] balls;
    public IMenuController StoreMenu;
    public IMenuController FreeGemsMenu;
    public GameObject OutOfCoinsWithStore ;
    public GameObject OutOfGems ;

    #region MonoBehaviour Events
    void OnEnable()
    {
        Singleton<GAManager>.Instance.LogDesignEvent("Open - Balls Menu");
    }

    void OnDisable()
    {
        ResetAllBalls();
    }
    #endregion MonoBehaviour Events

    #region Public Methods
    /// <summary>
    /// Show/hide helpers for UI buttons that toggle panels such as the popups.
    /// </summary>
    public void CloseGameObject (GameObject obj)
    {
        obj.SetActive(false);
    }

    public void OpenGameObject(GameObject obj)
    {
        obj.SetActive(true);
    }

    public void ResetAllBalls()
    {
        for(int i = 0; i < balls.Length; i ++)
        {
            balls[i].Reset();
        }
    }

    /// <summary>
    /// A balance equal to the price is enough: with 100 coins and a price of 100 the ball unlocks
    /// and Coins becomes 0. BallID indexes both DataCentre.Balls, whose entry is logged, and
    /// unlockBall.
    /// </summary>
    public void BuyBallCoins(int price, int BallID)
    {
        if(DataCentre.Coins>=price)
        {
            Singleton<GAManager>.Instance.LogDesignEvent("Buy Ball " + DataCentre.Balls[BallID]);
            DataCentre.unlockBall[BallID] = true;
            DataCentre.Coins -= price;
        } else
        {
                Singleton<MenuManager>.Instance.PopupController.EnablePopup(OutOfCoinsWithStore);   
        }
    }

    /// <summary>
    /// Same as BuyBallCoins but charges gems and shows the OutOfGems popup when short.
    /// </summary>
    public void BuyBallGems(int price, int BallID)
    {
        if (DataCentre.Gems >= price)
        {
            Singleton<GAManager>.Instance.LogDesignEvent("Buy Ball " + DataCentre.Balls[BallID]);
            DataCentre.unlockBall[BallID] = true;
            DataCentre.Gems -= price;
            
        }
        else
        {
            Singleton<MenuManager>.Instance.PopupController.EnablePopup(OutOfGems);

        }
    }
    #endregion Public Methods
}
