using UnityEngine;

public class TreeGeneratorScript : MonoBehaviour
{//Выращивает деревья на полосе травы
    public int SortingOrder;//Задаётся RoadPartScript
    public Object[] TreePrefabs;

    void Start()
    {
        float width = renderer.bounds.size.x;
        float height = renderer.bounds.size.y;
        int count = Random.Range(1, 4);//Несколько деревьев
        for (int i = 0; i < count; i++)
        {
            var tree = Instantiate(TreePrefabs[Random.Range(0, TreePrefabs.Length)]) as GameObject;
            tree.transform.position = transform.position + transform.right * Random.Range(0f, width) + transform.up * (height / 2);
            tree.transform.SetParent(transform, true);//Дерево уходит вместе с полосой
            tree.renderer.sortingOrder = SortingOrder;
        }
    }
}
