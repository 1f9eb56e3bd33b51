/*
 * Animates the title screen. The first key press plays two menu sounds and shows two menu buttons,
 * after which each frame fades the house image and slides the title pieces toward fixed targets.
 * StartGame and Creditos load their scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    bool firsttime = true;
    Vector2 movingHouse = new Vector2(1500f, 0);
    public RectTransform houseNormal;
    public RectTransform InCred;
    public RectTransform Not;
    public RectTransform pressAny;
    Vector2 notTarget = new Vector2(-401, 244);
    Vector2 InCredTarget = new Vector2(0, -252);
    Vector2 pressAnyTarget = new Vector2(0, -150);
    public AudioClip[] menuSound;
    AudioSource audio;
    public GameObject[] menuButtons;
    private bool clicked = false;
    private float houseAlpha = 1f;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // Overrides the initial target, so pressAny slides to where InCred started.
        pressAnyTarget = InCred.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (firsttime && Input.anyKeyDown)
        {
            clicked = true;
            for (int i = 0; i < 2; i++)
            {            
                print(i);
                audio.PlayOneShot(menuSound[i]);
                menuButtons[i].SetActive(true);
            }
            firsttime = false;          
        }
        if (clicked) {
            MoveHouseImage();
            MoveInCredAndNot();
            MovePressDown();
        }
    }
    public void StartGame()
    {
        SceneManager.LoadScene("Level1");
        // Music-tagged objects persist across loads through DontDestroy, so they are destroyed
        // here to keep them out of Level1.
        GameObject[] musics = GameObject.FindGameObjectsWithTag("music");
        foreach (GameObject music in musics)
        {
            Destroy(music);
        }
    }

    public void Creditos()
    {
        SceneManager.LoadScene("Creditos");
    }

    public void MoveHouseImage()
    {
        if (houseAlpha >= 0f) {
            houseNormal.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, houseAlpha);
            // Fades by 0.05 per frame from 1, reaching transparency after about twenty frames.
            houseAlpha -=0.05f;
        }
    }

    public void MoveInCredAndNot()
    {
        // Moves up to 11 units per frame, so the slide speed depends on the frame rate.
        InCred.localPosition = Vector3.MoveTowards(InCred.localPosition, InCredTarget, 11f);
        Not.localPosition = Vector3.MoveTowards(Not.localPosition, notTarget, 11f);
    }

    public void MovePressDown()
    {
        pressAny.localPosition = Vector3.MoveTowards(pressAny.localPosition, pressAnyTarget, 11f);
    }
}
