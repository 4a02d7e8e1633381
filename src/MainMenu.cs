using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance;
    public enum State
    {
        Init,//На старте
        Menu,//Меню
        Settings,//Настройки
        Levels,//Уровни
        Loading,//Загрузка уровня
        Exit//Выход из приложения
    }
    public GameObject initPanel;//Панель, на которой вывоводится сообщение
    public GameObject mainPanel;//Главное меню
    public GameObject settingsPanel;//Настройки
    public GameObject levelsPanel;//Выбор уровней
    public GameObject exitPanel;//Выход
    public GameObject loadingPanel;//Загрузка

    public bool hasLevels;//Есть ли выбор уровней?
    public bool requireInternet;//Нужен ли для игры интернет?
    public bool useEnergy;//Использовать ли энергию?

    public Text notify;//Сообщение
    public GameObject confirmButton;//Кнопка для ОК
    public GameObject energyBar;//Полоса энергии
    public State state;//Состояние


    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Loading();//Запускаем загрузку
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))//Если нажата кнопка Назад, запускаем нужный метод
        {
            BackButton();
        }
    }
    void Loading()//При загрузке
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;//Отключаем засыпание устройства
        //Устанавливаем активность панелей
        initPanel.SetActive(true);
        mainPanel.SetActive(false);
        settingsPanel.SetActive(false);
        levelsPanel.SetActive(false);
        exitPanel.SetActive(false);
        notify.text = "Loading...";//Сообщение до проверки
        confirmButton.SetActive(false);
        energyBar.SetActive(useEnergy);
        // Energy must already exist, since its Awake-made instance carries over from the first
        // scene; disabling it stops only Start and Update from running.
        Energy.Instance.enabled = useEnergy;
        if(requireInternet && Application.internetReachability == NetworkReachability.NotReachable)//Если нужен Интернет и его нет
        {
            notify.text = "For full functionality need internet connection.";//Выводим сообщение
            confirmButton.SetActive(true);//Кнопка ОК для подтверждения
        }
        else if (useEnergy && Energy.Instance.count <= 0)//Если используется энергия и её нет
		{
            notify.text = "Low energy. Please wait...";
            confirmButton.SetActive(false);//Кнопка не нужна
        }
        else
        {
            // state is Init when the scene starts, so this call moves from the loading panel to
            // the main menu.
            BackButton();//Вызываем BackButton для корректного отображения медню
        }
    }

    #region UI
    public void PlayButton()//Кнопка Играть
    {
        if (!hasLevels)//Если не задан выбор уровней
        {
            LoadLevel(1);//Загружаем первый
        }
        else
            LevelsButton();//Иначе отображаем выбор уровней

        // Energy is spent even when Play only opens the level list.
        if (useEnergy && Energy.Instance != null)
            Energy.Instance.ChangeEnergy(-1);
    }
    /// <summary>
    /// Лучше использовать скриптом в том случае, если один лвл - одна сцена
    /// </summary>
    public void LoadLevel(int id)
    {
        state = State.Loading;
        loadingPanel.SetActive(true);
        mainPanel.SetActive(false);
        levelsPanel.SetActive(false);
        LevelsInfo.LoadLevel(id);//Без объяснений
    }
    public void LevelsButton()//Кнопка уровня
    {
        mainPanel.SetActive(false);
        levelsPanel.SetActive(true);
        state = State.Levels;
    }
    public void SettingsButton()//Кнопка настроек
    {
        mainPanel.SetActive(false);
        settingsPanel.SetActive(true);
        state = State.Settings;
    }
    public void ExitButton()//Выход
    {
        Application.Quit();
    }

    /// <summary>
    /// Escape and the on-screen Back button share this state machine; Loading and any state not
    /// listed do nothing.
    /// </summary>
    public void BackButton()//Кнопка Назад
    {
        switch (state)
        {
            case State.Init:
                mainPanel.SetActive(true);
                initPanel.SetActive(false);
                state = State.Menu;
                break;
            case State.Menu:
                mainPanel.SetActive(false);
                exitPanel.SetActive(true);
                state = State.Exit;
                break;
            case State.Levels:
                mainPanel.SetActive(true);
                levelsPanel.SetActive(false);
                state = State.Menu;
                break;
            case State.Settings:
                mainPanel.SetActive(true);
                settingsPanel.SetActive(false);
                state = State.Menu;
                break;
            case State.Exit:
                mainPanel.SetActive(true);
                exitPanel.SetActive(false);
                state = State.Menu;
                break;
        }
    }
    #endregion
}
