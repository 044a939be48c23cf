/*
 * Pops up a speech bubble showing a random line from a text asset, after a random delay and with a
 * sound. It grows in with an overshoot and shrinks away after a pause. The shared tweetsArray
 * holds the indices already shown and is cleared once every line has been used.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class DialogSanic : MonoBehaviour
{	

	public TextAsset tweetsTxt;
    private string[] frases;
    public Text frase;

    public AudioClip popTweet;

    public AnimationCurve myCurve;


	void Start ()
    {
        // Trimming removes the carriage returns and spaces that the newline split leaves behind.
        frases = tweetsTxt.text.Split('\n');

        for (int i=0; i<frases.Length;i++)
        {
            frases[i] = frases[i].Trim();
        }


        frase.text = frases[Random.Range(0, frases.Length)]; Debug.Log(frases.Length);

        // The bubble starts at zero scale, so it stays hidden until the grow tween runs.
        transform.localScale = new Vector3(0, 0, 0);

        showTweet();
    }

	void Update () {
	    // The G key starts a popup without checking the "rev" setting.
	    if(Input.GetKeyUp(KeyCode.G))
        {
            StartCoroutine("showTweetCoroutine");
        }
	}


    public void showTweet()
    {
        // GetInt returns 0 for a missing key, so the popup also shows when "rev" was never set.
        if (PlayerPrefs.GetInt("rev") == 0)
        {
            StartCoroutine("showTweetCoroutine");
        }
    }




    public IEnumerator showTweetCoroutine()
    {
        // The integer Random.Range excludes 5, so the delay is 0, 3, 6, 9 or 12 seconds.
        int seconds = Random.Range(0, 5);

        yield return new WaitForSeconds(seconds*3);

        int i = 0;

        AudioController.SoundVolume = 1;
        AudioController.PlaySound(popTweet);

        int ind = Random.Range(0, frases.Length);

        // When the list holds as many indices as there are lines, it is emptied so the cycle
        // starts over.
        if(tweetsController.Instance.tweetsArray.Count == frases.Length)
        {
            tweetsController.Instance.tweetsArray.Clear();
        }


        if (tweetsController.Instance.tweetsArray.Count>0 && tweetsController.Instance.tweetsArray.Count != frases.Length)//solo si me queda algun tweet de los que no pueden estar, reviso
        {
            // A match draws a new index and restarts the scan from 0, so the loop ends only on an
            // index not yet in the list.
            while (i < tweetsController.Instance.tweetsArray.Count)
            {
                if (ind == (int)tweetsController.Instance.tweetsArray[i])
                {
                    ind = Random.Range(0, frases.Length);
                    i = 0;
                }
                else
                {
                    i++;
                }
            }
        }

        tweetsController.Instance.tweetsArray.Add(ind);

        // In doll mode the chosen index is still recorded even though "...." is shown instead.
        if(PlayerPrefs.GetString("sanicType").Equals("doll"))
        {
            frase.text = "....";
        }
        else
        {
            frase.text = frases[ind];
        }

        LeanTween.scale(gameObject, new Vector3(1, 1, 1), 1.0f)
            .setOnComplete(Dissmis)
            .setEase(LeanTweenType.easeOutBack);

        
    }

    void Dissmis()
    {
        // Runs once the grow tween completes; the bubble stays for 9.5 seconds, then shrinks over
        // 0.3 seconds.
        LeanTween.scale(gameObject, new Vector3(0, 0, 0), 0.3f)
            .setDelay(9.5f)
            .setEase(LeanTweenType.easeInBack);
        
    }
}
