/*
 * Shows a scrollable list of the player names in GameData.playerContainer, highlights the selected
 * one and records a tapped name as the current profile. Start sizes both cameras by screen aspect
 * ratio. Update drags the scroll offset with touch. OnGUI draws the rows and writes the chosen
 * index and name into GameData.instance and the static id.
 */
using UnityEngine;
using System.Collections.Generic;

public class selectProfil : MonoBehaviour {
	
	public GUISkin skin;

    private int players;
    public Camera camera2;
    public GameObject deleteButton;

    private List<string> Nicks = new List<string>();

    Vector2 scrollPosition = new Vector2();

	void Start () {

        // A 1024x768 screen (ratio 1.33) gets size 6; a 1136x640 screen (ratio 1.78) gets size 5
        // and the delete button moves to y = -4.
        if (((float)Screen.width / Screen.height) < 1.35f)
        {
            camera.orthographicSize = 6f;
            camera2.orthographicSize = 6f;

            Debug.Log("ipad size: w="+ Screen.width + " h="+Screen.height);
        }
        else
        {
            camera.orthographicSize = 5f;
            deleteButton.transform.position = new Vector3(deleteButton.transform.position.x,-4f,0);
            camera2.orthographicSize = 5f;

            Debug.Log("iphone size: w=" + Screen.width + " h=" + Screen.height);
        }

        // The font is a tenth of the screen height, for example 64 px at 640.
        skin.label.fontSize = Screen.height / 10;
        scrollPosition.x = 50;



	}

    int i;
    Touch touch;
	

	void Update () {

        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Moved)
            {
                // A finger drag shifts the scroll offset by the same number of pixels.
                scrollPosition.y = scrollPosition.y + touch.deltaPosition.y;
            }
            
        }
      
    }
    /// <summary>
    /// -1 matches no row, so nothing is highlighted until a name is picked.
    /// </summary>
    public static int id = -1;

    private void OnGUI()
    {
        GUI.skin = skin;

        GUILayout.BeginArea(new Rect(
                        Screen.width * 0.27f,
                        Screen.height * 0.1f,
                        Screen.width * 0.5f,
                        Screen.height * 0.7f),
                        skin.box);

        scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, true);

        GUILayout.BeginVertical();

        i = -1;
        foreach (GameData.Player player in GameData.playerContainer.player)
        {
            i++;
            

            if (i == id) 
            {
                // The label style is shared by every row, so the colour is reset to white right
                // after the selected row.
                skin.label.normal.textColor = new Color(0f, 175f / 255f, 241f / 255f);

                GUILayout.Label(player.Name, skin.label, GUILayout.ExpandWidth(true));
                
                skin.label.normal.textColor = Color.white;
            }
            else
            {
                GUILayout.Label(player.Name, skin.label, GUILayout.ExpandWidth(true));
            }

            

            // GetLastRect is the label just drawn, so this click test belongs to this row.
            if (GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(0))
            {


                GameData.instance.id = i;
                GameData.instance.name = player.Name;

                id = i;
            }

        }

        GUILayout.EndVertical();

        GUILayout.EndScrollView();

        GUILayout.EndArea();
    }
	
}
