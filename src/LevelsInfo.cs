using UnityEngine;

public class LevelsInfo : MonoBehaviour 
{
    /// <summary>
    /// Количество уровней - необходимо
    /// </summary>
    public int levelsCount;

    /// <summary>
    /// При false каждый уровень - отдельная сцена, где последней цифрой - номер (например, Level1 или Level3)
    /// При true каждый уровень - сцена Level1. Уровни перебрасываются через код. Удобно для обычных простых игр
    /// </summary>
    public bool onlyOneLvlsScene;
    private static bool OnlyOneLvlsScene;

    /// <summary>
    /// Настраивается ли сетка уровней в редакторе, или скриптом
    /// </summary>
    public bool customLevelsGrid;

    /// <summary>
    /// Используются ли на уровнях звездочки
    /// </summary>
    public bool useStars;
    public static bool UseStars;

    //Префаб кнопки
    public Level buttonPrefab;

    //Панель, где кнопки отображаются
    public GameObject container;

    //Текущий уровень - нужен для перезапуска, перехода на следующий
    static int currentLevel;

    public static int LevelsCount = 0;
	void Start () 
	{
        LevelsCount = levelsCount;
        // Scene 0 is the menu, so separate scenes allow at most levelCount - 1 levels.
        if (!onlyOneLvlsScene && LevelsCount > Application.levelCount - 1)//Если число уровней больше доступных - выводим ошибку
        {
            Debug.LogError("ERROR: 'LevelsCount > Application.levelCount - 1'");
            LevelsCount = levelsCount = Application.levelCount - 1;
        }
        OnlyOneLvlsScene = onlyOneLvlsScene;
        UseStars = useStars;
        if (!customLevelsGrid)
        {
            SetupGrid();
        }
	}

    /// <summary>
    /// Настраиваем сетку уровней. Изменение делать тут. Вызывается, если в настройках не определен собственный способ
    /// </summary>
    void SetupGrid()
    {
        buttonPrefab.useStars = useStars;//Определяем, используются ли на уровнях звездочки
        for (int i = 1; i <= levelsCount; i++)//Перебираем доступное количество уровней
        {
            Level button = Instantiate(buttonPrefab) as Level;

            button.transform.SetParent(container.transform, false);
            button.transform.localScale = new Vector3(1,1,1);
            // Names run level1 to levelsCount with no level0, matching LoadLevel's scene names.
            button.name = "level" + i;//Задаем имя объекта - уже не нужно
            button.levelID = i;//Задаем ID; используется, чтобы определить, какой уровень загружать. Если онлиОднаСцена == true, индекс скрипта совпадает
            
        }
    }
	
	public static bool GetStatus(int levelID)
	{
		string level = "levelStatus" + levelID.ToString();
		// Status is stored as the string "true" or "false"; anything else, including a missing
		// key, counts as locked.
		if(PlayerPrefs.GetString(level, "false") == "true")
			return true;
		else
			return false;
	}
    public static int GetProgress(int levelID)
    {
        string level = "levelProgress" + levelID.ToString();
        return PlayerPrefs.GetInt(level, 0);
    }
    public static void SetStatus(int levelID, bool unlocked)
    {
        string value = (unlocked) ? "true" : "false";
        PlayerPrefs.SetString("levelStatus" + levelID, value);
        PlayerPrefs.Save();
    }
    public static void SetProgress(int levelID, int progress)
    {
        PlayerPrefs.SetInt("levelProgress" + levelID.ToString(), progress);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Определяем текущий уровень, для перезапуска и перехода на следующий
    /// </summary>
    public static int GetCurrentLevel()
    {
        if (OnlyOneLvlsScene)//Если уровни перебрасываются через скрипт, возвращаем сохранённое число
            return currentLevel;

        //Иначе парсим последнюю цифру загруженной сцены как число
        int current;
        var scene = Application.loadedLevelName;
        // Assumes a scene name of "Level" followed by a number; the menu or other names give 0,
        // and a name under 5 characters throws.
        int.TryParse(scene.Substring(5), out current);
        return current;
    }

    /// <summary>
    /// Загружаем уровень с указанным ID. Удобно использовать при разделении одна сцена - один уровень
    /// </summary>
	public static void LoadLevel(int level_index)
	{
        // currentLevel is static, so it survives scene loads and GetCurrentLevel can return it in
        // single-scene mode.
        currentLevel = level_index;
        if (level_index == 0)//Если уровень - 0, загружаем первую сцену (меню)
        {
            Application.LoadLevel(0);
            return;
        }
        if (OnlyOneLvlsScene)//Если одна сцена, загружаем её
            Application.LoadLevel("Level1");
        else//иначе загружаем сцену с индексом уровня
		    Application.LoadLevel("Level" + level_index);
	}

    
}
