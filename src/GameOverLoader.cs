using UnityEngine;

/// <summary>
/// Chapter ending screen. It returns to the shop on a touch, on any key, or after waitTime seconds.
/// </summary>
public class GameOverLoader : MonoBehaviour
{
    public Typewriter episodeTitle;
    public Typewriter episodeSubtitle;
    public Typewriter episodeDescription;
    public CatChapters catChapters;
    public float waitTime;

    float timer;

    // Use this for initialization
    public virtual void Start ()
    {
        LoadEpisodeEnd();
    }
    
    // Update is called once per frame
    public virtual void Update ()
    {
        if (Input.touchCount > 0)
        {
            GoBackToMenu();
        }
        if(Input.anyKey)
            GoBackToMenu();
        timer+=Time.deltaTime;
        if(timer > waitTime)
        {
            // Setting -999 keeps the timeout from firing again on the frames before the scene
            // actually changes.
            timer = -999;
            GoBackToMenu();
        }
    }

    public virtual void GoBackToMenu()
    {

        SceneManager.ChangeScene(SCENES.SHOP);
    }


    public virtual void LoadEpisodeEnd()
    {

        // currChapter is zero-based, so chapter 0 is shown as "EPISODE 1", as on the intro screen.
        episodeTitle.PrintText("EPISODE "+(CatChapters.currChapter + 1));
        episodeSubtitle.PrintText(catChapters.chapters[CatChapters.currChapter].name);
        episodeDescription.PrintText(catChapters.chapters[CatChapters.currChapter].episodeEnd);

    }
}
