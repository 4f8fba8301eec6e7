/*
 * Counts objects entering this trigger, weighted by tag: Pickup adds 1, Pickup1 adds 2 and Pickup2
 * adds 3. Each counted object's collider is disabled so it cannot score again, and build scene 3
 * loads once the count reaches a random target. score and endCounterVal expose the count and the
 * target, and DA reads the target every frame to time its fade and scene change. OnGUI draws the
 * count over the target in the top-right corner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class COOKIE : MonoBehaviour
{

    public int counter;
    public int endCounter;
    public AudioSource cookieSound;

    void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so the target is 8 to 11.
        endCounter = Random.Range(8,12);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Pickup"))
        {
            counter++;
            cookieSound.Play();
            other.gameObject.GetComponent<Collider>().enabled = false;
        }

        if (other.gameObject.CompareTag("Pickup1"))
        {
            cookieSound.Play();
            counter+=2;
            other.gameObject.GetComponent<Collider>().enabled = false;
        }

        if (other.gameObject.CompareTag("Pickup2"))
        {
            cookieSound.Play();
            counter+=3;
            other.gameObject.GetComponent<Collider>().enabled = false;
        }

        // The check uses >=, so a jump past the target still ends the level: with a target of 11,
        // a count of 10 plus a Pickup1 gives 12 and loads the scene.
        if (counter >= endCounter)
        {
            SceneManager.LoadScene(3);
        }
    }
    public int score(){
        return counter;
    }
    public int endCounterVal(){
        return endCounter;
    }


    private void OnGUI()
    {
        // Set user-defined color
        Color textColor = new Color32(194, 114, 173, 255);

        // Customize the text color using GUI.skin
        GUI.skin.label.fontSize = 30;
        GUI.skin.label.normal.textColor = textColor;
        GUI.skin.label.fontStyle = UnityEngine.FontStyle.Bold;

        // Calculate the position of the GUI label.
        float screenWidth = Screen.width;
        float labelWidth = 200;
        float labelHeight = 50;
        // Right-aligns the 200-wide label with a 10-pixel margin, so on a 1920-wide screen it
        // starts at x 1710.
        float labelX = screenWidth - labelWidth-10;
        float labelY = 10;
        
        // Draw the GUI label.
        GUI.Label(new Rect(labelX, labelY, labelWidth, labelHeight), "Cukrčki: " + counter.ToString() + "/" + endCounter.ToString());
    }
}
