using UnityEngine;

public class RoadPartScript : MonoBehaviour {

    public RoadPartScript PreviousPart;//Предыдущая часть
    public float Height;//Высота
    public float StepLenght;//Высота шага (для деревьев)
    private int _partsCount;//Количество треков
    /// <summary>
    /// Editor-only layout: stacks children bottom to top and sums their heights; it adds to
    /// _partsCount without resetting it first.
    /// </summary>
    [ContextMenu("RearangeObjects")]
    public void RearangeObjects()//Выравнивание объектов, вызывается из контекстного меню
    {
        Height = 0;//Обнуляем переменную
        for (int i = 0; i < transform.childCount; i++)//Перебираем все подобъекты
        {
            var current = transform.GetChild(i).gameObject;//Получаем текущий
            float height = current.renderer.bounds.size.y;//Получаем его высоту
            var spawnScript = current.GetComponent<SpawnerScript>();//Получаем спавнер
            if (spawnScript)//Если объект имеет спавнер
            {
                spawnScript.Height = height;//Задаем высоту
                _partsCount += spawnScript.TracksCount;//Добавляем треки в общее количество
            }
            else
            {
                _partsCount++;
            }
            Height += height;
            if (i == 0)//Если это первый объект, ставим его на координату части
            {
                current.transform.position = transform.position;
            }
            else//Иначе ставим на верхушку предыдущего
            {
                var pos = transform.GetChild(i-1).position;
                pos.y += transform.GetChild(i - 1).renderer.bounds.size.y;
                current.transform.position = pos;
            }
        }
    }
    /// <summary>
    /// Counting tracks from the bottom child up, each track lowers sorting by 5 from 100, so upper
    /// rows draw behind lower ones.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)//Ставим сортинг
        {
            var current = transform.GetChild(i).gameObject;//Получаем объект
            var spawnScript = current.GetComponent<SpawnerScript>();//Смотрим, есть ли на нем спавнер
            if (spawnScript)//Если есть
            {
                _partsCount += spawnScript.TracksCount;//Добавляем в число треков
                spawnScript.SortingOrder = 100 - 5 * (_partsCount - 1);//Задаем сортинг; сортинг не трогает спавнер отдельно, только его объекты
            }
            else//Если нет
            {
                _partsCount++;//Увеличиваем треки
                var treeGenerator = current.GetComponent<TreeGeneratorScript>();//Ищем генератор деревьев
                if (treeGenerator)
                {
                    treeGenerator.SortingOrder = 100 - 5 * (_partsCount - 1);//Если нашли - задаем сортинг
                    //Сортинг не трогает ничего в генераторе, только выращиваемые деревья
                }
            }
        }
        // Height is not computed here, so it must be saved by RearangeObjects in the editor;
        // _partsCount is at least 1 only if the part has children.
        StepLenght = Height / _partsCount;
    }
}
