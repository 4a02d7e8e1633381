/*
 * Flies the bird from its spawn point down to just above the player over two seconds while it
 * shrinks to normal size. It then parents the player to itself, carries it out along the mirrored
 * path while growing, and ends the game.
 */
using UnityEngine;
using DG.Tweening;

public class BirdScript : MonoBehaviour {

    public GameObject Player;

    private Vector3 _moveTo;

    void Start () {
        Vector3 posIn = Player.transform.position;
        posIn.y += Player.transform.GetChild(0).renderer.bounds.size.y *0.9f;
        _moveTo = transform.position - posIn;
        // _moveTo runs from the landing point back to the spawn, so posOut lies the same distance
        // past the player on the opposite side.
        Vector3 posOut = posIn - _moveTo;

        transform.DOMove(posIn, 2f).OnComplete(() =>
        {
            Player.transform.parent = transform;
            transform.DOMove(posOut, 2f);
            transform.DOScale(new Vector3(2f, 2f, 1f), 2f);
            LevelManagerScript.Instance.EndGame();
        });
        transform.DOScale(new Vector3(1f, 1f, 1f), 2f);
	}

    void OnTriggerEnter2D(Collider2D coll){
        if (coll.tag != "Player")
            return;
    }

}
