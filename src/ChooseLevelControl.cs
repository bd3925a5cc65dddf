/*
 * Runs a swipeable level-select pager. Each page n rests when pagesParent sits at x =
 * -pageInterval * n, and one dot per page marks the current page. Update drags the parent with the
 * pointer, treats the page nearest world x = 0 as current and lights its dot. On release it either
 * steps one page or snaps back to the current page. Start restores the time scale and the
 * background-music settings, and the back button returns to the start scene.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {
	/// <summary>
	/// World-unit distance between page positions; with 3.5, page 2 rests at parent x = -7.
	/// </summary>
	public float pageInterval = 3.5f;
	public tk2dSprite[] dots;
	public GameObject[] pages;
	public GameObject pagesParent;
	
	private int currentPage;
	private Vector3 begin;
	private Vector3 tempPos;
	private bool isTouch; 
	/// <summary>
	/// Seconds the pointer has been held. It is reset to 0 on press and compared with 0.3 on
	/// release to tell a quick swipe from a slow drag.
	/// </summary>
	private float deltaTime=0.05f;
    private int interval = 100;
	
	public tk2dUIItem b_Goback;
    public GameObject loadingPlayerPrefs;
	
	void OnEnable()
	{
		b_Goback.OnClick += GameData.LoadStartSurface;
	}
	void OnDisable()
	{
		b_Goback.OnClick -= GameData.LoadStartSurface;
	}
	// Use this for initialization
	void Start () 
    {
		TimeManager.scale = 1;
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		Camera.main.GetComponent<AudioSource>().mute = !GameData.isOnBgm;
		Camera.main.GetComponent<AudioSource>().volume = GameData.bgmValue;
		// Zero duration places the parent on the current page at once.
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),0);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameData.CheckExitGame();
           
        }

	    
		if(Input.GetMouseButtonDown(0))
		{
			begin = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
			tempPos = pagesParent.transform.position;
			isTouch = true;
			deltaTime=0;
		}
		if(isTouch)
		{
			// Follows only the pointer's x offset since the press, in world units, starting from
			// the parent position saved at press time.
			pagesParent.transform.position = new Vector3(tempPos.x+(Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x),0,0);
		
			dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
			currentPage = GetCurrentPage();
			dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
		
			deltaTime += Time.deltaTime;
		}
		if(Input.GetMouseButtonUp(0))
		{
			isTouch = false;
			// On a quick release, a move of more than 0.5 units to the right goes back a page,
			// more than 0.5 to the left goes forward, and anything smaller snaps back. A slow drag
			// always snaps to the page that was nearest the centre.
			if(deltaTime<=0.3f)
			{
				float delta = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - begin.x;
				if(delta>0.5f)
					PrePage();
				else
				if(delta<-0.5f)
					NextPage();
				else
					pagesParent.transform.position = new Vector3(-pageInterval*currentPage,0,0);
			}
			else 
				pagesParent.transform.position = new Vector3(-pageInterval*currentPage,0,0);
		}
	}
	void NextPage()
	{
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
		if(currentPage<pages.Length-1)
			currentPage++;
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),0.2f);
	}
	
	void PrePage()
	{
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
		if(currentPage>0)
			currentPage--;
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),0.2f);
	}
	
	void ScalePages(float scale,float time=0.2f)
	{
		for(int i=0;i<pages.Length;i++)
		{
			iTween.ScaleTo(pages[i],new Vector3(scale,scale,scale),0.2f);
		}
	}
	
	void MovePages(float delta,float time)
	{
		for(int i=0;i<pages.Length;i++)
		{
			iTween.MoveAdd(pages[i],new Vector3(delta,0,0),time);
		}
	}
	
	/// <summary>
	/// Returns the index of the page whose world x is closest to zero; on a tie the lower index
	/// wins.
	/// </summary>
	int GetCurrentPage()
	{
		float min = Mathf.Abs(pages[0].transform.position.x);
		int currentPage = 0;
		for(int i=1;i<pages.Length;i++)
		{
			if(min>Mathf.Abs(pages[i].transform.position.x))
			{
				currentPage = i;
				min = Mathf.Abs(pages[i].transform.position.x);
			}
		}
		return currentPage;
	}
	
	void OnGUI()
	{
	}
	
}
