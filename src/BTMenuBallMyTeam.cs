/*
 * Each frame sets four sprites to the ball names in team slots 1 to 4 of DataCentre.SelectedBall.
 * The names in DataCentre.Balls are used directly as sprite names, and slot 0 is not shown here.
 */
using UnityEngine;

public class BTMenuBallMyTeam : MonoBehaviour {

    public UISprite Ball1;
    public UISprite Ball2;
    public UISprite Ball3;
    public UISprite Ball4;

    public void Update()
    {
        Ball1.spriteName = DataCentre.Balls[DataCentre.SelectedBall[1]];
        Ball2.spriteName = DataCentre.Balls[DataCentre.SelectedBall[2]];
        Ball3.spriteName = DataCentre.Balls[DataCentre.SelectedBall[3]];
        Ball4.spriteName = DataCentre.Balls[DataCentre.SelectedBall[4]];
    }
}
