/*
 * Scrolls the background material's main texture sideways by speed units per second, frame-rate
 * independent.
 */
using UnityEngine;

public class SidewayScroll : MonoBehaviour {

    [Range(0, 3)]
    public float speed = 1f;
    private Vector2 offset = Vector2.zero;
    public Material background;

    void Update () {
        offset.x += speed * Time.deltaTime;
        background.SetTextureOffset ("_MainTex", offset);
    }
}
