/*
 * Activates FondSombre and CommentJouer only on the first load. The FirstTimeInChest PlayerPrefs
 * key reads 0 until this sets it to 1.
 */
using UnityEngine;

public class FirstTimeInChest : MonoBehaviour
{
    public GameObject FondSombre;
    public GameObject CommentJouer;
    private void Awake()
    {
        if (PlayerPrefs.GetInt("FirstTimeInChest") == 0)
        {
            PlayerPrefs.SetInt("FirstTimeInChest", 1);
            FondSombre.SetActive(true);
            CommentJouer.SetActive(true);
        }
    }
}
