/*
 * Each time the object starts or is re-enabled, it may mirror itself horizontally at random and
 * may give all child LinearSquareMotion components one shared random speed.
 */
using UnityEngine;

public class CircleSquareMotion : MonoBehaviour {
    public bool canFlip = false;
    public bool staticSpeed = true;
    public float maxSpeed;
    public float MinSpeed;
    // Use this for initialization
    void Start () {
        CheckProperties();
    }

    private void OnEnable()
    {
        CheckProperties();
    }

    void CheckProperties()
    {
        if(canFlip == true)
        {
            // The integer overload excludes the max, so rand is 0 or 1, each about half the time.
            int rand = Random.Range(0, 2);
            if (rand == 0)
            {
                transform.localScale = new Vector2(-1, 1);
            }
            else
            {
                transform.localScale = new Vector2(1, 1);
            }
        }
        if(staticSpeed == false)
        {
            // The speed is drawn once, so with MinSpeed 2 and maxSpeed 5 every child gets the same
            // value, for example 3.7.
            float randomSpeed = Random.Range(MinSpeed, maxSpeed);
            LinearSquareMotion[] motion = transform.GetComponentsInChildren<LinearSquareMotion>();
            foreach(LinearSquareMotion m in motion)
            {
                m.speed = randomSpeed;
            }
        }
    }

}
