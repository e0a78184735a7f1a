/*
 * Reveals the earned stars one at a time after a win. Animate starts the first star, blocks
 * GameManager input, plays the win sound and adds candy particles for three stars. Update then
 * waits for each star's animateDone before starting the next. After the last star it re-enables
 * input and slides the panel buttons in, once.
 */
using UnityEngine;

public class WinPanel : MonoBehaviour {
    public GameObject[] stars;
    public int gotStars;
    private bool animate;
    private int currentStar = 0;
    private bool doAnim;
    private bool done;
    public GameObject winSound;
    public Sprite[] messageSprite;
    public GameObject mess;

	// Use this for initialization
	void Start () {
		for(int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(false);
        }
	}

    public void SetMessage()
    {
        // gotStars must be 1 to messageSprite.Length: 2 stars shows messageSprite[1].
        mess.GetComponent<SpriteRenderer>().sprite = messageSprite[gotStars - 1];
    }
	
    public void Animate()
    {
        doAnim = true;

        // currentStar is 1-based, so star n is stars[n - 1].
        currentStar = 1;
        stars[currentStar - 1].GetComponent<WinStarAnim>().Animate();
        GameObject.Find("GameManager").GetComponent<GameManager>().canGetInput = false;

        if(gotStars == 3)
        {
            GameObject candyParticles = Instantiate(Resources.Load("Prefabs/CandiesPart")) as GameObject;
            candyParticles.transform.position = new Vector3(0, -7, -5);
        }

        GameObject winSnd = Instantiate(winSound);
        winSnd.transform.position = Camera.main.transform.position;
        winSnd.GetComponent<SoundPlayer>().PlaySound();
    }

	// Update is called once per frame
	void Update () {
		if(doAnim)
        {
            // With gotStars 2, star 1 finishes, currentStar becomes 2 and star 2 starts. When star
            // 2 finishes, currentStar becomes 3, which passes gotStars and leads to the finishing
            // branch.
            if (currentStar <= gotStars)
            {
                if (stars[currentStar-1].GetComponent<WinStarAnim>().animateDone)
                {
                    currentStar += 1;
                    if (currentStar <= gotStars) { stars[currentStar - 1].GetComponent<WinStarAnim>().Animate(); }
                }
            }
            else
            {
                if (!done)
                {
                    // done keeps this from repeating on later frames, since doAnim stays true.
                    done = true;
                    GameObject.Find("GameManager").GetComponent<GameManager>().canGetInput = true;
                    GetComponent<PanelButtons>().SetMoveIn();
                }
            }
        }
	}
}
