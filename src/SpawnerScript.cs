using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SpawnerScript : MonoBehaviour 
{
	public int TracksCount;
    public float Height;
    public int SortingOrder;
    public Object[] RoadObjectPrefabs;
    public bool CantSpawn;
    private float _deltaY;
    private int _rndSide;
    private List<float> _trackCenters = new List<float>();
    void Start()
    {
        // TracksCount must be above zero; for example Height 3 and 2 tracks give 1.5 per track
        // with centers at 0.75 and 2.25.
        _deltaY = Height / TracksCount;//Высота трека
        // The side is chosen once per spawner, so all its tracks move in the same direction.
        _rndSide = Random.Range(0, 2);//Случайно определяем, в какую сторону спавнить
        for (int i = 0; i < TracksCount; i++)
        {
            float trackCenter = .5f * _deltaY + i * _deltaY;//Рассчитываем центр каждого трека
            _trackCenters.Add(trackCenter);
        }
        //Регистрируемся у менеджера уровней
        LevelManagerScript.Instance.SpawnObject += SpawnRandomizer;
    }
    void OnDestroy()
    {
        LevelManagerScript.Instance.SpawnObject -= SpawnRandomizer;
    }
    protected virtual void SpawnRandomizer()
    {
        if (CantSpawn)
            return;
    	for (int i = 0; i < TracksCount; i++)
		{
            // The int overload excludes the maximum, so a SpawnTime of 3 gives delays of 0, 1 or 2
            // seconds, and a SpawnTime under 1 gives 0.
            var rndTime = Random.Range(0, (int)LevelManagerScript.Instance.SpawnTime);//Получаем случайное время для каждого трека
            if(this)
    		    StartCoroutine(SpawnObject(rndTime, i));//Запускаем спавн
		}
    }
	protected virtual IEnumerator SpawnObject(int rndTime, int trackIndex)
	{//Задержка для установки времени объекта, индекс трека для вычисления координаты
        yield return new WaitForSeconds(rndTime);
        var rndObject = Random.Range(0, RoadObjectPrefabs.Length);//Получарем случайный индекс объекта для спавна
        var obj = Instantiate(RoadObjectPrefabs[rndObject]) as GameObject;//Спавним его
        var objScript = obj.GetComponent<RoadObjectScript>();//Получаем RoadObjectScript, чтобы задать объекту дорогу и сторону, в которую он должен ехать
        objScript.Road = gameObject;
        float xPos = 0;
        float yPos = 0;
		if(_rndSide == 0)//Если пересекает дорогу слева направо
		{
			objScript.SpawnSide = RoadObjectScript.Side.Left;
            xPos = transform.position.x;//X-координата трека по ширине объекта
            yPos = transform.position.y + _trackCenters[trackIndex];//Y-кооридната трека в зависимости от индекса
		}
		else//Если наоборот
		{
            objScript.SpawnSide = RoadObjectScript.Side.Right;
            // Right-side objects start at the far end of the spawner's width along its tilted
            // right vector, so the y offset follows the slope.
            xPos = transform.position.x + transform.right.x * renderer.bounds.size.x;//Как выше, только в обратном порядке справа
            yPos = transform.position.y + transform.right.y * renderer.bounds.size.x + _trackCenters[trackIndex];           
		}
        // z is 2 behind the spawner, and draw order comes from sortingOrder.
        obj.transform.position = new Vector3(xPos, yPos, transform.position.z + 2);//Устанавливаем позицию
        obj.renderer.sortingOrder = SortingOrder + 5 * (TracksCount - 1 - trackIndex);//Вычисляем порядок слоя: для каждого трека он на 5 меньше предыдущего; из числа вычитается индекс трека, чтобы в первую очередь спавнились объекты нижних треков
        //Например, сортинг = 100; два трека: первый будет 100 + 5*(2-1 - 0(индекс первого трека) = 105; второй: 100 + 5*(2-1 - 1(индекс второго трека)) = 100
	}
}
