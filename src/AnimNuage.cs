/*
 * Drives a cloud Animator. Half a second after Start it sets the "Open" bool, and the public End()
 * sets "Close". The Animator is fetched in Awake so it exists before Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimNuage : MonoBehaviour
{
    private Animator NuageAnim;

    private void Awake()
    {
        NuageAnim = GetComponent<Animator>();
    }

    private void Start()
    {
        StartCoroutine(Lunch());
    }

    private IEnumerator Lunch()
    {
        yield return new WaitForSeconds(0.5f);
        NuageAnim.SetBool("Open", true);
    }

    public void End()
    {
        NuageAnim.SetBool("Close", true);
    }
}
