/*
 * Opens Url with the platform's default handler when Open is called.
 */
using UnityEngine;

public class URLOpen : MonoBehaviour
{
    public string Url;

    public void Open()
    {
        Application.OpenURL(Url);
    }
}
