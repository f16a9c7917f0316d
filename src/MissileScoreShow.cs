/*
 * Shows a score popup that hides itself timer seconds after each activation; ScoreText fetches the
 * Text on this object once and caches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissileScoreShow : MonoBehaviour {

    private Text scoreText;
    public Text ScoreText
    {
        get
        {
            if(scoreText == null)
            {
                scoreText = GetComponent<Text>();
            }
            return scoreText;
        }
    }

    public float timer = 1f;
	void OnEnable () {
        Invoke("ShowTime", timer);
	}

    private void ShowTime()
    {
        gameObject.SetActive(false);
    }

}
