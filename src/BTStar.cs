/*
 * When a collider with a ball tag enters, spawns the particle effect, removes the box collider so
 * the star cannot be collected twice, and destroys the star a tenth of a second later.
 */
using UnityEngine;

public class BTStar : MonoBehaviour
{




    public GameObject particleEffect;

    void OnTriggerEnter2D(Collider2D col)
    {

        foreach (string ballName in DataCentre.Balls)
        {
            if (col.gameObject.tag.Equals(ballName))
            {
                CollectStar();
            }
        }

    }


    void CollectStar()
    {
        Instantiate(particleEffect, transform.position, Quaternion.identity);
        Destroy(GetComponent<BoxCollider2D>());
        Destroy(gameObject, 0.1f);

    }
}
