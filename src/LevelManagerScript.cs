/*
 * Runs one game round: a countdown raises the SpawnObject event every SpawnTime seconds, AddScore
 * counts points into a label, and EndGame adds the round's points to the stored profile total and
 * best score before passing the score to GameMenu. After each point the stored total is checked
 * against thresholds to unlock the next character, pausing the game behind a panel until
 * DisableCharacterPanel resumes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour
{
    public static LevelManagerScript Instance;
    public delegate void MethodContainer();
    public event MethodContainer SpawnObject;

    private float _spawnTimer;
    public float SpawnTime = 3;

    public Text ScoreLabel;

    private int _score;

    /// <summary>
    /// Indexed by openedCharacter: 0 needs a stored total of 100 and 1 needs 1000; no case handles
    /// 2 or more.
    /// </summary>
    private int[] _scoresRequiered = { 100, 1000 };

    public GameObject CharacterPanel;
    public Image CharacterImage;

    void Awake()
    {
        Instance = this;
        _spawnTimer = SpawnTime;
    }

    void Start()
    {
		GameObject bgMusic = GameObject.Find("MMusic");
		if(bgMusic){
			bgMusic.audio.clip = Resources.Load<AudioClip>("sounds/game");
			bgMusic.GetComponent<MMusic>().play();
		}
        SetScore();
    }

    void Update()
    {
        _spawnTimer -= Time.deltaTime;
        if (_spawnTimer <= 0)
        {
            _spawnTimer = SpawnTime;
            SpawnObject();
        }
    }

    public void EndGame()
    {
        MApplication.instance.profile.score += _score;
        if (_score > MApplication.instance.profile.maxScore)
        {
            MApplication.instance.profile.maxScore = _score;
        }
        GameMenu.Instance.OnEnd(_score);
    }

    private void SetScore()
    {
        ScoreLabel.text = "Score: " + _score;
    }

    public void AddScore()
    {
        _score++;
        SetScore();
        CheckScore();
    }

    /// <summary>
    /// Compares the profile's stored score, which grows only in EndGame, rather than this round's
    /// _score.
    /// </summary>
    private void CheckScore()
    {
        switch (MApplication.instance.profile.openedCharacter)
        {
            case 0:
                if (MApplication.instance.profile.score >= _scoresRequiered[0])
                {
                    OpenNewCharacter(0);
                    
                }
                break;
            case 1:
                if (MApplication.instance.profile.score >= _scoresRequiered[1])
                {
                    OpenNewCharacter(1);
                }
                break;
        }
    }

    private void OpenNewCharacter(int index)
    {
        // With timeScale at 0, Time.deltaTime is 0, so the spawn countdown halts until
        // DisableCharacterPanel sets it back to 1.
        Time.timeScale = 0;
        CharacterPanel.SetActive(true);
        GameMenu.Instance.gamePanel.SetActive(false);
        // For openedCharacter 0 this shows art/pers2_big and stores 1, so later checks move on to
        // the 1000 threshold.
        CharacterImage.sprite = Resources.Load<Sprite>("art/pers" + (2 + index) + "_big");
        MApplication.instance.profile.openedCharacter = index + 1;
    }

    public void DisableCharacterPanel()
    {
        CharacterPanel.SetActive(false);
        GameMenu.Instance.gamePanel.SetActive(true);
        Time.timeScale = 1;
    }
}
