/*
 * Moves a background sprite vertically by parallaxEffect times the camera's height and shifts
 * startpos one sprite height at a time, so the background can tile without end. For example, with
 * length 10, startpos 0, parallaxEffect 0.5 and camera y 22, temp is 11, which is above 10, so
 * startpos becomes 10.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    private float length, startpos;
    public GameObject cam;
    public float parallaxEffect;

    void Start()
    {
        startpos = transform.position.y;
        length = GetComponent<SpriteRenderer>().bounds.size.y;
    }

    private void FixedUpdate()
    {
        float temp = (cam.transform.position.y * (1 - parallaxEffect));
        float dist = (cam.transform.position.y * parallaxEffect);

        transform.position = new Vector3(transform.position.x, startpos + dist , transform.position.z);

        if (temp > startpos + length)
        {
            startpos += length;
        }
        else if (temp < startpos - length)
        {
            startpos -= length;
        }
    }
}
