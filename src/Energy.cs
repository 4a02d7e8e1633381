/*
 * Keeps a saved energy count between 0 and maxEnergy and refills it by real elapsed time. Start
 * reads the saved count and adds the ticks since the last launch to a stored remainder. It turns
 * whole restore periods into energy and keeps the leftover ticks for the next launch. ChangeEnergy
 * clamps, saves and redraws the label.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Energy : MonoBehaviour 
{
    public static Energy Instance;
	public int restoreInMinutes = 30;
	public int maxEnergy = 30;
	
	public int startEnergy
	{
		get
		{
			// Until a value has been saved, the player starts with a full maxEnergy.
			return PlayerPrefs.GetInt("energy", maxEnergy);
		}
	}

	private int _count;
	public int count
	{
		get
		{
			return _count;
		}
		private set
		{
			// The count is clamped, so ChangeEnergy(-1) at zero stays at zero and a refill never
			// passes maxEnergy; each change is written to PlayerPrefs at once.
			_count = Mathf.Clamp(value, 0, maxEnergy);
			PlayerPrefs.SetInt("energy", _count);
			PlayerPrefs.Save();
		}
	}
    public Text label;


    private static long TimeStock
    {
        get
        {
            // Ticks are kept as a string because PlayerPrefs has no 64-bit integer; when no key is
            // saved the value is 0.
            return long.Parse(PlayerPrefs.GetString("timeStock", "0"));
        }
        set
        {
            PlayerPrefs.SetString("timeStock", value.ToString());
        }
    }
    private static long LastTimeLaunched
    {
        get
        {
            return long.Parse(PlayerPrefs.GetString("lastTimeLaunch", "0"));
        }
        set
        {
            PlayerPrefs.SetString("lastTimeLaunch", value.ToString());
            PlayerPrefs.Save();
        }
    }
    private static long NowTimeLaunched
    {
        get
        {
            return System.DateTime.Now.Ticks;
        }
    }
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // The first instance survives scene loads, so its count carries over between scenes.
            DontDestroyOnLoad(this);
        }
        else
        {
            // The instance kept from the first scene refreshes this scene's label from now on.
            Instance.label = label;
            // Destroy(this) removes only this duplicate component, not its GameObject.
            Destroy(this);
        }
    }
	// Use this for initialization
	void Start () 
	{
		_count = startEnergy;

		long elapsedTime = NowTimeLaunched - LastTimeLaunched;
		TimeStock += elapsedTime;
		LastTimeLaunched = DateTime.Now.Ticks;
		TimeSpan ts = new TimeSpan(TimeStock);
		if(restoreInMinutes > 0)
		{
            // With restoreInMinutes 30 and 75 stocked minutes, toAdd is 2 and the next step keeps
            // the remaining 15 minutes.
            int toAdd = (int)ts.TotalMinutes / restoreInMinutes;
            if (toAdd > 0)
            {
                ChangeEnergy(toAdd);
                // The period is split into hours and minutes, so 90 becomes 1 h 30 min.
                TimeSpan tsToRestore = new TimeSpan(restoreInMinutes / 60, restoreInMinutes % 60, 0);
                TimeStock = TimeStock % tsToRestore.Ticks;
            }
		}
        label.text = count.ToString() + " / " + maxEnergy.ToString();
	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.W))
            ChangeEnergy(1);
        if (Input.GetKey(KeyCode.S))
            ChangeEnergy(-1);
    }

	public void ChangeEnergy(int amount)
	{
		this.count += amount;
		label.text = count.ToString() + " / " + maxEnergy.ToString();
	}
}
