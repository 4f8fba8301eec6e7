/*
 * Freezes game time at start until Return is pressed, then restores normal speed and hides the
 * text and its background image.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class START : MonoBehaviour
{
    public TMP_Text textToRead;
    public Image backgroundImage;
    private bool isReading = true;

    void Start()
    {
        Time.timeScale = 0f;
    }

    void Update()
    {
        if (isReading && Input.GetKeyDown(KeyCode.Return))
        {
            isReading = false;
            Time.timeScale = 1f;

            textToRead.gameObject.SetActive(false);
            backgroundImage.gameObject.SetActive(false);
        }
    }
}
