/*
 * Tracks the current round's score and the saved best. Awake starts the round at zero and loads
 * the best. UpdateScore adds points and plays the effects. EndGame stores a new best only when it
 * is beaten.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score manager.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public Text ScoreText;
    public GameObject[] startingDiamondSwitcher;

    int highScore;
    int score;
    int diamond;

    public AudioSource scoreSfx;
    public ParticleSystem scoreParticle;

    void Awake()
    {
        score = 0;
        highScore = PlayerPrefs.GetInt("BestScore", 0);
    }

    /// <summary>
    /// Moves the shared particle system to the scoring spot before playing it, so each hit replays
    /// one effect rather than creating a new one.
    /// </summary>
    public void UpdateScore(int scoreToAdd, Vector3 particlePos)
    {
        scoreSfx.Play();
        scoreParticle.transform.position = particlePos;
        scoreParticle.Play();
        score += scoreToAdd;
        ScoreText.text = score.ToString();
    }

    public void EndGame()
    {
        // Only a strictly higher score is saved; tying the best leaves PlayerPrefs untouched.
        if (score > highScore)
        {
            PlayerPrefs.SetInt("BestScore", score);
            PlayerPrefs.Save();
            highScore = score;
        }
    }

    public int HighScore
    {
        get { return highScore; }
    }

    public int Score
    {
        get { return score; }
    }
}
