/*
 * Runs a memory pair-matching round in which twelve cards are shuffled and each pair gets an
 * image, a word and a sound for the current category and level. Update turns touches into raycasts
 * and hands hit cards to PressedButton, which counts a move and starts a flip. FixedUpdate
 * animates the flip and, after the second card, either zooms a matched pair or turns both cards
 * back. The obj/firstObj pair, count, t, ifRotate and close carry this state between calls. When
 * six pairs are open and the zoom ends, the win panel shows stars and the best move count is
 * saved.
 */
using UnityEngine;
using System;
using System.Collections;

public class theGame : MonoBehaviour {
    /// <summary>
    /// Set to the move count when the win is handled after the zoom times out.
    /// </summary>
    public static int score;
    /// <summary>
    /// True while the card just pressed is turning; PressedButton ignores presses while it or close
    /// is set.
    /// </summary>
    private bool ifRotate;
    /// <summary>
    /// Set once the second card of an attempt has turned; FixedUpdate then resolves the match or
    /// the flip back.
    /// </summary>
    private bool close;
    /// <summary>
    /// obj is the pressed card root and obj2 its "MyObj" child; firstObj and firstObj2 keep the
    /// first card of the current attempt.
    /// </summary>
    private GameObject obj,firstObj,obj2,firstObj2;
	/// <summary>
	/// Counts fixed steps of a flip: 15 steps of 12 degrees make a 180 degree turn.
	/// </summary>
	private float t;
	private int tempY,tempZ;
    public AudioClip[] sounds;
    private bool open;
    private int openedTimes;
    private float wait;
    public int openPairs;
    public UILabel countLabel;
    public GameObject winPanel;
    private GameObject zoomIm;
    public UILabel levelLabel;
    public AudioClip passSound;
    private Texture2D texture;
    private GameObject myObj;
    public int[] photoId;
    public GameObject progressBar;
    public Texture2D[] categoryTextures;
    public Material categoryMaterial;
    public UILabel nameLabel;
    public UILabel timeLabel;
    public UILabel movesLabel;
    /// <summary>
    /// timeAtLastPair keeps following totalTime while the bar moves, so the shown time is the time
    /// of the last match.
    /// </summary>
    private float totalTime,timeAtLastPair;
    public Sprite oneStar,twoStar,threeStar;
    public SpriteRenderer starObject;
    private bool changeBar;
    public Camera camera1;
    public Camera camera2;
    private float barTime;
    private bool zoom;
    private float zoomTime;
    public UILabel[] labels=new UILabel[12];
    public TextMesh[] texts=new TextMesh[12];
    /// <summary>
    /// Cards turned in the current attempt; reaching 2 sets close.
    /// </summary>
    private int count;
    private AudioClip[] clips=new AudioClip[6];
	private bool getTime=true;
	/// <summary>
	/// Cleared after the win is handled so the panel, sound and save run once.
	/// </summary>
	private bool dontRepeat=true;
	private bool waitTouch = true;

    private void OnEnable()
    {   
        Chartboost.CBBinding.init();
    }

    // Use this for initialization
    void Start () {
        // A 4:3 screen such as 1024x768 gives about 1.33, below 1.35, so it gets the larger
        // orthographic size.
        if (((float)Screen.width / Screen.height) < 1.35f)
        {
            camera1.orthographicSize = 6f;
            camera2.orthographicSize = 6f;
            Debug.Log("ipad size: w=" + Screen.width + " h=" + Screen.height);
        }
        else
        {
            camera1.orthographicSize = 5.4f;
            camera2.orthographicSize = 5.4f;
            Debug.Log("iphone size: w=" + Screen.width + " h=" + Screen.height);
        }
        categoryMaterial.mainTexture = categoryTextures[GameData.instance.category];
        nameLabel.text = GameData.instance.name;
        // i is pre-incremented, so only indices 1 to 12 are filled.
        photoId = new int[14];
        Numbers randomPhoto = new Numbers();
        ArrayList array = randomPhoto.RandomNumbers(12);

        int j = 1,i=0;
        bool secondOfPair = false;
        levelLabel.text = "Lesson " + (GameData.instance.level + 1);
        if (Music.playSFX)
        {
            for (int k = 0; k < 6; k++)
            {
        	    clips[k] = (AudioClip)Resources.Load ("Category" + (GameData.instance.category + 1) + "/Sounds/l" + (GameData.instance.level + 1) +(k+1) );
		    }
        }
        // j advances after every second card, so the first two shuffled quads become pair 1, the
        // next two pair 2, and so on. For example, a list starting 7, 3, 11 tags Quad7 and Quad3
        // as "1" and Quad11 as "2".
        foreach (int a in array)
        {
            photoId[++i] = a;
            // The word label is indexed by the quad number so it sits with that quad.
            texts[a - 1].text = GameData.words[GameData.instance.category][GameData.instance.level,j-1];

            myObj = GameObject.Find("Object/MyObj/Quad" + a);
            myObj.renderer.material.mainTexture = (Texture2D)Resources.Load("Category" + (GameData.instance.category + 1) + "/Images/l" + (GameData.instance.level + 1) + j);

			// The pair number is stored as the tag of the quad's grandparent; the match test and
			// the sound lookup read it back.
			myObj.transform.parent.parent.gameObject.tag = "" + j;
            if (secondOfPair) j++;
            secondOfPair = !secondOfPair;
        }
    }
	
