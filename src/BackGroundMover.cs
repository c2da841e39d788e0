using UnityEngine;

public class BackGroundMover : MonoBehaviour {
    public GameObject BackGround1, BackGround2;
    public float speed;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        if (BackGround1)
        {
         
            BackGround1.transform.Translate(Vector3.down * Time.deltaTime * speed);
            BackGround2.transform.Translate(Vector3.down * Time.deltaTime * speed);
            // Once a layer scrolls below -16.3 it jumps back to y=14, less what it passed -16.3 by,
            // behind the other layer, so the two alternate without a gap.
            if (BackGround1.transform.position.y <= -16.3f)
            {
                BackGround1.transform.localPosition = new Vector3(-1f, 14 + BackGround1.transform.position.y + 16.3f, 0);

            }
            if (BackGround2.transform.position.y <= -16.3f)
            {
                BackGround2.transform.localPosition = new Vector3(-1f, 14 + BackGround2.transform.position.y + 16.3f, 0);

            }
        }
    }
}
