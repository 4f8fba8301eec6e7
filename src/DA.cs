/*
 * Fades a material's _Exposure from startExposure to endExposure between startTime and endTime,
 * then back again in a window ending five seconds before the scene change. Build scene 2 loads
 * after limit × 14 seconds. The limit is the COOKIE target, found through the object tagged Cookie
 * and re-read every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DA : MonoBehaviour
{
    public Material material;
    public float startExposure;
    public float endExposure = 0.5f;
    public float startTime;
    public float endTime = 5f;
    public int _endCounter;
    public float startTime1 = 80f;
    public float endTime1 = 90f;
    private COOKIE cookie;
    public float scrollSpeed;
    public float tileSizeZ;
    private float _timer;
    public float _limit;

    void Start()
    {
        cookie = GameObject.FindWithTag("Cookie").GetComponent<COOKIE>();
    }

    void Update()
    {
        _endCounter = cookie.endCounterVal();
        _limit = _endCounter ;

        _timer += Time.deltaTime;

        // With a target of 10, the reverse fade runs from 130 to 135 seconds and the scene loads
        // at 140.
        startTime1 = (_limit ) *14f-10f;
        endTime1 = (_limit )*14f-5f;

        if (_timer >= startTime && _timer <= endTime)
        {
            // The ratio runs from 0 to 1 across the window, so with startTime 0 and endTime 5,
            // exposure is halfway at 2.5 seconds.
            float ratio = (_timer - startTime) / (endTime - startTime);
            float currentExposure = Mathf.Lerp(startExposure, endExposure, ratio);
            material.SetFloat("_Exposure", currentExposure);
        }

        if (_timer >= startTime1 && _timer <=endTime1)
        {
            float ratio = (_timer - startTime1) /(endTime1-startTime1);
            float currentExposure = Mathf.Lerp(endExposure,startExposure,ratio);
            material.SetFloat("_Exposure", currentExposure);
        }

        
        if(_timer>= (_limit)*14f){
            SceneManager.LoadScene(2);
             }
    }
}
