/*
 * Through the object pool, destroys bullets that enter this 2D trigger, but only ones fired from
 * ground at ground targets; other bullets pass through.
 */
using UnityEngine;

public class OS_Wall : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("TAG_BULLET") )
        {
            OS_Bullet bullet = other.gameObject.GetComponent<OS_Bullet>();
            if(bullet != null && bullet.fromHeightLevel == OS_LifeMover.HEIGHT_LEVEL.ground && bullet.targetHeightLevel == OS_LifeMover.HEIGHT_LEVEL.ground)
                ObjectPoolController.Destroy(other.gameObject);

        }
    }
}
