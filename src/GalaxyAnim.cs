/*
 * Cycles gal's Image through allGalaxy, one sprite every 0.2 seconds, for as long as the object
 * lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GalaxyAnim : MonoBehaviour
{

    public List<Sprite> allGalaxy;
    public GameObject gal;

    // Use this for initialization
    void Start()
    {
        StartCoroutine("Anim");
    }

    IEnumerator Anim()
    {
        for (int i = 0; i < allGalaxy.Count; i++)
        {
            yield return new WaitForSeconds(0.2f);
            gal.GetComponent<Image>().sprite = allGalaxy[i];
            // Setting i to -1 makes the loop increment land on 0, so the cycle never ends; an
            // empty list skips the loop and nothing changes.
            if (i == allGalaxy.Count - 1)
                i = -1;
        }
    }
}
