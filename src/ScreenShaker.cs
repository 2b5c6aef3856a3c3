using UnityEngine;

/// <summary>
/// Sits on the main camera. Shake moves this object around its resting place for the given time,
/// then leaves it exactly at rest; a Shake that comes while one runs starts the time again.
/// </summary>
public class ScreenShaker : MonoBehaviour
{
    [Header("Shake")]
    public float Strength = 0.15f;

    float TimeLeft;
    Vector3 RestPosition;

    public void Shake(float duration)
    {
        // The resting place is taken only when no shake runs, so a new Shake keeps the old one.
        if (TimeLeft <= 0)
        {
            RestPosition = transform.localPosition;
        }
        TimeLeft = duration;
    }

    void Update()
    {
        if (TimeLeft > 0)
        {
            TimeLeft -= Time.deltaTime;
            if (TimeLeft > 0)
            {
                transform.localPosition = RestPosition + new Vector3(Random.Range(-Strength, Strength), Random.Range(-Strength, Strength), 0);
            }
            else
            {
                transform.localPosition = RestPosition;
            }
        }
    }
}
