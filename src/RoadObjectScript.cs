using UnityEngine;

public class RoadObjectScript : MonoBehaviour
{//Базовый скрипт для объекта с дороги
    private Vector3 _direction;

    private Transform _trns;
    public GameObject Road;//Ссылка на родителя (дорогу)
    public float Speed = 5f;

    private int _directionSign;
    public enum Side
    {
        Left,
        Right
    }
    public Side SpawnSide;
    protected virtual void Start()
    {
        _trns = transform;//Кешируем трансформ
        // The road's right vector is read once in Start, so later rotation of the road does not
        // change the direction.
        _direction = Road.transform.right;//Получаем направление движения объекта
        // Left-spawned objects move along the road's right vector, and right-spawned ones move
        // against it.
        _directionSign = (SpawnSide == Side.Left) ? 1 : -1;//Получаем знак для направления
    }
    protected virtual void Update()
    {
        var position = _trns.position;//Получаем позицию
        position += _direction * Time.deltaTime * Speed * _directionSign;//Изменяем её
        _trns.position = position;
    }
    protected virtual void FlipSprite(string additionalPart)//Для замены спрайта - авто, тележка
    {
        var render = GetComponent<SpriteRenderer>();//Получаем спрайт рендерер
        string curName = render.sprite.name;//Получаем имя текущего спрайта
        // Keeps the name up to and including the first underscore; a name with no underscore
        // becomes empty, and the result is just the suffix.
        string newName = curName.Remove(curName.IndexOf("_") + 1);//Обрезаем имя, убирая 'left' или 'right'
        render.sprite = Resources.Load<Sprite>("art/" + newName + additionalPart);//Задаем новый
    }
    protected virtual void SetSpeed()
    {
        Speed = Random.Range(8f, 11f);//Получаем случайную скорость
    }
    /// <summary>
    /// Removal happens 3 seconds after the call, whether or not the object is on screen.
    /// </summary>
    protected virtual void DestroyWhenInvisible()//Уничтожаем через 3с
    {
        Destroy(gameObject, 3);
    }
}
