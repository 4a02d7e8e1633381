/*
 * A level-select button that reads its level's unlock state and star progress from LevelsInfo on
 * Start. It shows the level number, the stars and a lock or unlock sprite, and on click asks
 * MainMenu to load the level only if it is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class Level : MonoBehaviour
{
	
	public int levelID;
	public bool unlocked;
	public Sprite unlockImage;
	public Sprite lockImage;
    public bool useStars;
    public Image[] stars;
    public Sprite empty;
    public Sprite fill;

    Text levelLabel;

	void Start()
	{
		GetComponent<Button>().onClick.AddListener(()=>{OnClick();});
        levelLabel = GetComponentInChildren<Text>();
		GetLevelInfo();
	}
	
	void GetLevelInfo()
	{
		// Any levelID of 1 or less is always unlocked; higher IDs depend on the saved status.
		if(levelID > 1)
			unlocked = LevelsInfo.GetStatus(levelID);
        else
            unlocked = true;

	    levelLabel.text = levelID.ToString();

        if (useStars && unlocked)
        {
            int progress = LevelsInfo.GetProgress(levelID);
            // Only the first three star images are set; with a saved progress of 2, two are filled
            // and one is empty.
            for (int i = 0; i < 3; i++)
            {
                if (i < progress)
                    stars[i].sprite = fill;
                else
                    stars[i].sprite = empty;
            }
        }
        else
        {
            foreach (Image star in stars)
                star.enabled = false;
        }

		GetComponent<Image>().sprite = (unlocked) ? unlockImage : lockImage;
	}
	
	void OnClick()
	{
		if(unlocked)
		{
            MainMenu.Instance.LoadLevel(levelID);
		}
	}
}