	// Update is called once per frame
   void Update () {
        
        // Time is counted only while a zoomed copy is shown, so a zoom closes itself after 1.5 s.
        if (zoom)
            zoomTime += Time.deltaTime;
        else
            zoomTime = 0f;

        if (zoomTime > 1.5f)
        {
            zoom = false;
            GameObject.DestroyObject(zoomIm);
			if (openPairs == 6 && dontRepeat) 
			{
				movesLabel.text=""+openedTimes;
				timeLabel.text=""+(int)timeAtLastPair+ " s";
                // Stars follow the move count: 18 moves gives three, 20 gives two, and 35 or more
                // gives one.
                if (openedTimes < 20)
                    starObject.sprite = threeStar;
                else if (openedTimes < 35) starObject.sprite = twoStar;
                else starObject.sprite = oneStar;
                Chartboost.CBBinding.showInterstitial(null);

                winPanel.SetActive(true);
                    System.Random random = new System.Random();
                     int order = random.Next(0, 2);
                    if (Music.playSFX)
                        Music.instance.audio.PlayOneShot(sounds[order]);
                dontRepeat = false;
				score = openedTimes;
				// A stored 0 means no record yet; otherwise only a lower move count replaces it.
				if (GameData.playerContainer.player[GameData.instance.id].category[GameData.instance.category].lesson[GameData.instance.level] == 0 || openedTimes < GameData.playerContainer.player[GameData.instance.id].category[GameData.instance.category].lesson[GameData.instance.level])
				{
					GameData.playerContainer.player[GameData.instance.id].category[GameData.instance.category].lesson[GameData.instance.level] = openedTimes;
					GameData.playerContainer.Save();
				}
			}
        }

        if (Input.touchCount > 0)
        {
            Vector2 pos = Input.GetTouch(0).position;
            TouchPhase ph = Input.GetTouch(0).phase;
            if (ph.Equals(TouchPhase.Began))
            {

                Ray ray = camera.ScreenPointToRay(pos);
                RaycastHit hit = new RaycastHit();
                // A touch during a zoom closes it at once, runs the same win handling, and is
                // still raycast.
                if (zoom)
                {
                    zoom = false;
                    GameObject.DestroyObject(zoomIm);
                    if (openPairs == 6 && dontRepeat)
                    {
                        movesLabel.text = "" + openedTimes;
                        timeLabel.text = "" + (int)timeAtLastPair + " s";
                        if (openedTimes < 20)
                            starObject.sprite = threeStar;
                        else if (openedTimes < 35) starObject.sprite = twoStar;
                        else starObject.sprite = oneStar;
                        Chartboost.CBBinding.showInterstitial(null);

                        winPanel.SetActive(true);
                        System.Random random = new System.Random();
                        int order = random.Next(0, 2);
                        if (Music.playSFX)
                            Music.instance.audio.PlayOneShot(sounds[order]);
						dontRepeat = false;
						if (GameData.playerContainer.player[GameData.instance.id].category[GameData.instance.category].lesson[GameData.instance.level] == 0 || openedTimes < GameData.playerContainer.player[GameData.instance.id].category[GameData.instance.category].lesson[GameData.instance.level]) 
						{
							GameData.playerContainer.player[GameData.instance.id].category[GameData.instance.category].lesson[GameData.instance.level] = openedTimes;
							GameData.playerContainer.Save();
						}
                    }
                }
                if (Physics.Raycast(ray, out hit))
                {
                    GameObject hitObject = hit.collider.gameObject;
                    Debug.Log(hitObject.transform);
                    PressedButton(hitObject);
                }
            }

        }
	}

