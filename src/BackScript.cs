/*
 * Scales and centres the attached MSprite over the application's world view area at start, applies
 * the alpha field to it, then multiplies the local scale of each listed object by the sprite's
 * resulting transform x scale; Update does nothing.
 */
using UnityEngine;

public class BackScript : MonoBehaviour {

    bool flag;
    private MSprite _mSprite;
    public GameObject[] scaleObjects;
    public bool flagPodlojka;

    public float alpha = 1;

	// Use this for initialization
	void Start () {
        _mSprite = GetComponent<MSprite>();
        _mSprite.scaleX = 1;
        _mSprite.scaleY = 1;
        // With flagPodlojka off, the larger ratio makes the sprite cover the whole view and
        // possibly overflow it; a 10 by 6 view and a 5 by 2 sprite give Max(2, 3) = 3.
        if (!flagPodlojka){
            float s = Mathf.Max(MApplication.instance.worldViewArea.width / _mSprite.width, MApplication.instance.worldViewArea.height / _mSprite.height);
            _mSprite.scaleX = s;
            _mSprite.scaleY = s;
        }
        else{
            // With flagPodlojka on, the smaller ratio fits the sprite inside the view, with 0.5
            // added to its height; the same numbers give Min(2, 6 / 2.5 = 2.4) = 2.
            float s = Mathf.Min(MApplication.instance.worldViewArea.width / _mSprite.width, MApplication.instance.worldViewArea.height / (_mSprite.height + 0.5f));
            _mSprite.scaleX = s;
            _mSprite.scaleY = s;
        }
        _mSprite.x = MApplication.instance.worldViewArea.x + MApplication.instance.worldViewArea.width * 0.5f;
        _mSprite.y = MApplication.instance.worldViewArea.y +
        MApplication.instance.worldViewArea.height * 0.5f;

        GetComponent<MSprite>().alpha = alpha;

        if (scaleObjects != null && scaleObjects.Length > 0)
        {
            foreach (GameObject obj in scaleObjects)
            {
                obj.transform.localScale *= _mSprite.transform.localScale.x;
            }
        }
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
