using UnityEngine;
using System.Collections.Generic;

public class RoadManagerScript : MonoBehaviour {
    public static RoadManagerScript Instance;//Ссылка на синглтон
    public Object[] PartPrefabs;//Массив частей дороги
    private List<RoadPartScript> _parts = new List<RoadPartScript>();//Список для хранения созданных частей
	void Awake () 
	{
        Instance = this;
	}

    void Start()//Создаем 10 частей
    {
        for (int i = 0; i < 10; i++)
        {
            InitPart();
        }

    }
    /// <summary>
    /// Keeps at least three parts ahead of the current one and drops the oldest once the player is
    /// four parts in, so the list stays short.
    /// </summary>
    public void CheckParts(RoadPartScript currentPart)
    {//Если текущая часть близка к концу, создаем следующую; если прошло 4 части - удаляем первую
        int currentIndex = _parts.IndexOf(currentPart);
        if (currentIndex >= _parts.Count - 3)
            InitPart();
        if (currentIndex >= 4)
        {
            Destroy(_parts[0].gameObject);
            _parts.RemoveAt(0);
        }  
    }
    private void InitPart()
    {
        // The first three parts use only prefabs 0 and 1, and later parts use index 2 and up, so
        // PartPrefabs needs at least three entries.
        int partIndex = (_parts.Count > 2) ? Random.Range(2, PartPrefabs.Length) : Random.Range(0, 2);//Первые три части - тротуар
        var part = Instantiate(PartPrefabs[partIndex]) as GameObject;//Создаем часть
        var partScript = part.GetComponent<RoadPartScript>();//Получаем RoadPartScript
        _parts.Add(partScript);//Добавляем в список
        int currentIndex = _parts.Count - 1;//Получаем индекс текущей части
        int previousIndex = currentIndex - 1;//Индекс предыдущей
        part.transform.parent = transform;//Ставим свой объект родителем
        // Every part is tilted by the same angle, so stacking along the previous part's up vector
        // keeps the road straight.
        part.transform.eulerAngles = new Vector3(0, 0, -14.5f);
		if (previousIndex >= 0)//Если это не первая часть
		{
            partScript.PreviousPart = _parts[previousIndex];//Задаем предыдущую часть
            Vector3 position = partScript.PreviousPart.transform.position;//Получаем координаты предыдущей
            position += partScript.PreviousPart.transform.up * partScript.PreviousPart.Height;//Ставим текущую на её верхушку
            part.transform.position = position;
		}
        else//Если это первая
        {
            // The first part starts below and left of the camera; for example size 5 and aspect
            // 1.6 give a position of (-12, -10, 1).
            var height = -Camera.main.orthographicSize * 2;//Получаем высоту камеры
            var width = -Camera.main.orthographicSize * Camera.main.aspect * 1.5f;//Получаем ширину
            part.transform.position = new Vector3(width, height, 1);//Ставим в левый нижний угол
        }
    }
}
