/*
 * Scrolls a material's main texture vertically, adding speed × deltaTime to its y offset each
 * frame.
 */
using UnityEngine;

public class BckGScroll : MonoBehaviour
{
    public Material background;
    [Range(0f, 3f)]
    public float speed = 1;

    Vector2 offset = Vector2.zero;

    void Update()
    {
        offset.y += speed * Time.deltaTime;
        background.SetTextureOffset("_MainTex", offset);
    }
}
