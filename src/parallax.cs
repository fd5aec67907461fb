/*
 * Follows the lookAt target vertically while blocks.isCamera is set, easing toward a point 2.57
 * above it. One second after following starts, it copies its position to testL, raises
 * blocksStand.cold up to at most 3 and clears the flag.
 */
using UnityEngine;

public class parallax : MonoBehaviour
{
    public GameObject BG;

    public GameObject testL;

    Vector3 startPosition;
    public Transform lookAt;

    bool smooth;
    float smoothSpeed = 0.125f;
    float offset = 5.55f;

    void Start()
    {
        startPosition = BG.transform.position;
    }

    void FixedUpdate()
    {
        if (blocks.isCamera == true)
        {
            if (lookAt.position.y >= -2.57)
            {
                float lookAtY = lookAt.transform.position.y + 2.57f;

                // Each fixed step moves 12.5% of the remaining gap; going from y 0 toward 4, the
                // first step lands on 0.5.
                float smoothedY = Mathf.Lerp(transform.position.y, lookAtY, smoothSpeed);

                transform.position = new Vector3(transform.position.x, smoothedY, -6.5f);

                if (smooth == false)
                {
                    Invoke("upCamera", 1f);
                    smooth = true;
                }
            }
        }
    }

    void upCamera()
    {
        testL.transform.position = transform.position;
        if (blocksStand.cold <= 2)
        {
            blocksStand.cold++;
        }
        
        blocks.isCamera = false;
        smooth = false;
        Debug.Log("offCamera");
    }
}
