/*
 * Shows ToucheEN on this object's Image when the Langage setting is 0 or unset, and ToucheFR
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangageSprite : MonoBehaviour
{
    public Sprite ToucheEN;
    public Sprite ToucheFR;

    private void Start()
    {
        if (PlayerPrefs.GetInt("Langage") == 0)
        {
            GetComponent<Image>().sprite = ToucheEN;
        }
        else
        {
            GetComponent<Image>().sprite = ToucheFR;

        }
    }
    // Update is called once per frame
    void Update()
    {
        // Repeated every frame so a later language change shows at once.
        if (PlayerPrefs.GetInt("Langage") == 0)
        {
            GetComponent<Image>().sprite = ToucheEN;
        }
        else
        {
            GetComponent<Image>().sprite = ToucheFR;

        }
    }
}
