/*
 * A five-star rating widget. Each star button stores its rating in the shared profile and redraws
 * the stars. The fifth star also opens the URL read from the AppURL text resource.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateButton : MonoBehaviour
{
    public GameObject[] stars;
    public Text rateLabel;
    public Sprite fill;
    public Sprite empty;

    void Start()
    {
        // Refresh runs before the listeners are added, so a saved rating shows as soon as the
        // widget starts.
        Refresh();
        Init();
    }
    void Init()
    {
        // stars needs at least five entries, each with a Button; Refresh also reads every entry's
        // Image.
        stars[0].GetComponent<Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 1;
            Refresh();
        });
        stars[1].GetComponent<Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 2;
            Refresh();
        });      
        stars[2].GetComponent<Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 3;
            Refresh();
        });
        stars[3].GetComponent<Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 4;
            Refresh();
        });      
        stars[4].GetComponent<Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 5;
            Refresh();
            TextAsset tex = Resources.Load("AppURL") as TextAsset;
            Application.OpenURL(tex.text);
        });
    }
    void Refresh()
    {
        // A rating of 0 leaves the stars as they are in the scene; a rating of 3 fills stars 0 to
        // 2 and empties 3 and 4.
        if (MApplication.instance.profile.rating > 0)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].GetComponent<Image>().sprite = (i < MApplication.instance.profile.rating) ? fill : empty;
            }
        }
        // Only the top rating changes the label text.
        if (MApplication.instance.profile.rating == 5)
        {
            rateLabel.text = "Your Rating:";
        }
    }
}
