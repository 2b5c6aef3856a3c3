/*
 * Counts down from TimeExpect each time the object is enabled, 1.25 times faster than real time,
 * and shows the whole seconds left, truncated.
 */
using UnityEngine;
using UnityEngine.UI;

public class CounterLunch : MonoBehaviour
{
    public float TimeExpect;
    float TimeCount;
    public Text Seconds;
    private void OnEnable()
    {
        TimeCount = TimeExpect;
    }
    void Update()
    {
        if (TimeCount > 0)
        {
            TimeCount -= Time.deltaTime * 1.25f;
        }
        else
        {
            TimeCount = 0f;
        }

        Seconds.text = ((int)TimeCount).ToString();
    }
}
