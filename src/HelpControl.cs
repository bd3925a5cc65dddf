/*
 * Runs a swipeable help carousel whose pages share one parent: a press records the pointer and
 * parent positions, a drag shifts the parent by the pointer's x movement, and a release either
 * flips a page or snaps back. While dragging, the page nearest world x = 0 becomes current and
 * only its dot is lit. A release within 0.3 s that moved more than 0.5 units goes to PrePage or
 * NextPage, which tween 0.2 s to the new slot. Otherwise the parent jumps to the current page's
 * slot.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour
{

    public tk2dSprite[] dots;

    public GameObject[] helpPages;
    public tk2dUIItem b_Goback;

    /// <summary>
    /// Page n is centred when the parent sits at x = -pageInterval * n, so with 3.5 page 2 needs x
    /// = -7.
    /// </summary>
    public float pageInterval = 3.5f;
    public GameObject pagesParent;

    public static bool scaleFlag = false;
    private bool isTouch = false;
    /// <summary>
    /// Indexes both helpPages and dots, so dots needs at least as many entries as helpPages.
    /// </summary>
    private int currentPage = 0;
    private float deltaTime = 0;
    private Vector3 begin;
    private Vector3 tempPos;

    void OnEnable()
    {
        b_Goback.OnClick += GameData.LoadStartSurface;
    }

    void OnDisable()
    {
        b_Goback.OnClick -= GameData.LoadStartSurface;
    }

    // Use this for initialization
    void Start()
    {
        TimeManager.scale = 1f;
        Camera.main.GetComponent<AudioSource>().mute = !GameData.isOnBgm;
        Camera.main.GetComponent<AudioSource>().volume = GameData.bgmValue;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameData.CheckExitGame();
        }

        if (Input.GetMouseButtonDown(0))
        {
            begin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tempPos = pagesParent.transform.position;
            isTouch = true;
            deltaTime = 0;
        }

        if (isTouch)
        {
            float xOffset = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - begin.x;
            pagesParent.transform.position = new Vector3(tempPos.x + xOffset, 0, 0);
            dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
            // Darkening the old dot before picking the new page leaves exactly one dot lit.
            currentPage = GetCurrentPage();
            dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
            deltaTime += Time.deltaTime;

        }

        if (Input.GetMouseButtonUp(0))
        {
            isTouch = false;

            // A fast flick, such as 0.8 units to the right within 0.2 s, goes back one page. A
            // slower drag only snaps.
            if (deltaTime <= 0.3f)
            {
                float delta = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - begin.x;

                if (delta > 0.5f)
                {
                    PrePage();
                }
                else if (delta < -0.5f)
                {
                    NextPage();
                }
                else
                {
                    pagesParent.transform.position = new Vector3(-pageInterval * currentPage, 0, 0);
                }
            }
            else
            {
                pagesParent.transform.position = new Vector3(-pageInterval * currentPage, 0, 0);
            }
        }
    }

    void NextPage()
    {
        dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
        // On the last page the index stays the same, so the tween just settles the parent on the
        // current slot.
        if (currentPage < helpPages.Length - 1)
        {
            currentPage++;
        }
        dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
        iTween.MoveTo(pagesParent, new Vector3(-pageInterval * currentPage, 0, 0), 0.2f);
    }

    void PrePage()
    {
        dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
        if (currentPage > 0)
        {
            currentPage--;
        }
        dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
        iTween.MoveTo(pagesParent, new Vector3(-pageInterval * currentPage, 0, 0), 0.2f);
    }

    void ScalePages(float scale, float time = 0.2f)
    {
        for (var i = 0; i < helpPages.Length; i++)
        {

        }
    }

    void MovePages(float delta, float time)
    {
        for (var i = 0; i < helpPages.Length; i++)
        {

        }
    }

    private int GetCurrentPage()
    {
        // Only a strictly smaller distance replaces the pick, so ties keep the lower index.
        float dis = Mathf.Abs(helpPages[0].transform.position.x);
        int currentpage = 0;
        for (var i = 1; i < helpPages.Length; i++)
        {
            if (dis > Mathf.Abs(helpPages[i].transform.position.x))
            {
                currentpage = i;
                dis = Mathf.Abs(helpPages[i].transform.position.x);
            }
        }
        return currentpage;
    }


    void OnGUI()
    {


    }
}
