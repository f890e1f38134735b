/*
 * Colors the player body and resolves its trigger contacts. Start makes every palette color opaque
 * and picks one at random. Touching a Hand sets upward velocity, and a Score object adds one point
 * and is hidden. A ColorChanger picks a new color that is neither the current one nor the
 * changer's excluded name. Any other tag that differs from the current color name explodes and
 * deactivates the player and ends the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class PlayerSkin : MonoBehaviour {

    public string currentColor;
    public SpriteRenderer sr;

    /// <summary>
    /// colors and colorStr are parallel lists: the name at index i labels the color at index i and
    /// is compared against collider tags.
    /// </summary>
    public List<Color> colors;
    public List<string> colorStr;

    PlayerMovement thePlayerMovement;
    Rigidbody2D rb;
    ScoreManager theScoreManager;

    [SerializeField] float jumpforce = 5.5f;

    void Awake()
    {
        theScoreManager = FindObjectOfType<ScoreManager>();

    }
    void Start () {
		rb = GetComponent<Rigidbody2D> ();
		sr = GetComponent<SpriteRenderer> ();

        for (int i = 0; i < colors.Count; i++)
        {
            // Color is a struct, so the list entry is replaced with an alpha-1 copy rather than
            // edited in place.
            colors[i] = new Color (colors[i].r, colors[i].g, colors[i].b, 1);
        }
        
		SetRandomColor (colors.ToArray(), colorStr.ToArray());
	}
	public void SetJumpforce(float jf){
		jumpforce = jf;
	}
    private void OnEnable()
    {
        thePlayerMovement = FindObjectOfType<PlayerMovement>();
    }
    void OnTriggerEnter2D(Collider2D col){
		if (col.tag.Equals ("Hand")) {
			rb.velocity = Vector2.up * jumpforce;

			return;
		}

        if(col.tag == "Score")
        {
            theScoreManager.UpdateScore(1,col.transform.position);
            col.gameObject.SetActive(false);
            return;
        }

        if (col.tag == "ColorChanger")
        {

            var ColorExclude = col.GetComponent<SwitchColor>().ColorExclude;
            List<string> ColorTempString = new List<string>();
            List<Color> ColorTemp = new List<Color>();

            for (int i = 0; i < colorStr.Count; i++)
            {
                // Example: with a palette of red, blue, green and yellow, a current color of red
                // and an exclude of blue, the choice is between green and yellow. If nothing is
                // left, SetRandomColor gets empty arrays and the index lookup throws.
                if (colorStr[i] != ColorExclude && colorStr[i] != this.currentColor)
                {
                    ColorTempString.Add(colorStr[i]);
                    ColorTemp.Add(colors[i]);
                }
            }

            SetRandomColor(ColorTemp.ToArray(), ColorTempString.ToArray());
            col.gameObject.SetActive(false);
            thePlayerMovement.PlayChangeColor(col.transform.position);
            return;
        }

		// Reached only for tags other than Hand, Score and ColorChanger; a tag equal to the
		// current color name lets the player pass through.
		if (col.tag != currentColor) {
            thePlayerMovement.PlayExplode(this.gameObject.transform.position);
			this.gameObject.SetActive (false);
            FindObjectOfType<GameManager>().EndGame();
		}
	}	

	void SetRandomColor(Color[] tempColor, string[] colorString){

		// The integer Range excludes the upper bound, so every index in the arrays can be picked.
		int colorRandomSelect = UnityEngine.Random.Range (0, colorString.Length);
		sr.color = tempColor[colorRandomSelect];

		currentColor = colorString[colorRandomSelect];
	}
}