    void FixedUpdate()
    {
        totalTime += Time.fixedDeltaTime;
        // The card root turns about Z and its "MyObj" child about Y, one step per fixed update.
        if (t < 15 && ifRotate)
        {
            t++;
            obj2.transform.Rotate(0, 12, 0);
            obj.transform.Rotate(0, 0, 12);
        }
        else if (ifRotate) {
            count++;
            // Only the first card of an attempt is kept as firstObj, so the second press can be
            // compared with it.
            if (count != 2) { firstObj = obj; firstObj2 = obj2; }
            t = 0;
            ifRotate = false;
            if (count == 2) //pressed second time
            {
             
                close = true;
            }
           
        }
        // The tag test runs on the first fixed step after close is set, so a match resolves before
        // any wait or turn back.
        if (t < 15 && close)
        {
            if(obj.tag == firstObj.tag)
            {
                zoomIm = (GameObject)Instantiate(obj);
                zoomIm.transform.position = new Vector3(0, 0, -2f);
                zoomIm.transform.localScale = new Vector3(5f, 5f, 1);
                obj.transform.localScale = new Vector3(2.9f, 2.9f, 1);
                firstObj.transform.localScale = new Vector3(2.9f, 2.9f, 1);
                
                close = false;
                t = 0; count = 0;
                wait = 0;
                // Layer 2 is Unity's Ignore Raycast layer, so matched cards no longer respond to
                // touches.
                obj.layer = 2;
                firstObj.layer = 2;
                // Clearing obj lets the next press choose any card again.
                obj = null;
                
                zoom = true;
                openPairs++;
                changeBar = true;
                return;
            }
            // A mismatch is held face up for half a second before both cards turn back over 15
            // steps.
            if (wait < 0.5f)
            {
                wait += Time.deltaTime;
                return;
            }
            t++;
            obj2.transform.Rotate(0, 12, 0);
            obj.transform.Rotate(0, 0, 12);
            firstObj2.transform.Rotate(0, 12, 0);
            firstObj.transform.Rotate(0, 0, 12);

            if (t == 15)
            {
                close = false;
                t = 0; count = 0;
                wait = 0;
                obj = null;
            }
            
        }
        if (changeBar)
        {
            timeAtLastPair = totalTime;
            barTime += Time.deltaTime;
            // The offset moves left at 2/6 per second for about 0.5 s, roughly one sixth of the
            // texture per matched pair.
            progressBar.renderer.material.mainTextureOffset = new Vector2(progressBar.renderer.material.mainTextureOffset.x-Time.deltaTime*2/6f,0);
            if (barTime > 0.5f)
            {
                 if(Music.playSFX)
                Music.instance.audio.PlayOneShot(passSound);
                changeBar = false;
                barTime = 0;
                // After the sixth pair the offset is snapped to 0.
                if (openPairs == 6)
                    progressBar.renderer.material.mainTextureOffset = new Vector2(0f, 0);
            }
        }
    }

    void PressedButton(GameObject hitObject)
    {
        switch (hitObject.name)
        {
            // Only objects named "Object" respond to a touch.
            case "Object":
                if (ifRotate || close) return;
                // Pressing the card that is already face up is ignored, so an attempt needs two
                // different cards.
                if (obj == hitObject) return;
				openedTimes++;
                obj = hitObject;
                obj2 = getChildGameObject(obj, "MyObj");
               
                
                // The tag holds the 1-based pair number, so subtracting 1 gives the index into
                // clips.
                int i = Convert.ToInt32(obj.tag)-1;
                if (Music.playSFX)
                    Music.instance.audio.PlayOneShot(clips[i]);
                ifRotate = true;
                countLabel.text = "Moves: " + openedTimes;
                
            break;

        }
    }

    /// <summary>
    /// GetComponentsInChildren includes the object itself, so the search covers it and all
    /// descendants and returns the first name match, or null if there is none.
    /// </summary>
    public static GameObject getChildGameObject(GameObject fromGameObject, string withName)
    {
        Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
        return null;
    }
	
}

class Numbers
{
    public Numbers() { }

    /// <summary>
    /// Builds a random ordering of 1 to max by drawing repeatedly and skipping values already
    /// taken; with max 12 it returns each of 1 to 12 once.
    /// </summary>
    public ArrayList RandomNumbers(int max)
    {
        ArrayList temp = new ArrayList();

        System.Random random = new System.Random();

        // Add the first item
        int result = random.Next(1, max+1);
        temp.Add(result);

        // Add the remainder until the ArrayList is full
        do
        {
            result = random.Next(1, max+1);

            if (!temp.Contains(result))
                temp.Add(result);
        } while (temp.Count < max);

        return temp;
    }
}
