/*
 * Drives one ball entry in the ball menu. Select asks the shared BallMenuController to reset the
 * entries, then shows this entry's selected panel. Each physics step restyles the entry from the
 * DataCentre unlock flag for ballID. The selected view shows either a use button or a buy button,
 * and the deselected view tints locked balls and hides the lock icon on unlocked ones.
 */
using UnityEngine;

public class BTBallMenuBallController : MonoBehaviour {

    BallMenuController mainController;

    public int ballID;

    public GameObject SelectedPanel;
    public GameObject DesectedPanel;

    public UISprite BallSprite;
    public UISprite LockSprite;
    public UISprite BGSprite;

    public GameObject UseButton;
    public GameObject BuyButton;

    void OnEnable()
    {
        // The controller is looked up again on each enable, so Select needs a BallMenuController
        // to exist in the scene.
        mainController = FindObjectOfType<BallMenuController>();
    }

	public void Use()
    {
        Debug.Log("Use Ho Gya");
    }

    public void Info()
    {
        Debug.Log("Info Again");
    }

    public void Select()
    {
        // The shared reset runs before this entry's own panels are switched, so this entry ends in
        // the selected state even if the reset touched it.
        mainController.ResetAllBalls();
        DesectedPanel.SetActive(false);
        SelectedPanel.SetActive(true);
    }

    public void Reset()
    {
        DesectedPanel.SetActive(true);
        SelectedPanel.SetActive(false);
    }

    void FixedUpdate()
    {
        // The state is polled every fixed step rather than set on change, so the buttons follow
        // unlocks made anywhere else without a callback.
        if (SelectedPanel.gameObject.activeInHierarchy == true)
        {   
            if (DataCentre.unlockBall[ballID] == true)
            {
                UseButton.SetActive(true);
                BuyButton.SetActive(false);
            }
            else
            {
                UseButton.SetActive(false);
                BuyButton.SetActive(true);
            }
        }

        if (DesectedPanel.gameObject.activeInHierarchy == true)
        {
            if (DataCentre.unlockBall[ballID] == false)
            {
                // Locked balls get a translucent tint on the ball and background, and the lock
                // icon stays visible.
                BallSprite.color = new Color32(255, 255, 255, 215);
                LockSprite.color = new Color32(255, 255, 255, 225);
                BGSprite.color = new Color32(255, 255, 255, 215);
            }
            else
            {
                // Unlocked balls have their lock icon object deactivated here.
                BallSprite.alpha = 255;
                LockSprite.gameObject.SetActive(false);
                BGSprite.alpha = 255;
            }
        }
    }
}
