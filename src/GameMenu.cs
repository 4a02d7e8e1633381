using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GameMenu : MonoBehaviour 
{
    //Синглтон
    public static GameMenu Instance;
    public enum State
    {
        Normal,
        Pause,
        Complete
    }
    //Панели
    public GameObject gamePanel;
    public GameObject pausePanel;
    public GameObject endPanel;
    public GameObject userPanel;
    //Текст в конце
    public Text finalLabel;
    //Контейнер со звездочками
    public GameObject starsContainer;
    //Кнопка следующего уровня
    public GameObject nextLevelButton;

    public Image[] stars;
    public Sprite empty;
    public Sprite fill;

    public Text scoresLabel;
    public Text topScoreLabel;
    int scores;
    int progress;


    //Текст
    public string winMessage = "Complete";
    public string lostMessage = "Complete";
    //Задержка до конца
    public float endDelay = 3f;
    
    //Состояние
    public State state;
    
    //Скорость до паузы
    float tScale = 1f;

	void Awake () 
	{
        Instance = this;
	}
	void Start()
	{
		// Resets a timeScale left at 0 by a pause or end screen in an earlier scene.
		Time.timeScale = 1f;
	}
    bool isLastLevel 
    { 
        get 
        {
            return LevelsInfo.GetCurrentLevel() == LevelsInfo.LevelsCount;
        } 
    }

    /**************************************** Обработка кнопок ******************************/
    /// <summary>
    /// Включение меню паузы
    /// </summary>
    public void OnPause()
    {
        // Keeps the speed from before the pause so OnBack can restore it.
        tScale = Time.timeScale;
        Time.timeScale = 0f;
        gamePanel.SetActive(false);
        pausePanel.SetActive(true);
        userPanel.SetActive(false);
        state = State.Pause;
        MApplication.instance.pause = true;
    }
    /// <summary>
    /// Отключение меню паузы
    /// </summary>
    public void OnBack()
    {
        Time.timeScale = tScale;
        gamePanel.SetActive(true);
        pausePanel.SetActive(false);
        userPanel.SetActive(true);
        state = State.Normal;
        MApplication.instance.pause = false;
    }

    /// <summary>
    /// Рестарт уровня
    /// </summary>
    public void OnRestart()
    {
        MApplication.instance.pause = false;
        
        LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel());//Специальный метод для определения нужного имени загружаемой сцены
    }

    /// <summary>
    /// Следующий уровень
    /// </summary>
    public void OnNextLevel()
    {
        if (!isLastLevel)
            LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel() + 1);//Загружаем следующий уровень
    }
    /// <summary>
    /// Возвращение в меню
    /// </summary>
    public void OnMenu()
    {
        MApplication.instance.pause = false;
        LevelsInfo.LoadLevel(0);//Загружаем меню
    }

    /// <summary>
    /// Завершение уровня. 
    /// Если нужны скорости или условия звездочек - пишем вспомогательный метод
    /// Вызывается извне
    /// </summary>
    /// <param name="won">Выиграно или нет</param>
    public void OnEnd(bool won)
    {
        // The scores value is set after the coroutine starts, which works because it waits
        // endDelay before reading it; -1 hides the score panel.
        StartCoroutine(WaitForEndGame(won));
		scores = -1;
    }
    /// <summary>
    /// progress keeps its earlier value here, so the stars reflect an older progress.
    /// </summary>
    public void OnEnd(int scores)
    {
        StartCoroutine(WaitForEndGame(true));
        this.scores = scores;
        topScoreLabel.text = MApplication.instance.profile.maxScore.ToString();
    }
	public void OnEnd(int scores, int progress)
	{
        StartCoroutine(WaitForEndGame(true));
		this.scores = scores;
        this.progress = progress;
	}
    /// <summary>
    /// Ждем задержку, выводим результаты
    /// </summary>
    IEnumerator WaitForEndGame(bool won)
    {
        // WaitForSeconds uses scaled time, so a pause during this delay holds back the end screen.
        yield return new WaitForSeconds(endDelay);
        
        state = State.Complete;
        gamePanel.SetActive(false);
        pausePanel.SetActive(false);
        userPanel.SetActive(false);
        endPanel.SetActive(true);

        // A lost level hides the next button even when levels remain.
        nextLevelButton.SetActive(!isLastLevel && won);//Если уровень последний, отключаем кнопку следующего
        starsContainer.SetActive(LevelsInfo.UseStars && won);//Если в настройках нет звездочек, отключаем отображение
        finalLabel.text = (won) ? winMessage : lostMessage;//Устанавливаем наш текст (выиграно или проиграно)
        scoresLabel.text = scores.ToString();
		if (scores < 0) 
		{
            scoresLabel.transform.parent.gameObject.SetActive(false);
		}
		else
        	scoresLabel.transform.parent.gameObject.SetActive(true);
        // The game is frozen behind the end panel; the next scene's Start puts the speed back.
        Time.timeScale = 0;
        if (AdsManager.Instance != null)
            AdsManager.Instance.ShowInterestial();
        if (won)
        {
            if(!isLastLevel)//Если уровень не последний, записываем, что следующий уровень открыт
                LevelsInfo.SetStatus(LevelsInfo.GetCurrentLevel() + 1, true);

			if (LevelsInfo.UseStars)//Если на уровнях есть звездочки
            {
				for (int i = 0; i < stars.Length; i++)
				{
					if (i < progress)
						stars[i].sprite = fill;
					else
						stars[i].sprite = empty;
				}
				
				// Progress is clamped to the number of star images before saving, so it stays
				// between 0 and 3 when there are three stars.
				LevelsInfo.SetProgress(LevelsInfo.GetCurrentLevel(), Mathf.Clamp(progress, 0, stars.Length));
            }
        }
    }
}
