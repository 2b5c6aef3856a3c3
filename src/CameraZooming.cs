/*
 * Eases the main camera's orthographic size toward 3 while Zoom is set, or toward 7.45 while
 * Dezoom is set. Start raises DOTween's tween capacity and sets Dezoom after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CameraZooming : MonoBehaviour
{
    [Header("Zooming")]
    public float ZoomDuration = 0.5f;
    float ZoomValue = 3f;
    float DezoomValue = 7.45f;

    Camera cam;
    float TargetZoom;

    [Space]
    public bool Zoom;
    [Space]
    public bool Dezoom;
    void Start()
    {
        DOTween.SetTweensCapacity(1950, 4816);
        cam = Camera.main;
        TargetZoom = cam.orthographicSize;
        StartCoroutine(WaitToZooming());
    }

    void Update()
    {
        Sequence sequence = DOTween.Sequence();
        // If both flags are set, Zoom is checked first and clears Dezoom, so Zoom wins.
        if (Zoom == true)
        {
            Dezoom = false;
            Zooming(ZoomValue, ZoomDuration);
        }
        if (Dezoom == true)
        {
            Zoom = false;
            Zooming(DezoomValue, ZoomDuration);
        }
    }
    private void Zooming(float EndZoomValue,float duration)
    {
        // Each frame closes deltaTime × duration of the remaining gap, about 0.8% at 60 fps with
        // 0.5. This makes ZoomDuration a rate, not a time.
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, EndZoomValue, Time.deltaTime * duration);
    }

    IEnumerator WaitToZooming()
    {
        yield return new WaitForSeconds(1.0f);
        Dezoom = true;
    }


}
