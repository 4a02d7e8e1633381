using UnityEngine;

public class TrafficLightScript : MonoBehaviour
{//Лампа светофора у переезда
    public void SetLight(bool on)
    {
        GetComponent<SpriteRenderer>().color = on ? Color.red : Color.gray;//Зажигаем или гасим
    }
}
