/*
 * After a three-second delay, spawns the prefab at a random x along y 5 roughly every 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcornGeneratorSlow : MonoBehaviour
{
    public GameObject arrowPrefab;
    float delta = 0.0f;
    float span = 0.2f;
    public bool trigger = false;
    void Start()
    {
        StartCoroutine(WaitThreeSeconds());

    }
    private IEnumerator WaitThreeSeconds()
    {
        trigger = false;
        yield return new WaitForSeconds(3.0f);
        trigger = true;


    }
    // Update is called once per frame
    void Update()
    {
        if (trigger)
        {
            delta += Time.deltaTime;
            // Resetting to zero drops any overshoot, so each interval runs slightly longer than
            // span.
            if (delta > span)
            {
                delta = 0.0f;
                GameObject g = Instantiate(arrowPrefab);
                // Spawn x is uniform in [-2.7, 2.7]; y is fixed at 5.
                float px = Random.Range(-2.7f, 2.7f);
                g.transform.position = new Vector3(px, 5, 0);

            }

        }

    }
}
