/*
 * Shows and frees the mouse cursor two seconds after start, while DisableCursor hides and locks it
 * again whenever it is called.
 */
using System.Collections;
using UnityEngine;

public class CursorEnable : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(WaitReactiveCursor());
    }

    IEnumerator WaitReactiveCursor()
    {
        yield return new WaitForSeconds(2f);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void DisableCursor()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
}
