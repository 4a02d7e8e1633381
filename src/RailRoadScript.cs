using UnityEngine;

public class RailRoadScript : SpawnerScript
{//Спавним поезд, включаем светофор
    public TrafficLightScript Light;
	/// <summary>
	/// Trains spawn immediately on every track, with no random delay and ignoring CantSpawn, and
	/// the light is lit for 1.2 s per call.
	/// </summary>
	protected override void SpawnRandomizer()//Переопределяем метод - спавним по дорогам
	{
		for (int i = 0; i < TracksCount; i++)
		{
            // A destroyed spawner starts no coroutines.
            if (!this)
                return;
            StartCoroutine(SpawnObject(0, i));
            Light.SetLight(true);
            Invoke("DisableLight", 1.2f);
		}
	}
    void DisableLight()
    {
        Light.SetLight(false);
    }
}
